/*
 * Blinks a UI element by switching its CanvasRenderer alpha. It stays visible for visibleDuration
 * seconds, then at alpha 0 for hiddenDuration seconds, and repeats while enabled. The alpha read
 * in Awake is the value it restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntermittentVisibility : MonoBehaviour {

	CanvasRenderer canvasRenderer;
	float originalAlpha;
	public float visibleDuration;
	public float hiddenDuration;

	private void Awake (){
		canvasRenderer = GetComponent<CanvasRenderer> ();
		originalAlpha = canvasRenderer.GetAlpha ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator StartEffect(){
		while (true) {
			yield return new WaitForSeconds (visibleDuration);

			canvasRenderer.SetAlpha (0);

			yield return new WaitForSeconds (hiddenDuration);

			canvasRenderer.SetAlpha (originalAlpha);
		}
	}

	/// <summary>
	/// Restoring alpha first makes a re-enable that interrupted the hidden phase start visible.
	/// </summary>
	private void OnEnable(){
		canvasRenderer.SetAlpha (originalAlpha);
		StartCoroutine (StartEffect ());
	}
}
