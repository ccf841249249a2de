/*
 * Controls the bouncing player and builds the path of tiles ahead of it. Landing on a tile named
 * forward, back, left or right bounces the player up and along that direction, and a tap then
 * drives it down. Hitting a splash-tagged tile scores, picks a direction name and sets
 * spawnObjeState, so the next Update places a new tile beyond the last one in spawnedObje.
 * Difficulty rises in steps as tiles shrink and gaps narrow. Falling to y -0.89 or lower ends the
 * run through gameOver on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class playerScript : MonoBehaviour {

	public GameObject Splash;
	public GameObject splashTexture;
	public GameObject gameTexture;
	public GameObject gameOverMenu;
	public GameObject gameMenu;
	public GameObject lastGameObje;
	public GameObject spawnObje;
	public GameObject coin;


	/// <summary>
	/// Ordered path of tiles. Spawning reads the last entry, so the list must not be empty when
	/// spawnObjeState is set.
	/// </summary>
	public List<GameObject> spawnedObje=new List<GameObject>();

	public bool playerState=false;
	public bool spawnObjeState=false;
	public bool coinState=false;
	public int random;
	public int spawnScaleInt=0;
	public int ColorRandom;
	public int spawnScaleRandom=0;
	public int scoreInt;
	public int coinRandom;
	public float minRan;
	public float maxRan;
	public float spawnSpace;
	public float spawnTextureScale;

	public string[] spawnObjeName;

	public float spawnScale;
	public float zForce=0;
	public float xForce;
	public Text score;
	public AudioClip[] sounds;

	// Use this for initialization
	void Start () {
		spawnObjeName = new string[]{"forward","back","right","left"};
		spawnScale = 0.7f;
		minRan = 1.7f;
		maxRan = 2.3f;
		// Time scale rises to 1.2 during a tap's dive and drops back to 0.8 on each scoring
		// landing.
		Time.timeScale=0.8f;
		spawnScaleRandom=Random.Range(5,9);
		PlayerPrefs.SetInt ("score", 0);
	}

	// Update is called once per frame
	void Update () {
		// playerState is set only by a direction bounce, so only one tap per bounce is accepted.
		// That tap sends the player down at -12 while keeping the horizontal speed of the bounce.
		if (playerState && Input.GetMouseButtonDown (0)) 
		{
			Camera.main.GetComponent<AudioSource>().PlayOneShot (sounds [1]);
			Time.timeScale=1.2f;
			GetComponent<Rigidbody> ().velocity = new Vector3 (xForce, -12, zForce);
			playerState = false;
		}  

		if (spawnObjeState) {
			coinRandom = Random.Range (0, 10);

			// Every spawnScaleRandom tiles the game gets harder. For example, starting from scale
			// 0.7 and gaps of 1.7–2.3, the first step gives scale 0.65 and gaps of 1.6–2.2. A new
			// palette index 0..3 is also drawn for later splash marks.
			spawnScaleInt++;
			if (spawnScaleInt == spawnScaleRandom) {
				spawnScaleRandom = Random.Range (6, 9);
				spawnScale -= 0.05f;
				minRan -= 0.1f;
				maxRan -= 0.1f;
				ColorRandom = Random.Range (0, 4);
				spawnScaleInt = 0;
			}
			spawnSpace = Random.Range (minRan, maxRan);
			// A tile's name decides where the next tile is placed and which way the player bounces
			// off it. Each branch first remaps random so the new tile never points straight back;
			// for example, after right, a left (3) becomes back (1).
			lastGameObje = spawnedObje [spawnedObje.Count - 1];
			if (lastGameObje.name == "right") {
				if (random == 3) {
					random = 1;
				}
				spawnObje = Instantiate (Splash, new Vector3 (lastGameObje.transform.position.x + spawnSpace, -1f, lastGameObje.transform.position.z), Quaternion.Euler (-90, 90, 0));
				spawnObje.name = "" + spawnObjeName [random];
				spawnObje.transform.localScale = new Vector3 (spawnScale, spawnScale, 1.5f);
				spawnObje.gameObject.GetComponent<Animator> ().enabled = true;
				spawnObje.gameObject.GetComponent<Animator> ().Play ("splashDown");
				spawnedObje.Add (spawnObje);

			} 
			if (lastGameObje.name == "left") {
				if (random == 2) {
					random = 3;
				}
				spawnObje = Instantiate (Splash, new Vector3 (lastGameObje.transform.position.x - spawnSpace, -1f, lastGameObje.transform.position.z), Quaternion.Euler (-90, -90, 0));
				spawnObje.name = "" + spawnObjeName [random];
				spawnObje.transform.localScale = new Vector3 (spawnScale, spawnScale, 1.5f);
				spawnObje.gameObject.GetComponent<Animator> ().enabled = true;
				spawnObje.gameObject.GetComponent<Animator> ().Play ("splashDown");
				spawnedObje.Add (spawnObje);
			} 

			if (lastGameObje.name == "forward") {
				if (random == 1) {
					random = 0;
				}
				spawnObje = Instantiate (Splash, new Vector3 (lastGameObje.transform.position.x, -1f, lastGameObje.transform.position.z + spawnSpace), Quaternion.Euler (-90, -180, 0));
				spawnObje.name = "" + spawnObjeName [random];
				spawnObje.transform.localScale = new Vector3 (spawnScale, spawnScale, 1.5f);
				spawnObje.gameObject.GetComponent<Animator> ().enabled = true;
				spawnObje.gameObject.GetComponent<Animator> ().Play ("splashDown");
				spawnedObje.Add (spawnObje);
			} 
			if (lastGameObje.name == "back") {
				if (random == 0) {
					random = 1;
				}
				spawnObje = Instantiate (Splash, new Vector3 (lastGameObje.transform.position.x, -1f, lastGameObje.transform.position.z - spawnSpace), Quaternion.Euler (-90, 0, 0));
				spawnObje.name = "" + spawnObjeName [random];
				spawnObje.transform.localScale = new Vector3 (spawnScale, spawnScale, 1.5f);
				spawnObje.gameObject.GetComponent<Animator> ().enabled = true;
				spawnObje.gameObject.GetComponent<Animator> ().Play ("splashDown");
				spawnedObje.Add (spawnObje);
			} 

			spawnObjeState = false;
		}  
		// coinRandom is 0..9, so about one spawn in ten puts a coin over the newest tile.
		// Resetting it to 0 stops more coins from appearing on later frames.
		if (coinRandom == 3) {
			GameObject coinObje = Instantiate (coin, new Vector3 (spawnObje.transform.position.x, -0.4f, spawnObje.transform.position.z), Quaternion.identity);
			coinObje.gameObject.name = "coin";
			coinRandom = 0;
		}
		// At this height the player has missed the tiles. Camera follow stops, gameTexture is
		// placed under the player, and the game-over menu replaces the game menu.
		if (gameObject.transform.position.y <= -0.89f)
		{
			Camera.main.GetComponent<followCamera>().enabled=false;
			GetComponent<playerScript> ().enabled = false;
			Instantiate(gameTexture, new Vector3(transform.position.x,-1.4f,transform.position.z), Quaternion.Euler(90,0,0));
			Destroy(gameObject);
			gameMenu.SetActive(false);
			gameOverMenu.SetActive(true);
			Camera.main.GetComponent<gameOver>().gameOverVoid();
			GetComponent<playerScript>().enabled=false;
		}
	}

	void OnCollisionEnter(Collision Coll)
	{
		// Unity still sends collision messages to a disabled script, so this guard ignores
		// contacts after game over.
		if (GetComponent<playerScript> ().enabled) {
			if (Coll.gameObject.name == "forward") {
				GetComponent<Rigidbody> ().velocity = new Vector3 (0, 12, 3.5f);
				transform.localRotation = Quaternion.Euler (0, -90, 0);
				zForce=3.5f;
				xForce=0;
				playerState = true;
			}
			if (Coll.gameObject.name == "back") {
				GetComponent<Rigidbody> ().velocity = new Vector3 (0, 12, -3.5f);
				transform.localRotation = Quaternion.Euler (0, 90, 0);
				zForce=-3.5f;
				xForce=0;
				playerState = true;
			}
			if (Coll.gameObject.name == "left") {
				GetComponent<Rigidbody> ().velocity = new Vector3 (-3.5f, 12, 0);
				transform.localRotation = Quaternion.Euler (0, 180, 0);
				zForce=0;
				xForce=-3.5f;
				playerState = true;
			}
			if (Coll.gameObject.name == "right") {
				GetComponent<Rigidbody> ().velocity = new Vector3 (3.5f, 12, 0);
				transform.localRotation = Quaternion.Euler (0, 0, 0);
				zForce=0;
				xForce=3.5f;
				playerState = true;
			}
			if (Coll.gameObject.tag == "splash")
			{
				Camera.main.GetComponent<AudioSource>().PlayOneShot(sounds[0]);

				scoreInt++;
				score.text = "" + scoreInt;
				PlayerPrefs.SetInt ("score", scoreInt);
				Coll.gameObject.GetComponent<Animator> ().enabled = true;
				Coll.gameObject.GetComponent<Animator> ().Play ("splash");

				// The random value drawn here becomes the name of the tile spawned on the next
				// frame, which in turn sets where the tile after that one goes.
				random = Random.Range (0, 4);
				spawnObjeState = true;
				spawnTextureScale=Random.Range(0.8f,1.1f);
				GameObject splashTexObje= Instantiate(splashTexture, new Vector3(Coll.gameObject.transform.position.x,-1.4f,Coll.transform.position.z), Quaternion.Euler(90,0,0));
				splashTexObje.transform.localScale=new Vector3(spawnTextureScale,spawnTextureScale,spawnTextureScale);

				Camera.main.GetComponent<choseLevel>().randomColor(splashTexObje,ColorRandom);
				Time.timeScale=0.8f;
				// Retagging means a second contact with the same tile during its one-second
				// lifetime cannot score again.
				Coll.gameObject.tag="destroy";
				Destroy(Coll.gameObject,1);
			}
		}
	}

	void OnTriggerEnter(Collider Trig)
	{
		if (Trig.gameObject.name == "coin") {
			// Coins add to the persistent totalCoins preference, which is saved at once.
			PlayerPrefs.SetInt ("totalCoins", PlayerPrefs.GetInt ("totalCoins") + 1);
			PlayerPrefs.Save ();
			Destroy (Trig.gameObject);
		}
	}
}
