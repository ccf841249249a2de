using UnityEngine;
using UnityEngine.UI;

public class CoinText : MonoBehaviour {

	Text coinText;

	private void Awake(){
		// Needs a Text component on the same GameObject.
		coinText = GetComponent<Text> ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame from ScoreHandler's specialPoints.
		coinText.text = "" + ScoreHandler.instance.specialPoints + "";
	}
}
