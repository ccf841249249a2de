/*
 * Play button handler that opens the LevelSelection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void PlayBtn()
    {
        SceneManager.LoadScene("LevelSelection");
    }
}
