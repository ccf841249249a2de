using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// game2's game over, on the camera: playerScript calls it when the ball falls, after showing the
/// game over menu. It shows the run's score (PlayerPrefs "score", written on every splash) and the
/// best score, and saves a new best under "bestScore".
/// </summary>
public class gameOver : MonoBehaviour {

	public Text scoreText;
	public Text bestScoreText;

	public void gameOverVoid()
	{
		int scoreInt = PlayerPrefs.GetInt ("score");
		if (scoreInt > PlayerPrefs.GetInt ("bestScore")) 
		{
			PlayerPrefs.SetInt ("bestScore", scoreInt);
			PlayerPrefs.Save ();
		}
		scoreText.text = "" + scoreInt;
		bestScoreText.text = "" + PlayerPrefs.GetInt ("bestScore");
	}
}
