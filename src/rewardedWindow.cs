/*
 * Recenters the window and hides its b_nothx button each time it is enabled, then shows the button
 * once, roughly 1.5 seconds later.
 */
#pragma warning disable 414
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class rewardedWindow : MonoBehaviour {
	public GameObject b_nothx;

	float timer=0;

	public rewardedWindow() {

	}

	void OnEnable() {
		transform.localPosition=Vector3.zero;
		// Starting above zero arms the countdown, because Update only counts while timer is
		// positive; resetting it to 0 stops counting.
		timer=0.01f;
		b_nothx.active=false;
	}

	void Start() {
		transform.localPosition=Vector3.zero;
		timer=0.01f;
		b_nothx.active=false;
	}

	void Update() {
		if(timer>0) {
			timer+=Time.deltaTime;
			if(timer>1.5f) {
				b_nothx.active=true;
				timer=0;
			}
		}
	}
}
