/*
 * Keeps a single background-music object alive across scene loads, and Music silences it outside
 * the three menu scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameBGM : MonoBehaviour
{

    public static GameBGM instance;

    void Awake()
    {
        // A second copy arriving with a later scene destroys itself at once, so the first instance
        // keeps playing.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Music()
    {
        // Volume changes only when Music is called; loading a scene alone does not update it.
        if (SceneManager.GetActiveScene().name == "BuddyMainMenu" || SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            gameObject.GetComponent<AudioSource>().volume = 1f;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().volume = 0f;
        }
    }
}
