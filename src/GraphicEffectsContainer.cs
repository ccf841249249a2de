using UnityEngine;

/// <summary>
/// Singleton set in Awake; a later instance overwrites it.
/// </summary>
public class GraphicEffectsContainer : MonoBehaviour {

	public static GraphicEffectsContainer instance;

	private void Awake (){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount stays fixed while looping.
	/// </summary>
	public void Reset(){
		for (int i = 0; i < transform.childCount; i++) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}
}
