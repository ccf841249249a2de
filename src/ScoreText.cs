using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {

	Text scoreText;

	private void Awake(){
		scoreText = GetComponent<Text> ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the static field, not PlayerPrefs, unlike the game-over panel.
		scoreText.text = "" + BGameOverGUI.ScoreIndex + "";
	}
}
