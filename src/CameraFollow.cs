/*
 * Each physics step moves the camera part of the way toward a point offset from a followed
 * transform, and eases the main camera's orthographic size toward CameraSize. Start records the
 * vertical offset as it stands in the scene, so the camera keeps that height above or below the
 * target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    Vector3 distanceOffset;
    public bool vibrate;
    public static CameraFollow instance;
    private float followSpeed = 1f;
    public Animation vibrationAnimation;
    public Transform FollowedObject;
    public float Yoffset;
    public float Xoffset;
    public float FollowSmoothness;
    public float CameraSize;

    void Awake()
    {
        CameraFollow.instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        Xoffset = 0;
        Yoffset = transform.position.y - FollowedObject.position.y;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Vector3 wantedPos = new Vector3(FollowedObject.position.x + Xoffset, FollowedObject.position.y + Yoffset, -10);
        // FollowSmoothness is the fraction of the gap closed per step: with 0.1 the camera covers
        // a tenth of the remaining distance, and with 1 it snaps.
        transform.position = Vector3.Lerp(transform.position, wantedPos, FollowSmoothness);

        if (Camera.main.orthographicSize != CameraSize)
        {

            // With a 0.02 s fixed step the factor is 0.2, so a fifth of the size gap closes each
            // step.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, CameraSize,
         Time.fixedDeltaTime * 10);
        }
    }
}
