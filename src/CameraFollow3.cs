/*
 * Moves the camera each physics step toward the followed object plus its offsets, keeping z at
 * -10, and eases the main camera's orthographic size toward CameraSize.
 */
using UnityEngine;

public class CameraFollow3 : MonoBehaviour {
	public Transform FollowedObject;//Player 
	public float Yoffset;
	public float Xoffset;
	public float FollowSmoothness;
	public float CameraSize;
	void Start () {
				Application.targetFrameRate = 60;
		Xoffset = 0;
		// Yoffset is taken from the starting gap, so any Inspector value is overwritten; Xoffset
		// is forced to 0.
		Yoffset = transform.position.y - FollowedObject.position.y;
	}
	
	void FixedUpdate () {
		
		Vector3 np = new Vector3(FollowedObject.position.x + Xoffset, FollowedObject.position.y + Yoffset, -10);
		// FollowSmoothness is the fraction of the gap closed each step; for example, 0.1 closes
		// 10% per FixedUpdate and 1 snaps.
		Vector3 position = Vector3.Lerp(transform.position, np, FollowSmoothness);
			transform.position = position;
		
		if(Camera.main.orthographicSize != CameraSize)
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, CameraSize, Time.fixedDeltaTime*10);
	}
}
