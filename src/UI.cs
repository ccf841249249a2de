/*
 * Drives the game scene's shared UI. Every frame it repaints the camera, materials, texts and
 * icons in a light or dark theme from the "lamp" preference, mutes the AudioSource from the
 * "sound" preference and wraps the "ads" retry counter. Start shows the video and comment buttons
 * according to GlobalValue flags and routes their clicks to the Service on the object named Main
 * Camera. retry, lamp and turnback are button handlers; retry and lamp save preferences before
 * reloading game2, so the reloaded scene reads the new values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour {

	public static bool UnityEditor = false;
	public GameObject mainMenu;
	public GameObject lampObjes;
	public GameObject turnbackObjes;
	public Material gameObjeMate;
	public Material trailMate;
	public Material shopMeta;
	public Material gameObjeTextureMate;
	public Text splashText;
	public Text gameOverText;
	public Text score;
	public Sprite[] lampSprite;
	public Sprite[] soundSprite;
	public Sprite[] turnbackSprite;
	private Service service;



	public Button VideoBtn;
	public Button CommentBtn;

	public GameObject backgame;
	// Use this for initialization
	void Start () {
		backgame.SetActive (true);
		// Found by object name, so the camera must be named exactly Main Camera and carry a
		// Service, or the button listeners below have nothing to call.
		service = GameObject.Find ("Main Camera").GetComponent<Service> ();
		Social.localUser.Authenticate(delegate(bool success)
			{
				return;
			});

		if(GlobalValue.VideoAppear == 1) {
			VideoBtn.gameObject.SetActive(true);
		} else {
			VideoBtn.gameObject.SetActive(false);
		}

		if(GlobalValue.CommentAppear == 1) {
			CommentBtn.gameObject.SetActive(true);
		} else {
			CommentBtn.gameObject.SetActive(false);
		}
		VideoBtn.onClick.AddListener (delegate () {
			service.CallVideo(1);
		});
		CommentBtn.onClick.AddListener (delegate () {
			service.CallComment(1);
		});
	}
	
	// Update is called once per frame
	void Update () {
		// A lamp value of 0, which is also the value when it was never set, gives the light theme:
		// white background with black objects and text. Any other value inverts every colour and
		// swaps the sprite indices.
		if (PlayerPrefs.GetInt("lamp") == 0) {
			Camera.main.GetComponent<Camera>().backgroundColor = new Color32 (255, 255, 255, 255);
			gameObjeMate.SetColor("_Color",new Color32 (0, 0, 0, 255));
			trailMate.SetColor ("_Color",new Color32 (0, 0, 0, 255));
			shopMeta.SetColor ("_Color",new Color32 (255, 255, 255, 255));
			gameObjeTextureMate.SetColor ("_Color",new Color32 (0, 0, 0, 255));
			splashText.GetComponent<Text> ().color = new Color32 (0, 0, 0, 255);
			gameOverText.GetComponent<Text> ().color = new Color32 (0, 0, 0, 255);
			score.GetComponent<Text> ().color = new Color32 (0, 0, 0, 255);
			lampObjes.GetComponent<Image>().sprite=lampSprite[0];
			turnbackObjes.GetComponent<Image>().sprite=turnbackSprite[1];
		} 
		else
		{
			Camera.main.GetComponent<Camera>().backgroundColor = new Color32 (0, 0, 0, 255);
			gameObjeMate.SetColor("_Color",new Color32 (255, 255, 255, 255));
			trailMate.SetColor ("_Color",new Color32 (255, 255, 255, 255));
			shopMeta.SetColor ("_Color",new Color32 (0,0,0, 255));
			gameObjeTextureMate.SetColor ("_Color",new Color32 (255, 255, 255, 255));
			splashText.GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
			gameOverText.GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
			score.GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
			lampObjes.GetComponent<Image>().sprite=lampSprite[1];
			turnbackObjes.GetComponent<Image>().sprite=turnbackSprite[0];
		}

		if (PlayerPrefs.GetInt("sound") == 0) 
		{
			GetComponent<AudioSource>().mute=false;
		} else {
			GetComponent<AudioSource>().mute=true;
		}

		// retry adds one per restart. Once the count equals gameManager.adShow (5) it is reset
		// here, so after the fifth retry the reloaded scene sees 5 and starts counting again from
		// 0.
		if(PlayerPrefs.GetInt("ads")==gameManager.adShow)
		{
			PlayerPrefs.SetInt ("ads", 0);
			PlayerPrefs.Save ();

		}
	}
	public void retry()
	{
		PlayerPrefs.SetInt ("ads", PlayerPrefs.GetInt ("ads") + 1);
		PlayerPrefs.Save ();
		SceneManager.LoadScene ("game2");
	}
	public void lamp()
	{
		// Flips the value between 0 and 1, saves it, then reloads game2 so every object starts
		// with the new theme.
		if (PlayerPrefs.GetInt ("lamp") == 0) {
			PlayerPrefs.SetInt ("lamp", 1);
			PlayerPrefs.Save ();
			SceneManager.LoadScene ("game2");
		} 
		else 
		{
			PlayerPrefs.SetInt ("lamp", 0);
			PlayerPrefs.Save ();
			SceneManager.LoadScene ("game2");
		}
	}

	public void turnback()
	{
		SceneManager.LoadScene ("Mainmenu");
	}
}
