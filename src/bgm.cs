using UnityEngine;

/// <summary>
/// Keeps one background-music object alive across scene loads.
/// </summary>
public class bgm : MonoBehaviour {

	public static bgm _bgmInstance;

	void Awake()
	{
		// A copy arriving with a reloaded scene is destroyed at once so the music does not restart
		// or double up.
		if (_bgmInstance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			_bgmInstance = this;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
