/*
 * Waits on the title screen for the first tap that is not over a UI element. That tap launches the
 * player upward, swaps the main menu for the game menu, enables playerScript and followCamera, and
 * disables this script so the start runs only once. When randomState is set, Update also moves the
 * camera randomly to one of two mirrored sides and renames the third path tile to match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class tapToPlay : MonoBehaviour {

	public GameObject gameObje;
	public GameObject gameMenu;
	public GameObject mainMenu;
	public GameObject gameOverMenu;
	public int random;

	public bool randomState;

	public Text gameName;
	public AudioClip sound;
	public GameObject backgame;
	// Use this for initialization
	void Start () {

		// GameObject.Find only finds active objects, so the menus are looked up before they are
		// deactivated.
		gameMenu=GameObject.Find ("gameMenu");
		mainMenu = GameObject.Find ("mainMenu");
		gameOverMenu = GameObject.Find ("gameOverMenu");
		gameMenu.gameObject.SetActive(false);
		gameOverMenu.gameObject.SetActive(false);
		gameObje = GameObject.Find ("gameObje");
		gameName.text="" + gameManager.gameName;
	}
	
	// Update is called once per frame
	void Update () {
		if (randomState) {
			random = Random.Range (0, 2);
			if (random == 0) {
				Camera.main.transform.position = new Vector3 (-6.5f, 0, -6.5f);
				Camera.main.transform.localRotation = Quaternion.Euler (30, 45, 0);
				// This needs at least three entries in spawnedObje. Renaming index 2 to right or
				// left makes the path's first turn match the chosen camera side.
				gameObje.GetComponent<playerScript> ().spawnedObje [2].name="right";
			}
			else if (random == 1) {
				Camera.main.transform.position = new Vector3 (6.5f, 0, -6.5f);
				Camera.main.transform.localRotation = Quaternion.Euler (30, -45, 0);
				gameObje.GetComponent<playerScript> ().spawnedObje [2].name="left";
			}
			randomState=false;
		}
		if(!IsPointerOverUIObject(Input.mousePosition)){
			if (Input.GetMouseButtonDown (0))
			{
				backgame.SetActive (false);
				Camera.main.GetComponent<AudioSource>().PlayOneShot(sound);
				gameObje.GetComponent<Rigidbody>().velocity=new Vector3(0,12,0);
				mainMenu.gameObject.SetActive (false);
				gameMenu.gameObject.SetActive (true);
				gameObje.GetComponent<playerScript>().enabled=true;
				GetComponent<followCamera>().enabled=true;
				GetComponent<tapToPlay> ().enabled = false;
			}
		}
	}
	public bool IsPointerOverUIObject(Vector2 screenPosition)
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(screenPosition.x, screenPosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		// Returns true when any raycaster reports a hit at the position, so taps on buttons do not
		// start the game.
		return results.Count > 0;
	}
}
