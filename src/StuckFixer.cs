/*
 * Spawns a bounce bonus at the horizontal center at height y, and resets boundOnlyHits to zero on
 * every ball currently in BallsContainer.
 */
using UnityEngine;

public class StuckFixer : MonoBehaviour {


	public static StuckFixer instance;

	public int maxOnlyBoundHits = 15;

	private void Awake()
	{
		instance = this;
	}
	public void CreateBouncerAtCenterScreen(float y)
	{
		RowsGenerator.instance.SpawnBounceBonusAtCenterX(y);
		Ball[] balls = BallsContainer.instance.GetComponentsInChildren<Ball>();
		foreach(Ball ball in balls)
		{
			ball.boundOnlyHits = 0;
		}
	}
}
