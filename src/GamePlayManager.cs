using UnityEngine;

/// <summary>
/// Found as "GamePlayManager" by Service: after a watched video (video 16) the run goes on from its
/// game over.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    public GameObject gameOverPanel;
    public GameObject gamePlayPanel;

    /// <summary>
    /// Closes the game over panel and brings back the in-game panel.
    /// </summary>
    public void ContinuePlay()
    {
        gameOverPanel.SetActive(false);
        gamePlayPanel.SetActive(true);
    }
}
