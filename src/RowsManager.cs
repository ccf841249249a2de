/*
 * Owns the list of brick rows and runs the turn loop. Once the game state is game and
 * BallsContainer is empty, it adds a generated row, scrolls all rows down, scores one point and
 * recolors bricks. It then waits for the next shot before repeating. isGameOver and
 * DestroyFirstRow trim rows from the front, and Reset clears all rows and restarts the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class RowsManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake with no duplicate check, so the last RowsManager to wake is the one other
	/// scripts reach.
	/// </summary>
	public static RowsManager instance;

	public List<Row> rows;
	bool isScrollingRows;
	public float moveDownVelocity = 1.5f;

	// Use this for initialization
	void Awake()
	{
		instance = this;
		rows = new List<Row>();
	}

	void Start()
	{
		StartCoroutine(CheckIfHaveToSpawnNewRow());
	}

	// Update is called once per frame
	void Update()
	{

	}

	void CreateNewRow()
	{
		Row newRow = RowsGenerator.instance.GenerateRow();
		rows.Add(newRow);
	}

	IEnumerator CheckIfHaveToSpawnNewRow()
	{

		while (true)
		{
			while (BGameManager.instance.gameState != BGameManager.GameState.game)
			{
				yield return new WaitForEndOfFrame();
			}

			// An empty container marks the end of a turn, so a row is only spawned after every
			// ball is gone.
			while (BallsContainer.instance.childCount() > 0)
			{
				yield return new WaitForEndOfFrame();
			}

			CreateNewRow();
			StartCoroutine(TranslateRowsDown());
			ScoreHandler.instance.increaseScore(1);
			RefreshBrickColors();
			// Without this wait, the loop would spawn another row on the next frame, because the
			// container stays empty until the player shoots.
			while (BallsContainer.instance.childCount() == 0)
			{
				yield return new WaitForEndOfFrame();
			}

			yield return new WaitForEndOfFrame();
		}

	}

	IEnumerator TranslateRowsDown()
	{
		isScrollingRows = true;
		foreach (var row in rows)
		{
			StartCoroutine(row.MoveDown());
		}

		// Completion is judged by the newest row's flag alone.
		while (rows[rows.Count - 1].isScrollingDown)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}

	/// <summary>
	/// The game ends only when the oldest row still holds a brick and there are more rows than
	/// numberOfBrickPerRow; with 7 per row, that means 8 or more rows. An empty oldest row past
	/// that limit is destroyed instead.
	/// </summary>
	public bool isGameOver()
	{
		Debug.Log("rows[0].rowLocationPlies:" + instance.rows.Count);
		//Game Over when the first row has bricks after the max bricks per column was achieved
		if (rows[0].ContainsBrick() && rows.Count > RowsGenerator.instance.numberOfBrickPerRow)
		{
			BGameManager.instance.GameOver();
			return true;
		}
		else if (!rows[0].ContainsBrick() && rows.Count > RowsGenerator.instance.numberOfBrickPerRow)
		{
			rows[0].DestroyThisRow();
			return false;
		}
		return false;
	}

	public void RefreshBrickColors()
	{
		foreach (var row in rows)
		{
			foreach (var rowObject in row.rowObjects)
			{
				if (rowObject.objectType == RowObject.ObjectType.BRICK)
				{
					rowObject.brickComponent.SetColorBasedOnLife();
				}
			}
		}
	}

	public void DestroyFirstRow()
	{
		// Runs at most three times and stops early once rows is empty.
		for (int i = 0; i < 3 && rows.Count > 0; i++)
		{
			rows[0].DestroyThisRow();
		}
	}

	public void Reset()
	{
		// Stops the spawn loop and any scrolling before destroying rows, then starts the loop
		// afresh.
		StopAllCoroutines();
		isScrollingRows = false;
		// The loop iterates a copy, so it is unaffected if DestroyThisRow changes rows.
		List<Row> rowsCopy = new List<Row>(rows);
		foreach (var row in rowsCopy)
		{
			row.DestroyThisRow();
		}
		StartCoroutine(CheckIfHaveToSpawnNewRow());
	}
}
