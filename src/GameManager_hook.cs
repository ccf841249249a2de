/*
 * Holds the shared prefabs, effects and audio that characters read through GM. On the game scene
 * it turns on the layout for the stored LevelIndex. Its restart, menu and reward buttons go
 * through Service_hook on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager_hook : MonoBehaviour
{
	public Text leveltxt;

	public GameObject[] levelObj;

	public GameObject HookAim;

	public GameObject Crown;

	public GameObject DeathPlayerPoint;

	public GameObject playerCircle;

	public GameObject[] Effects;

	public GameObject[] Skins;

	public AudioSource coinsHooked;

	public AudioClip ok;

	private void Start()
	{
		if (Application.loadedLevelName == "game")
		{
			leveltxt.text = "第 " + PlayerPrefs.GetInt("LevelIndex") + " 关";
			// Indexes 1–10 enable levelObj[index-1]. Above 10, a random entry from 2 to 9 is
			// enabled, and an index of 0 or less enables none.
			if (PlayerPrefs.GetInt("LevelIndex") > 10)
			{
				int index = Random.Range(2, 10);
				levelObj[index].SetActive(true);
			}
			else
			{
				for (int i = 1; i < 11; i++)
				{
					if (PlayerPrefs.GetInt("LevelIndex") == i)
					{
						levelObj[i - 1].SetActive(true);
					}
				}
			}
		}
	}

	public void ButtonRestart()
	{
		Service_hook.reviveCount = 0;
		Camera.main.GetComponent<Service_hook>().CallUIType();
		// Code 32 is what GetVideoCallback maps to the "X3coins" reward.
		Camera.main.GetComponent<Service_hook>().CallVideo(32);
	}

	public void ButtonMenu()
	{
		Camera.main.GetComponent<Service_hook>().CallUIType();
		Service_hook.reviveCount = 0;
		Application.LoadLevel("menu");
		GameObject.Find("AppMetrica").GetComponent<Metrica>().level_finish(1, "01_summer", PlayerPrefs.GetInt("level_count"), PlayerPrefs.GetString("winlose"), PlayerPrefs.GetInt("progress"), 0);
	}

	public void ButtonrReward()
	{
		Camera.main.GetComponent<Service_hook>().CallVideo(31);
	}
}
