using UnityEngine;
using UnityEngine.UI;

public class BInGameGUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake; last instance awakened wins.
	/// </summary>
	public static BInGameGUI instance;
	public GameObject TutorialGUI;

	private void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTutorialButtonClick(){
	}

	/// <summary>
	/// Pause screen is owned by BGUIManager, not this panel.
	/// </summary>
	public void OnPauseButtonClick(){
		BGUIManager.instance.ShowPauseGUI ();
	}
}
