using UnityEngine;

public class BGameOverBound : MonoBehaviour {

	//some objects may come down and destroyed before the bottom bound
	//we want to handle when exactly a Brick passes this bound
	bool oneOver;
	void Start(){
	}

	void Update()
	{
		// The flag defers GameOver to Update, so it runs once per frame even when several bricks
		// cross in the same physics step.
		if(oneOver){
			oneOver = false;
			BGameManager.instance.GameOver();
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		//ball over bound shouldn't count
		if (coll.transform.parent.tag == "Ball")
            return;

		if(coll.transform.tag == "Brick"){
			oneOver = true;

		} else {

			// Other row objects crossing the line, such as coins and bonuses, are only removed.
			RowObject rowObject = coll.GetComponent<RowObject>();
			if (rowObject != null)
			{
				rowObject.DestroySelf();
			}
		}
	}
}
