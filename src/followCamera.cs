using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed x/z offset from the target while pinning its height.
/// </summary>
public class followCamera : MonoBehaviour {
	
	public GameObject gameObje;

	public float xPos;
	public float zPos;
	// Use this for initialization
	void Start () {

		// Offset captured once, so the scene placement at start sets the framing for the whole
		// run.
		xPos=transform.position.x - gameObje.transform.position.x;
		zPos=transform.position.z - gameObje.transform.position.z;
	}


	// Update is called once per frame
	void Update () {
		// Height is fixed at 7 rather than following the target, so bounces do not shake the
		// camera.
		transform.position=new Vector3(gameObje.transform.position.x+xPos,7,gameObje.transform.position.z+zPos);
	}
}
