/*
 * Shows a touch marker while a downward drag is longer than dragSensibility. The first Show of a
 * drag places the marker under the pointer and grows it; shorter or upward drags shrink it again.
 * Releasing the drag hides it instantly and lets the next drag re-place it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchPoint : MonoBehaviour {


	//Instance
	public static TouchPoint instance;
	Vector2 originalScale;
	Vector3 originalPosition;

	//if is showing
	bool isShowing;
	bool canSetNewTouchPoint;

	public float dragSensibility = .1f;
	float spawnVelocity = 10;
	// Use this for initialization
	void Awake () {
		instance = this;
		canSetNewTouchPoint = true;
		originalPosition = transform.position;
		originalScale = transform.localScale;
		// The marker starts at zero scale, so it is invisible until a drag shows it.
		transform.localScale = Vector2.zero;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (DragHandler.instance.isDragging)
		{
			
			float dragDistance = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint();
			bool isDraggingDown = DragHandler.instance.isDraggingDown();
			// With the default 0.1, a downward drag of 0.05 keeps the marker hidden and one of 0.2
			// shows it.
			if (dragDistance > dragSensibility && isDraggingDown)
			{	
				if (!isShowing)
				{
					Show();
				}
			}
			else
			{
				if (isShowing)
				{
					Hide();
				}
			}
		}
		else
		{
			// Release resets instantly without animation and re-enables placement for the next
			// drag.
			isShowing = false;
			canSetNewTouchPoint = true;
			StopAllCoroutines();
			transform.localScale = Vector3.zero;
		}
	}

	public void Show()
	{
		
		// Running animations are stopped first, so grow and shrink never run at the same time.
		StopAllCoroutines();
		isShowing = true;
		// Only the first Show of a drag moves the marker; later ones regrow it in the same spot.
		if(canSetNewTouchPoint)
		{
			Vector3 screenPointCenter = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// ScreenToWorldPoint takes its z from the mouse position, so z is reset to keep the
			// marker at its original depth.
			screenPointCenter.z = originalPosition.z;
			transform.position = screenPointCenter;
		}
		
		canSetNewTouchPoint = false;

		StartCoroutine(ShowAnimation());
	}

	public void Hide()
	{
		isShowing = false;
		StopAllCoroutines();
		StartCoroutine(HideAnimation());
	}

	IEnumerator ShowAnimation()
	{
		while((Vector2)transform.localScale != originalScale)
		{
			// MoveTowards lands exactly on the target, so the equality loop ends; at spawnVelocity
			// 10 and 60 fps, the scale moves about 0.17 per frame.
			transform.localScale = Vector2.MoveTowards(transform.localScale, originalScale, spawnVelocity * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}

		yield return null;
	}
	IEnumerator HideAnimation()
	{
		while((Vector2)transform.localScale != Vector2.zero)
		{
			transform.localScale = Vector2.MoveTowards(transform.localScale, Vector2.zero, spawnVelocity * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
}
