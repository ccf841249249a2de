using UnityEngine;
using UnityEngine.UI;

public class HighScoreText : MonoBehaviour {

	Text highScoreText;

	private void Awake(){
		highScoreText = GetComponent<Text> ();

	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Shows 0 until a high score has been saved.
		highScoreText.text = "" + PlayerPrefs.GetInt ("HighScoreIndex" , 0) + "";
	}
}
