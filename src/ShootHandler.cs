/*
 * Fires a volley on mouse release when the game is running, the aim arrow is showing and no balls
 * are in play. It spawns ammos copies of the scene object named Ball at the pointer, parents them
 * to BallsContainer and shoots them 0.1 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootHandler : MonoBehaviour
{
	[HideInInspector]
	public int ammos = 1;
	float shootRatio = .1f;

	[HideInInspector]
	public int ballsToShoot;

	public bool isShooting;

	public static ShootHandler instance;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		ballsToShoot = ammos;
	}

	// Update is called once per frame
	void Update()
	{
		if (BGameManager.instance.gameState == BGameManager.GameState.game)
			if (Input.GetMouseButtonUp(0) && Arrow.instance.isShowing)
			{
				if (BallsContainer.instance.childCount() == 0)
				{
					StartCoroutine(ShootBalls());
				}
			}
	}

	IEnumerator ShootBalls()
	{
		// isShooting stops a second volley from starting while one is still being spawned.
		if (!isShooting)
		{
			ballsToShoot = ammos;
			isShooting = true;
			// The direction is read once, so moving the pointer mid-volley doesn't change later
			// balls.
			Quaternion shootDirection = Pointer.instance.lastRotation;
			for (int i = 0; i < ammos; i++)
			{
				Vector2 pointerPosition = Pointer.instance.transform.position;
				GameObject ballGameObject = Instantiate(GameObject.Find("Ball"), pointerPosition, Quaternion.identity);
				Ball ball = ballGameObject.GetComponent<Ball>();
				ball.transform.SetParent(BallsContainer.instance.transform);
				ball.Shoot(shootDirection);
				ballsToShoot--;
				// WaitForSeconds uses scaled time, so the spacing stretches if Time.timeScale
				// drops.
				yield return new WaitForSeconds(shootRatio);
			}
			Character.instance.HideBallSprite();
			isShooting = false;
		}
	}

	public void Reset()
	{
		// Stopping mid-volley leaves ballsToShoot at the count that remained.
		StopAllCoroutines();
		ammos = 1;
		isShooting = false;

	}
}
