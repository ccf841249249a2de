using UnityEngine;

public class CameraMove : MonoBehaviour {
    public GameObject _Ball;
    public float _z;//相机和球的距离 可以是负的
    public bool _isStop;
    public float _i;
    public float _y;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!_isStop)
        {
            if (_Ball != null)
            {
                // Only z follows the ball; x and y keep the camera's own values.
                transform.position = new Vector3(transform.position.x, transform.position.y, _Ball.transform.position.z - _z);            
            }
        }
        // Orthographic size scales with aspect: for example _i 10, _y 2 on 1080 by 1920 gives
        // about 8.89.
        GetComponent<Camera>().orthographicSize = _i / Screen.width * Screen.height/_y;
	}
}
