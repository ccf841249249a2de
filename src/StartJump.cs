/*
 * Drives the start scene: sets a stronger gravity and plays intro audio on load, restores standard
 * gravity before loading the game scene, and on back loads one of two menu scenes chosen by
 * GlobalValue.UITpyeAppear.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;  

public class StartJump : MonoBehaviour {
    AudioController audioController;
    public Service service;

    void Start () {
        Physics.gravity = new Vector3(0f, -30f, 0f);
        audioController = GameObject.Find("AudioController").GetComponent<AudioController>();
        audioController.PlayIcon();
    }
	
	void Update () {

	}

    public void StartGame()
    {
        // Gravity is global and outlives scene loads, so the game scene needs it set back here.
        Physics.gravity = new Vector3(0f, -9.81f, 0f);
        SceneManager.LoadScene("JumpJump");
    }

    public void Back()
    {
        service.CallUIType();
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("MainMenu1");
        }
    }
}
