using UnityEngine;

/// <summary>
/// The glass levels' kept object: one instance lives from the level selection through the levels
/// and carries the music source that the sound button turns up and down.
/// </summary>
public class AdMobManager : MonoBehaviour
{
	public static AdMobManager _AdMobInstance;

	public AudioSource audioManager;

	void Awake()
	{
		// A copy arriving with a reloaded scene is destroyed at once, so the music does not restart
		// or double up. Leaving the levels (LevelSelection's back, Service's back key) destroys it.
		if (_AdMobInstance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			_AdMobInstance = this;
		}
	}
}
