/*
 * Rotates the aiming pointer with horizontal drag movement and snaps it back to no rotation when
 * no drag is active. MoveToBall slides the pointer along x to a returned ball. It then shows the
 * character's ball sprite, tells BottomBound that the first ball is back and destroys the ball.
 */
using System.Collections;
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public static Pointer instance;
    public Quaternion lastRotation;
    float rotationSensibility = 0.3f;
    float rotationLimit = 0.65f;
    private float moveToPointerVelocity = 10;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }
    void Update()
    {
        if (DragHandler.instance.isDragging)
        {
            float distanceBetweenLastFrameAndNewFrameMousePositionOnXAxis = DragHandler.instance.DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis();
            // Each frame adds 0.3 degrees for each unit of horizontal movement DragHandler
            // reports, so 10 units add 3 degrees.
            float newRotation = distanceBetweenLastFrameAndNewFrameMousePositionOnXAxis * rotationSensibility;
            Quaternion euler = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + newRotation);
            // euler.z is the quaternion's z component, not an angle. A step is applied only while
            // it stays below 0.65, and lastRotation still records the current rotation when a step
            // is refused.
            if(euler.z < rotationLimit)
            {
                transform.rotation = euler;
            }
            lastRotation = transform.rotation;
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }
    }

    public IEnumerator MoveToBall(Ball ball)
    {
        // The loop ends on exact equality; MoveTowards lands exactly on the target once the
        // remaining distance fits in one step, and y is copied so only x moves.
        while (transform.position.x != ball.rigidBody.transform.position.x)
        {
            Vector2 targetPosition = transform.position;
            targetPosition.x = ball.rigidBody.transform.position.x;
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveToPointerVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        Character.instance.ShowBallSprite();
        BottomBound.instance.firstBallReturnedToPointer = true;
        ball.DestroyBall();
    }
}
