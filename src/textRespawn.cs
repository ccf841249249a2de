/*
 * Slides this object far up out of view when the level is finished or show is false, and eases it
 * back to its local origin when show is true.
 */
using UnityEngine;

public class textRespawn : MonoBehaviour
{
    public bool show;
	void Update ()
    {
        if (SceneManager_hook._instance.finished)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.up * 9999,Time.deltaTime * 2);
        }
        else if (!show)
        {
            transform.localPosition =  Vector3.Lerp(transform.localPosition, Vector3.up * 9999, Time.deltaTime * 2);
        }else
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * 11);
        }
    }
}
