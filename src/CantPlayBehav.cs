/*
 * Fades this object's Image to 40% alpha over 0.5 seconds, then to fully transparent over 1
 * second, after cancelling any running tween.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class CantPlayBehav : MonoBehaviour {

	public void cantplay () {
		StartCoroutine("cp");
	}

   IEnumerator cp () {
		gameObject.GetComponent<Image>().DOKill();
		gameObject.GetComponent<Image>().DOFade(0.4f, 0.5f);
		yield return new WaitForSecondsRealtime(0.5f);
		gameObject.GetComponent<Image>().DOFade(0f, 1f);
	}
}
