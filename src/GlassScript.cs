/*
 * Breaks a glass when its trigger touches a "Platform" or "Ground" object. It spawns the pieces
 * prefab and removes the glass from `GameManager3.glasses`. It destroys the glass and plays bounce
 * and breaking sounds. When the list becomes empty, it schedules `ButtonCanvas.WaitWin` two
 * seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlassScript : MonoBehaviour
{
	public GameObject glassPieces;
	ButtonCanvas buttonScript;
	GameManager3 gm;
	BallManager bm;

	// Use this for initialization
	void Start()
	{
		buttonScript = GameObject.Find("ButtonCanvas").GetComponent<ButtonCanvas>();
		gm = GameObject.Find("GameManager").GetComponent<GameManager3>();
		bm = FindObjectOfType<BallManager>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Platform" || other.gameObject.tag == "Ground")
        {
			GlassBreak();
		}
	}


	public void GlassBreak()
	{
		// A glass already removed is breaking this frame; a second contact breaks nothing more.
		if (!gm.glasses.Contains(transform.parent.parent.gameObject)) return;
		// The tracked glass is this object's grandparent, not this object itself.
		Instantiate(glassPieces, transform.position, transform.rotation);

		gm.glasses.Remove(transform.parent.parent.gameObject);

		Destroy(transform.parent.parent.gameObject);
		// `PlayOneShot` layers the bounce over the breaking clip instead of being cut off by
		// `Play`.
		gm.audioManager.PlayOneShot(gm.ballBounce);
		gm.audioManager.clip = gm.glassbreak;
		gm.audioManager.Play();
		if (gm.glasses.Count <= 0)
		{
			buttonScript.Invoke("WaitWin", 2f);
		}
	}

}
