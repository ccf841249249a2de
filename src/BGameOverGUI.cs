/*
 * Shows the game-over screen, copying the saved score and high score from PlayerPrefs into two
 * labels every frame. Its button handlers hide this panel and ask BGUIManager for the shop or the
 * main menu, reload the Ball scene, start a share, or forward to the assigned Service component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BGameOverGUI : MonoBehaviour {

	public Text scoreText;
	public Text highScoreText;
	public static int ScoreIndex;
	public static int HighScoreIndex;

	public Button GetCoinButton;
	public Service maincamera;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// A missing PlayerPrefs key shows as 0, and values saved mid-game appear on the next
		// frame.
		scoreText.text = "" + PlayerPrefs.GetInt("ScoreIndex",0) + "";
		highScoreText.text = "" + PlayerPrefs.GetInt("HighScoreIndex",0) + "";
	}

	public void OnGetCoinButtonClick(){
		GetCoinButton.interactable = false;
	}

	public void OnBallShopClick(){
		Deactivate ();
		BGUIManager.instance.ShowShopGUI ();
	}

	public void OnRemoveAdsButtonClick(){
	}

	public void OnRestorePurchaseButtonClick(){
	}

	public void OnLeaderboardButtonClick(){
	}

	public void OnShareButtonClick(){
		BShareManager.instance.share ();
	}

	public void OnPlayButtonClick(){
		Deactivate ();

		BGUIManager.instance.ShowMainMenuGUI ();
	}


	public void OnReturnMenuGui(){
		// Loading by name discards the current scene's objects and state.
		SceneManager.LoadScene ("Ball");
	}

	public void Deactivate(){
		gameObject.SetActive (false);
	}

	public void OnCommentBtnClick()
	{
		maincamera.CallComment(1);
	}

	public void OnVideoBtnClick()
	{
		maincamera.CallVideo(1);
	}

}
