/*
 * Handles the level's UI: pause and resume, sound toggle, scene navigation, and the win sequence.
 * Scene names are numeric level ids parsed with `int.Parse`, and the shown level number is that id
 * minus 1000. `FirstStep` must run first, because it resolves `balls` and `gm`, which every other
 * method uses. The win sequence starts with `WaitWin` and then calls `LevelCompleted` 1s later.
 * That method turns the remaining ball count into stars and stores them in `PlayerPrefs`.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class ButtonCanvas : MonoBehaviour
{
	public GameObject pausePanel;
	public GameObject LevelCompletePanel;
	public GameObject inGamePanel;
	public GameObject retryBtn;
	public GameObject Tut;
	/// <summary>
	/// The object named "Balls", found in `FirstStep`. It carries the `BallManager` used for
	/// pausing and star counting.
	/// </summary>
	GameObject balls;
	public GameObject[] tempYellowStars;
	public GameObject[] tempWhiteStars;
	Text levelTxtIngame;
	Text levelTxtLvlComplete;
	GameManager3 gm;
	bool soundOn;


	// Use this for initialization
	void Start ()
	{
		FirstStep();
	}

	public void OnTut()
	{
		Tut.SetActive(false);
	}

	public void SoundOnandOff()
	{
		// Toggles on current volume: any volume above 0 becomes 0, and 0 becomes 0.8.
		soundOn = FindObjectOfType<AdMobManager>().audioManager.volume > 0;
		if (soundOn)
		{
			FindObjectOfType<AdMobManager>().audioManager.volume = 0;
		}
		else
		{
			FindObjectOfType<AdMobManager>().audioManager.volume = 0.8f;
		}
	} 
		
    public void Restart()
    {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
		
	public void Home()
	{
		SceneManager.LoadScene("Menu2");
	}
	public void Menu()
	{
		SceneManager.LoadScene("LevelSelection");
	}
	public void Levels()
    {
		SceneManager.LoadScene("LevelSelection");
    }
	
	public void Next()
	{
		// Scene "1005" loads "1006". From "1099" the next id 1100 fails the check and level
		// selection loads instead.
		if ((int.Parse(SceneManager.GetActiveScene().name) + 1) < 1100)
		{
			SceneManager.LoadScene((int.Parse(SceneManager.GetActiveScene().name) + 1).ToString());
		}
		else
		{
			SceneManager.LoadScene("LevelSelection");
		}


    }


	public void pauseBtn()
	{
		pausePanel.SetActive(true);
		// Disabling `BallManager` stops its `Update` from reading input. A `timeScale` of 0
		// freezes physics and scaled `Invoke` timers.
		balls.GetComponent<BallManager>().enabled = false;
		Time.timeScale = 0;
	}

	public void ClosePausepanel()
	{
		pausePanel.SetActive(false);
		balls.GetComponent<BallManager>().enabled = true;
		Time.timeScale = 1;
	}

	void OnDestroy()
	{
		// `Time.timeScale` survives scene loads, so this undoes a pause when a new scene is loaded
		// from the pause panel.
		Time.timeScale = 1;
	}

	public void WaitWin()
	{
		gm.audioManager.clip = gm.winsound;
		gm.audioManager.Play();
		// Plays every `ParticleSystem` found on a direct child of the main camera.
		for (int i = 0; i < Camera.main.transform.childCount; i++)
		{
			if (Camera.main.transform.GetChild(i).GetComponent<ParticleSystem>() != null)
			{
				Camera.main.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
			}
		}
		
		Invoke("LevelCompleted", 1f);
	}

	public void CallShowAds()
	{
		if (Camera.main.GetComponent<Service>() != null)
		{
			Camera.main.GetComponent<Service>().CallShowAds();
		}
	}

	public void LevelCompleted()
	{
		// Rechecks that no glasses remain before showing the result.
		if (gm.glasses.Count <= 0)
		{ 
			CallShowAds();
			inGamePanel.SetActive(false);
			pausePanel.SetActive(false);
			LevelCompletePanel.SetActive(true);
			// Stars equal the balls left: 3, 2, 1 or 0. The key is "Star" plus the level id minus
			// 1, so scene "1005" uses "Star1004". A stored value is only overwritten when it is
			// not higher than the new rating.
			if (balls.GetComponent<BallManager>().balls.Count == 3)
			{
				if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) <= 3)
                {
					PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 3);
				}
				for (int i = 0; i < tempYellowStars.Length; i++)
				{
					tempYellowStars[i].SetActive(true);
				}
			}
			else if (balls.GetComponent<BallManager>().balls.Count == 2)
			{
				if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) <= 2)
				{
					PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 2);
				}
				tempYellowStars[0].SetActive(true);
				tempYellowStars[1].SetActive(true);
				// Unearned slots are filled with white stars counted from the end of the array.
				tempWhiteStars[tempWhiteStars.Length-1].SetActive(true);
			}
			else if (balls.GetComponent<BallManager>().balls.Count == 1)
			{
				if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) <= 1)
				{
					PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 1);
				}
				tempYellowStars[0].SetActive(true);
				tempWhiteStars[tempWhiteStars.Length - 1].SetActive(true);
				tempWhiteStars[tempWhiteStars.Length - 2].SetActive(true);
			}
			else if (balls.GetComponent<BallManager>().balls.Count == 0)
			{
				if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) < 1)
				{
					PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 0);
				}
				for (int i = 0; i < tempWhiteStars.Length; i++)
				{
					tempWhiteStars[i].SetActive(true);
				}
			}

			// Hides every ball once the result panel is up.
			balls.SetActive(false);

			foreach (Transform child in LevelCompletePanel.transform)
			{
				if(child.name == "LevelTxt")
                {
					levelTxtLvlComplete = child.GetComponent<Text>();
				}
			}
			// Scene "1005" shows level 5.
			levelTxtLvlComplete.text = "关卡-" + (int.Parse(SceneManager.GetActiveScene().name) - 1000);

			int n = int.Parse(SceneManager.GetActiveScene().name);
			// Writes 1 under "Level-" plus the id minus 1 (for example "Level-1004"). Then it
			// saves all prefs to disk.
			PlayerPrefs.SetInt("Level-" + (n-1), 1);
			PlayerPrefs.Save();
		}
	}

	void FirstStep()
    {
		// The tutorial panel is shown only for scene ids below 1004.
		if (int.Parse(SceneManager.GetActiveScene().name) < 1004)
		{
			Tut.SetActive(true);
		}
		
		balls = GameObject.Find("Balls");
		gm = GameObject.Find("GameManager").GetComponent<GameManager3>();
		foreach (Transform child in inGamePanel.transform)
		{
			if (child.name == "LevelTxt")
			{
				levelTxtIngame = child.GetComponent<Text>();
				
			}
		}
		// Needs a child named "LevelTxt" under the in-game panel; otherwise `levelTxtIngame` stays
		// null and this line throws.
		levelTxtIngame.text = "关卡-" + (int.Parse(SceneManager.GetActiveScene().name) - 1000);
		
		pausePanel.SetActive(false);
		LevelCompletePanel.SetActive(false);
		inGamePanel.SetActive(true);
	}

}
