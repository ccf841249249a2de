using UnityEngine;

/// <summary>
/// Switches the Ball game's panels: each Show method shows one panel, hides the others and sets
/// the game state that goes with it. The in-game GUI underneath is not touched. Time stands
/// still while the pause panel is shown and runs at 1 otherwise.
/// </summary>
public class BGUIManager : MonoBehaviour
{

    public static BGUIManager instance;

    public GameObject mainMenuGUI;
    public GameObject gameOverGUI;
    public GameObject oneMoreChanceGUI;
    public GameObject shopGUI;
    public GameObject pauseGUI;

    void Awake()
    {
        instance = this;
    }

    void ShowOnly(GameObject panel)
    {
        Time.timeScale = panel == pauseGUI ? 0 : 1;
        mainMenuGUI.SetActive(panel == mainMenuGUI);
        gameOverGUI.SetActive(panel == gameOverGUI);
        oneMoreChanceGUI.SetActive(panel == oneMoreChanceGUI);
        shopGUI.SetActive(panel == shopGUI);
        pauseGUI.SetActive(panel == pauseGUI);
    }

    /// <summary>
    /// Saves this game's score and the best score, which the game-over panel and HighScoreText show.
    /// </summary>
    public void ShowGameOverGUI()
    {
        PlayerPrefs.SetInt("ScoreIndex", BGameOverGUI.ScoreIndex);
        BGameOverGUI.HighScoreIndex = Mathf.Max(BGameOverGUI.ScoreIndex, PlayerPrefs.GetInt("HighScoreIndex", 0));
        PlayerPrefs.SetInt("HighScoreIndex", BGameOverGUI.HighScoreIndex);
        BGameManager.instance.gameState = BGameManager.GameState.gameover;
        ShowOnly(gameOverGUI);
    }

    public void ShowOneMoreChanceGUI()
    {
        BGameManager.instance.gameState = BGameManager.GameState.gameover;
        ShowOnly(oneMoreChanceGUI);
    }

    /// <summary>
    /// Shows the shop with its camera and balls; BShopHandler.Deactivate hides them again.
    /// </summary>
    public void ShowShopGUI()
    {
        BGameManager.instance.gameState = BGameManager.GameState.shop;
        ShowOnly(shopGUI);
        BShopCamera.instance.CameraActive(true);
        ShopBallsContainer.instance.gameObject.SetActive(true);
    }

    public void ShowMainMenuGUI()
    {
        BGameManager.instance.gameState = BGameManager.GameState.menu;
        ShowOnly(mainMenuGUI);
    }

    /// <summary>
    /// The game state is kept, so closing the pause panel goes back to the game.
    /// </summary>
    public void ShowPauseGUI()
    {
        ShowOnly(pauseGUI);
    }

    /// <summary>
    /// The pause panel's resume button.
    /// </summary>
    public void ClosePauseGUI()
    {
        ShowOnly(null);
    }

    // Unity keeps timeScale across scene loads, so leaving the scene from the pause panel does not freeze the next one.
    void OnDestroy()
    {
        Time.timeScale = 1;
    }
}
