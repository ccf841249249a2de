/*
 * Plays the start-game sound when the scene begins, and loads the "Mainmenu" scene from the Escape
 * key or from a UI button bound to OnBackBtnClick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BBackManager : MonoBehaviour {

    void Start()
    {
        SoundsManager.instance.PlayStartGameAudio();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            SceneManager.LoadScene("Mainmenu");
    }

    public void OnBackBtnClick() {
        SceneManager.LoadScene("Mainmenu");
    }

}
