/*
 * Ends a round the first time this body hits ForeGround while Global.GameStart is true. It spawns
 * Ps at the contact point, awards the round to the opposite player based on the grandparent's
 * name, and switches on slow motion in the main camera's SlowTimeHandler.
 */
using UnityEngine;

public class GameOverDetect : MonoBehaviour {

	public GameObject Ps;

	bool Done;

	void OnCollisionEnter2D(Collision2D Col)
	{
	
		
		// GameStart is cleared on the first hit, so later hits from either player's parts in the
		// same round score nothing.
		if(Global.GameStart)
		if(Col.gameObject.tag == "ForeGround")
		{
			if(transform.parent.transform.parent.gameObject.name.Contains("One"))
			{
				// Done is never cleared here, so each component can end a round at most once in
				// its lifetime.
				if(!Done)
			   	{
					Done = true;
						Global.GameStart = false;
					// The particle object is placed at the first contact point, with z fixed at 0.
					Instantiate(Ps,new Vector3(Col.contacts[0].point.x, Col.contacts[0].point.y, 0), transform.rotation);
					Camera.main.GetComponent<ScoringSystem>().PlayerTwoWinRound();
						                                    Camera.main.GetComponent<SlowTimeHandler>().done = false;
						                                    Camera.main.GetComponent<SlowTimeHandler>().SlowMotion = true;
				
				}
			}
			else
			if(transform.parent.transform.parent.gameObject.name.Contains("Two"))
					{
						
				if(!Done)
			   	{
					Done = true;
						Global.GameStart = false;
					Instantiate(Ps,new Vector3(Col.contacts[0].point.x, Col.contacts[0].point.y, 0), transform.rotation);
					Camera.main.GetComponent<ScoringSystem>().PlayerOneWinRound();
						                                    Camera.main.GetComponent<SlowTimeHandler>().done = false;
						                                    Camera.main.GetComponent<SlowTimeHandler>().SlowMotion = true;
										

				}
					}
		}	
	}
}
