/*
 * Game-select screen. Start loads records and coins and, outside the editor, asks Service to
 * CallCheckAgain; each public method loads one scene, so the buttons bound to them choose the
 * game. Update shows Game5Lock while comments are enabled and record 6 is 0, and BallPass checks
 * the same rule before loading game3. OnToMore hides the first game and its image and shows the
 * others.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUI : MonoBehaviour
{
    private Service service;
    public Button CoinAddBtn;
    public Text CoinShowText;
    public GameObject Game5Lock;
    public GameObject game1;
    public GameObject game2;
    public GameObject game3;
    public GameObject game4;
    public GameObject game5;
    public GameObject game6;
    public GameObject toMore;
    public GameObject backMainMenu;
    public GameObject GameObjectimage;
    private int _Coin;
    // Start is called before the first frame update
    void Start()
    {
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber",0,10);
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        _Coin = PlayerPrefs.GetInt("Coin", 0);
        CoinShowText.text = _Coin.ToString();
        if (!Service.UnityEditor)
        {
            service.CallCheckAgain(); 
        }
    }

    public void BackMainGame()
    {
        // Removing the persistent AudioController before leaving lets a controller in firstScene
        // become the instance, because Unity's == null treats a destroyed object as null.
        Destroy(GameObject.Find("AudioController").gameObject);
        SceneManager.LoadScene("firstScene");
    }

    public void BallDownword()
    {
        SceneManager.LoadScene("Main");
    }

    public void BallSplash()
    {
        SceneManager.LoadScene("game2");
    }

    public void BallPass()
    {
        if (GlobalValue.CommentAppear == 1)
        {
            // While index 6 is still 0, the comment request replaces the scene load;
            // TheRecordNumber needs at least 7 entries.
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                service.CallComment(2);
            }
            else
            {
                SceneManager.LoadScene("game3");
            }
        }
        else
        {
            SceneManager.LoadScene("game3");
        }
    }
    public void BallRotate()
    {
        SceneManager.LoadScene("Snake");
    }
    public void BallShoot()
    {
        // Service.CallUIType runs before Gameplay loads, as PlayGame1 does before StartJump in the
        // main menu.
        service.CallUIType();
        SceneManager.LoadScene("Gameplay");
    }
    public void BallSpring()
    {
        SceneManager.LoadScene("Ball");
    }
    public void Game7()
    {
        SceneManager.LoadScene("StartJump");
    }
    public void Game8()
    {
        SceneManager.LoadScene("Home2");
    }
    public void Game9()
    {
        SceneManager.LoadScene("TGame3");
    }
    public void Game10()
    {
        SceneManager.LoadScene("Game5");
    }
    public void Game11()
    {
        SceneManager.LoadScene("game1MainMenu");
    }
    public void Game12()
    {
        SceneManager.LoadScene("YSMainMenu");
    }
    public void Game13()
    {
        SceneManager.LoadScene("BuddyMainMenu");
    }
    public void Game14()
    {
        SceneManager.LoadScene("PreLoad");
    }
    public void Cdkey()
    {
        service.CallCdkey();
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalValue.CommentAppear == 1)
        {
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                Game5Lock.SetActive(true);
            }
            else
            {
                Game5Lock.SetActive(false);
            }
        }
        else
        {
            Game5Lock.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the page in place without loading a scene; nothing here switches it back, and
    /// OnBackMainMenu reloads Mainmenu instead.
    /// </summary>
    public void OnToMore()
    {
        GameObjectimage.SetActive(false);
        game1.SetActive(false);
        toMore.SetActive(false);
        
        game2.SetActive(true);
        game3.SetActive(true);
        game4.SetActive(true);
        game5.SetActive(true);
        game6.SetActive(true);
        backMainMenu.SetActive(true);
    }

    public void OnBackMainMenu()
    {
        SceneManager.LoadScene("Mainmenu");
    }
}
