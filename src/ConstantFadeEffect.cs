using UnityEngine;
using DG.Tweening;

/// <summary>
/// Defines no behaviour yet; attaching it changes nothing at runtime.
/// </summary>
public class ConstantFadeEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
