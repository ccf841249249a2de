/*
 * Main menu panel that starts the game, opens the shop or asks for a rating through singleton
 * managers, hiding itself when it hands off.
 */
using UnityEngine;

public class BMainMenuGUI : MonoBehaviour {

	public static BMainMenuGUI instance;

	private void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnShopButtonClick(){
		gameObject.SetActive (false);
		BGUIManager.instance.ShowShopGUI ();
	}

	public void OnPlayButtonClick(){
		BGameManager.instance.StartGame ();
		gameObject.SetActive (false);

	}

	public void OnRateButtonClick(){
		RateManager.instance.rateGame();
	}
}
