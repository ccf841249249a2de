using UnityEngine;

public class ShopBallsContainer : MonoBehaviour {

	//Instance
	public static ShopBallsContainer instance;

	// Use this for initialization
	void Awake () {
		// Singleton set in Awake so other scripts can read it from Start on.
		instance = this;	
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
