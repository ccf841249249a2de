/*
 * Jitters a RectTransform around the anchored position it had when enabled, jumping to a random
 * offset of at most shakingPower every shakingVelocity seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakingEffect : MonoBehaviour {

	Vector3 originalPosition;
	public float shakingPower;
	public float shakingVelocity;
	public RectTransform rectTransform;

	private void Awake (){
		
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public IEnumerator StartEffect(){
		while (true) {
			// The z part of the random offset is dropped when the result becomes the Vector2
			// anchoredPosition.
			rectTransform.anchoredPosition = originalPosition + Random.insideUnitSphere * shakingPower;

			yield return new WaitForSeconds (shakingVelocity);
		}
	}

	private void OnEnable(){
		rectTransform = GetComponent<RectTransform> ();

		originalPosition = rectTransform.anchoredPosition;

		StartCoroutine (StartEffect ());
	}
}
