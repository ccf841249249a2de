/*
 * Drives an AI opponent's jumps. While this body touches an object tagged ForeGround and its
 * parent's name contains "Two", it keeps the parent PlayerTwoController's InContact flag set. On
 * each new contact, it calls Push after a random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AiController : MonoBehaviour {

	IEnumerator JumpRandomly ()
	{	
		// The delay is 0 to 1.2 seconds of real time, so it is unaffected by Time.timeScale.
		yield return new WaitForSecondsRealtime(Random.Range(0f, 1.2f));
		transform.parent.gameObject.GetComponent<PlayerTwoController>().Push();
	}
	void OnCollisionStay2D (Collision2D Col) {
		if (Col.gameObject.tag == "ForeGround")
			if(transform.parent.name.Contains("Two")){
		transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = true;
	}
	}

	void OnCollisionEnter2D (Collision2D Coll) {
		if (Coll.gameObject.tag == "ForeGround")
		if(transform.parent.name.Contains("Two")){
		// Every new ForeGround contact starts its own coroutine, so quick repeated bounces can
		// queue several Push calls.
		StartCoroutine ("JumpRandomly");
	}
	}


	void OnCollisionExit2D (Collision2D Col) {
		if (Col.gameObject.tag == "ForeGround")
		if(transform.parent.name.Contains("Two")){
		transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = false;
	}
	}
}
