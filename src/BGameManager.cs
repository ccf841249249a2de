/*
 * Holds the game state and runs the game's start, reset and game-over flow. Start shows either the
 * video or the coin revive option, and the comment object, according to GlobalValue flags.
 * GameOver offers the one-more-chance screen while oneMoreChanceUsed is false. Once the flag is
 * set, it shows the game-over screen, with an ad outside the editor. StartGame resets every shared
 * singleton before switching to the game state, so input gated on that state never acts on
 * leftover rows or balls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGameManager : MonoBehaviour
{

    public static BGameManager instance;

    public int hideHelpLineAfterXScore;

    public enum GameState
    {
        menu, game, gameover,shop
    };
    public GameState gameState;

    public bool oneMoreChanceUsed;

    public GameObject comment;
    public GameObject video;
    public GameObject CoinRelife;
    public GameObject VideoRelife;

    public Service maincamera;

    void Awake()
    {
        Application.targetFrameRate = 60;
        instance = this;
        

    }


    void Start()
    {
        

        // Only a value of exactly 1 shows the video option; any other value shows the coin revive
        // instead.
        if (GlobalValue.VideoAppear == 1)
        {
            
            video.SetActive(true);
            VideoRelife.SetActive(true);
            CoinRelife.SetActive(false);
        }
        else
        {
            
            video.SetActive(false);
            VideoRelife.SetActive(false);
            CoinRelife.SetActive(true);
        }

        if (GlobalValue.CommentAppear == 1)
        {
            
            comment.SetActive(true);
        }
        else
        {
            comment.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void GameOver()
    {
        gameState = GameState.gameover;
        SoundsManager.instance.PlayGameOverAudio();

        // ResetGame clears this flag, so each new game starts with its extra chance available.
        if (oneMoreChanceUsed)
        {
            if (!Service.UnityEditor) {
                maincamera.CallShowAds();
            }
            
            BGUIManager.instance.ShowGameOverGUI();
        }
        else
            BGUIManager.instance.ShowOneMoreChanceGUI();
    }

    public void StartGame()
    {
        ResetGame();
        gameState = GameState.game;
    }

    void ResetGame()
    {
        oneMoreChanceUsed = false;
        ScoreHandler.instance.reset();
        RowsManager.instance.Reset();
        ShootHandler.instance.Reset();
        BallsContainer.instance.Reset();
        GraphicEffectsContainer.instance.Reset();
        MainBall.instance.Reset();
    }
}
