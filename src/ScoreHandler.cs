using UnityEngine;

/// <summary>
/// The turn score of the Ball game (one point per new row; a new brick's life) and the special
/// points, the coins of that game, kept in PlayerPrefs "SPECIALPOINTS" (a rewarded video raises
/// that key directly).
/// </summary>
public class ScoreHandler : MonoBehaviour
{
    public static ScoreHandler instance;

    public int score;

    public int specialPoints
    {
        get { return PlayerPrefs.GetInt("SPECIALPOINTS", 0); }
        set { PlayerPrefs.SetInt("SPECIALPOINTS", value); }
    }

    void Awake()
    {
        instance = this;
    }

    public void increaseScore(int amount)
    {
        score += amount;
    }

    public void increaseSpecialPoints(int amount)
    {
        specialPoints += amount;
    }

    /// <summary>
    /// A new game starts from zero: the turn score and the hit score that ScoreText shows.
    /// </summary>
    public void reset()
    {
        score = 0;
        BGameOverGUI.ScoreIndex = 0;
    }
}
