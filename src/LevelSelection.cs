/*
 * Sets up the level-select screen. On Start, each button in levelsGO gets its star display from
 * saved preferences, keyed by 1000 plus the button's list index, and is then tinted white. A click
 * loads the scene named after the clicked button plus 1000. Back destroys the object held by
 * AdMobManager._AdMobInstance before it returns to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelSelection : MonoBehaviour {


	public List<GameObject> levelsGO;

	void Start () {
		GettingAllLevelsGO ();
	}

	public void LevelButtonClick()
	{
		string value;

		// The clicked object's name must be an integer, or int.Parse throws. For example, a button
		// named "3" loads the scene "1003".
		value = ((int.Parse (EventSystem.current.currentSelectedGameObject.name)) + 1000).ToString ();

		SceneManager.LoadScene (value);
	}

	public void GettingAllLevelsGO()
	{
		settingLevelsStar ();
		settingLevels ();
	}
			
	public void settingLevelsStar()
	{
		for (int i = 0; i < levelsGO.Count; i++) 
		{
			// A missing key reads as 0, so only a stored value of exactly 1 takes this branch.
			if (PlayerPrefs.GetInt ("Level-" + (1000 + i)).ToString () == "1") 
			{
				// Child 1 holds three slot icons and child 2 holds three earned stars. All slots
				// are shown and all stars cleared before the count is applied.
				for (int j = 0; j < 3; j++) 
				{
					levelsGO [i].transform.GetChild (2).GetChild (j).gameObject.SetActive (false);
					levelsGO [i].transform.GetChild (1).GetChild (j).gameObject.SetActive (true);
				}

				// A count of 3, 2 or 1 turns on that many stars, from index 0. Any other value
				// leaves every star off.
				if (PlayerPrefs.GetInt ("Star" + (1000 + i)) == 3) 
				{
					levelsGO [i].transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
					levelsGO [i].transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
					levelsGO [i].transform.GetChild (2).GetChild (2).gameObject.SetActive (true);

				} else if (PlayerPrefs.GetInt ("Star" + (1000 + i)) == 2) {
					levelsGO [i].transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
					levelsGO [i].transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
				} else if (PlayerPrefs.GetInt ("Star" + (1000 + i)) == 1) {
					levelsGO [i].transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
				}
			}else 
			{
				// Hides both the slots and the stars for this level.
				for (int j = 0; j < 3; j++) 
				{
					levelsGO [i].transform.GetChild (2).GetChild (j).gameObject.SetActive(false);
					levelsGO [i].transform.GetChild (1).GetChild (j).gameObject.SetActive(false);
				}
			}
		}
	}
			
	public void settingLevels()
	{
		for (int i = 0; i < levelsGO.Count; i++) 
		{
			levelsGO [i].GetComponent<Image> ().color = Color.white;
		}
	}

	public void OnBackButton()
	{
		Destroy (AdMobManager._AdMobInstance.gameObject);
		SceneManager.LoadScene ("game1MainMenu");
	}
}
