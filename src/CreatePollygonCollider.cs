/*
 * Reports ForeGround contact to the parent's player controller: JYPlayerController when the
 * parent's name contains "One", PlayerTwoController when it contains "Two". In mode 1, a "Two"
 * body replaces this component with AiController at Start.
 */
using UnityEngine;

public class CreatePollygonCollider : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(transform.parent.name.Contains("Two"))
			if(PlayerPrefs.GetInt("mode",1) == 1)
					{
						gameObject.AddComponent<AiController>();
						// Once removed, this component stops reporting contacts, leaving
						// AiController to set InContact.
						Destroy(GetComponent<CreatePollygonCollider>());
					}
	}
	
	void OnCollisionStay2D (Collision2D Col) 
	{
		
		if (Col.gameObject.tag == "ForeGround")
		{
		// "One" is checked first, so a name containing both is treated as player one.
		if(transform.parent.name.Contains("One"))
		transform.parent.gameObject.GetComponent<JYPlayerController>().InContact = true;
		else
		if(transform.parent.name.Contains("Two"))
		transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = true;
		}
	}


	void OnCollisionExit2D (Collision2D Col) {
		if (Col.gameObject.tag == "ForeGround")
		{
		if(transform.parent.name.Contains("One"))
		transform.parent.gameObject.GetComponent<JYPlayerController>().InContact = false;
				else
		if(transform.parent.name.Contains("Two"))
		transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = false;
		}
	}
}
