/*
 * Slides this object along x each time DelegateManager's moveLayer event fires, by the parent
 * movement total times speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LayerMovement : MonoBehaviour
{
    public float speed;


    private void OnEnable()
    {
        DelegateManager.moveLayer += MoveLayer;
    }
    private void OnDisable()
    {
        DelegateManager.moveLayer -= MoveLayer;
    }
    void MoveLayer()
    {
        Vector3 toPos = transform.position;
        // Example: a total of 4 and speed 0.5 move the target 2 units right.
        toPos.x += Movement.totalMovementOfParent * speed;

        StartCoroutine(MoveLayer(toPos));
    }
    IEnumerator MoveLayer(Vector3 toPos)
    {
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime;
            // Lerp clamps t at 1, so the last frame lands exactly on toPos.
            transform.position = Vector3.Lerp(transform.position, toPos, i);
            yield return 0;
        }
        yield return 0;
    }
}
