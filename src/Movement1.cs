/*
 * Drives an endless iTween loop chosen once in Start. The object either moves back and forth
 * between startPosition and endPosition, or spins about z. Each tween's oncomplete calls the
 * opposite leg, or Rotate again. time sets the length of each leg or turn.
 */
using UnityEngine;
public class Movement1 : MonoBehaviour
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public float time;
    public bool shouldRotate;

    // Start is called before the first frame update
    void Start()
    {
        if (!shouldRotate)
        {
            // The first leg starts from wherever the object sits, not from startPosition.
            HorizontalMovementToEndPosition();
        }
        else
        {
            Rotate();
        }
    }

    void HorizontalMovementToEndPosition()
    {
        // iTween calls oncomplete by name on oncompletetarget. Renaming either movement method
        // breaks the loop without any error.
        iTween.MoveTo(gameObject, iTween.Hash(
                        "x", endPosition.x,
                        "y", endPosition.y,
                        "z", endPosition.z,
                        "easeType", iTween.EaseType.linear,
                        "time", time,
                        "oncomplete", "HorizontalMovementToStartPosition",
                        "oncompletetarget", gameObject
                          ));
    }

    void HorizontalMovementToStartPosition()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
                         "x", startPosition.x,
                         "y", startPosition.y,
                         "z", startPosition.z,
                         "easeType", iTween.EaseType.linear,
                         "time", time,
                         "oncomplete", "HorizontalMovementToEndPosition",
                         "oncompletetarget", gameObject
                           ));
    }

    void Rotate()
    {
        // RotateAdd adds 360 degrees to the current z rotation. With linear easing, each call
        // makes one full turn at constant speed.
        iTween.RotateAdd(gameObject, iTween.Hash(
                         "z", 360f,
                         "easeType", iTween.EaseType.linear,
                         "time", time,
                         "oncomplete", "Rotate",
                         "oncompletetarget", gameObject
                          ));
    }
}
