/*
 * Scales an arrow sprite in and out while the player drags downward. Awake records the editor
 * scale as full size and collapses the arrow to zero. Each frame Update reads DragHandler's drag
 * state and calls Show or Hide, which act only when isShowing changes and stop any running
 * animation before starting theirs. The coroutines step the scale toward its target at
 * showVelocity units per second. When no drag is active, the arrow snaps to zero without
 * animating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Arrow : MonoBehaviour
{
    public static Arrow instance;
    private Vector2 maxScale;

    public bool isShowing;

    private float showVelocity = 2.5f;
    public float dragSensibility = 0.1f;

    private void Awake()
    {
        instance = this;
        maxScale = transform.localScale;
        transform.localScale = Vector2.zero;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (DragHandler.instance.isDragging) {
            float dragDistance = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint();
            bool isDraggingDown = DragHandler.instance.isDraggingDown();
            // dragSensibility is compared with a distance in screen pixels, since DragHandler
            // stores Input.mousePosition, so with 0.1 almost any downward movement shows the
            // arrow.
            if (dragDistance > dragSensibility && isDraggingDown)
                Show();
            else
                Hide();
        } else {
            // Clearing isShowing lets the next drag past the threshold start the show animation
            // again.
            this.isShowing = false;
            transform.localScale = Vector3.zero;
        }
    }

    public void Show()
    {
        if (!this.isShowing)
        {
            // Stopping all coroutines first cancels a hide still in progress, so the two
            // animations never pull the scale at the same time.
            StopAllCoroutines();
            this.isShowing = true;
            StartCoroutine(startShowAnimation());
        }
    }

    public void Hide()
    {
        if (this.isShowing)
        {
            this.isShowing = false;
            StopAllCoroutines();
            StartCoroutine(startHideAnimation());
        }
    }


    private IEnumerator startShowAnimation()
    {
        // MoveTowards lands exactly on the target, which ends the loop; with showVelocity 2.5 at
        // 60 frames per second the scale vector moves about 0.042 units per frame.
        while ((Vector2)gameObject.transform.localScale != maxScale)
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, maxScale, showVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        yield return null;

    }

    private IEnumerator startHideAnimation()
    {
        while ((Vector2)gameObject.transform.localScale != Vector2.zero)
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, Vector3.zero, showVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        yield return null;

    }

}
