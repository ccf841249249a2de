/*
 * Tracks a single-pointer drag in screen pixels for the aiming code. Input is read only in the
 * game state and only while BallsContainer is empty; otherwise isDragging is forced off. A press
 * records the start point. While the button is held, each frame shifts current into lastFrame and
 * reads the new position. A release clears the points. The distance and direction helpers compare
 * these points, so they mean something only while isDragging is true.
 */
using UnityEngine;

public class DragHandler : MonoBehaviour
{
    public static DragHandler instance;

    public bool isDragging;
    public Vector2 startTouchPoint;
    public Vector2 currentTouchPoint;
    public Vector2 lastFrameTouchPoint;

    private void Awake()
    {
        instance = this;
        // With multi-touch off, Unity reports the first touch as mouse button 0, so the same code
        // serves touch and mouse.
        Input.multiTouchEnabled = false;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // handle input only when we are on the game state
        if (BGameManager.instance.gameState == BGameManager.GameState.game)
        {
            // handle input only if we don't have any balls in the balls container
            if (BallsContainer.instance.transform.childCount == 0)
            {
                HandleInput();
            }
            else
            {
                isDragging = false;
            }
        }
    }

    private void HandleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.isDragging = true;
            this.startTouchPoint = Input.mousePosition;
            this.currentTouchPoint = this.startTouchPoint;
            // All three points start equal, so the drag distance and the frame delta are zero on
            // the press frame.
            this.lastFrameTouchPoint = this.startTouchPoint;
        }

        // A press and release in the same frame leave isDragging false.
        if (Input.GetMouseButtonUp(0))
        {
            this.isDragging = false;
            this.startTouchPoint = Vector3.zero;
        }
        if (isDragging)
        {
            this.lastFrameTouchPoint = this.currentTouchPoint;
            this.currentTouchPoint = Input.mousePosition;
        }
        else
        {
            this.currentTouchPoint = Vector3.zero;
            this.lastFrameTouchPoint = this.currentTouchPoint;
        }
    }
    public float DistanceBetweenStartTouchPointAndCurrentTouchPoint()
    {
        return Vector2.Distance(this.startTouchPoint, this.currentTouchPoint);
    }

    public float DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis()
    {
        // The result is positive when the pointer moved left since the previous frame; for
        // example, x going from 120 to 100 gives 20.
        return (this.lastFrameTouchPoint.x - this.currentTouchPoint.x);
    }

    public bool isDraggingDown()
    {
        // Screen y grows upward, so a start point above the current point means a downward drag.
        if (this.startTouchPoint.y > this.currentTouchPoint.y)
            return true;

        return false;
    }
}
