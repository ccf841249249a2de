using UnityEngine;

/// <summary>
/// Toggles the shop camera's rendering without deactivating its GameObject.
/// </summary>
public class BShopCamera : MonoBehaviour {

	public static BShopCamera instance;
	public Camera currentCamera;

	private void Awake(){
		instance = this;
		// Requires a Camera on the same GameObject.
		currentCamera = GetComponent<Camera> ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CameraActive(bool activated){
		if (activated) {
			currentCamera.enabled = true;
		} else {
			currentCamera.enabled = false;
		}
	}
}
