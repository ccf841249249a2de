/*
 * When a ball touches this trigger, it damages every brick sharing its x position in all rows,
 * plays the laser effect and sound, and marks this object for removal at the next row move down.
 */
using UnityEngine;

public class VerticalBonus : MonoBehaviour {

	RowObject rowObject;
	LaserEffect laserEffect;
	// Use this for initialization
	void Awake () {
		rowObject = GetComponent<RowObject>();
		laserEffect = GetComponent<LaserEffect>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Checks the parent's tag, so the ball's collider is expected on a child object.
		if (coll.transform.parent.tag == "Ball")
		{
			
			DamageAllBricksInColumn();
			laserEffect.TriggerLaserEffect();
			rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
			SoundsManager.instance.PlayLaserAudio();
		}
	}

	void DamageAllBricksInColumn()
	{
		foreach (Row row in RowsManager.instance.rows)
		{
			foreach (RowObject rowObject in row.rowObjects)
			{
				if (rowObject.objectType == RowObject.ObjectType.BRICK)
				{
					// This is exact float equality, so only bricks placed at an identical x are
					// hit.
					if (rowObject.transform.position.x == transform.position.x)
					{
						rowObject.brickComponent.TakeDamage(); 
					}
				}
			}
		}
	}
}
