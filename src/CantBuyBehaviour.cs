/*
 * Tints this object's Image to cb over 0.5 seconds, then tweens it back over 2 seconds to the
 * color it had when CantBuy was called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class CantBuyBehaviour : MonoBehaviour {

	public Color cb;
Color storedColor;


	public void CantBuy () {
		// Because this is read while an earlier flash may still be running, the restored color can
		// be a partly tinted one.
		storedColor = GetComponent<Image>().color;
		StartCoroutine("cba");
	}

	IEnumerator cba () {
		gameObject.GetComponent<Image>().DOKill();
		gameObject.GetComponent<Image>().DOColor(cb, 0.5f);
		yield return new WaitForSecondsRealtime(0.5f);
		gameObject.GetComponent<Image>().DOColor(storedColor, 2f);
	}
}
