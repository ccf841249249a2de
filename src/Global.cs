/*
 * Runs the single- and two-player menu screens and starts a level, keeping the chosen scene,
 * chosen characters, owned characters and coins in PlayerPrefs while UI buttons call its public
 * methods. Start resets the run flags and scores, then shows the stored scene and character
 * sprites and a padlock on any character not owned. The Next and Previous methods step a 1-based
 * PlayerPrefs index with wrap-around and then re-sync the sprite, the padlock and, on the
 * single-player menu, the buy button, whose price SetPrices derives from the player-one index.
 * StartGameButton refuses to start while a padlock is shown; otherwise it loads a random level
 * variant for the chosen scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Global : MonoBehaviour
{
    /// <summary>
    /// Static so the player controllers can read it as Global.GameStart without a reference; their
    /// Push does nothing while it is false, and Start sets it true.
    /// </summary>
    public static bool GameStart = false;
    public GameObject GmCourse;
    public static float Score;
    /// <summary>
    /// Reset to false on every Start.
    /// </summary>
    public static bool GameOver;
    /// <summary>
    /// Count of selectable scenes; NextScene and PreviousScene keep CurrentScene within
    /// 1..OurSceneNumber, so OurScene needs at least this many sprites.
    /// </summary>
    public int OurSceneNumber;
    /// <summary>
    /// Count of selectable characters; each character index wraps within 1..OurPlayerNumber and
    /// picks OurChar at the index minus one.
    /// </summary>
    public int OurPlayerNumber;
    public List<Sprite> OurScene;
    public GameObject SceneImage;
    public GameObject PlayerOneImage;
    public GameObject PlayerTwoImage;
    public List<Sprite> OurChar;
    /// <summary>
    /// Its first child carries the PriceHandler and the Text that hold and show the current price.
    /// </summary>
    public GameObject BuyAndPriceButton;
    public GameObject CantBuy;
    /// <summary>
    /// Shown while the player-one character is not owned; StartGameButton reads its active state to
    /// block starting.
    /// </summary>
    public GameObject PadLock;
    public GameObject PadLockP2;
    public GameObject CoinNumber;
    public GameObject CantPlay;
    public static int PlaySessionCounterBeforeShowingAds;
    void Start()
    {


        // Menus use standard gravity; BackHappyMain sets a stronger -30 before leaving.
        Physics.gravity = new Vector3(0, -9.81f, 0);

        GameStart = true;
        GameOver = false;
        // Marks the first character as owned on every start, so index 1 is never locked.
        PlayerPrefs.SetInt("Char1", 1);
        // A Char key holds 1 once that character is owned, and a missing key reads as 0, meaning
        // locked; an owned player-one character hides the buy button on the single-player menu.
        if(PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) != 0)
        {
            if(SceneManager.GetActiveScene().name == "1PlayerModeMenu")
            {
                BuyAndPriceButton.SetActive(false);
            }
        }


        GameStart = true;
        // GmCourse is shown while GameCourse is below 3; StartGameButton adds one to GameCourse on
        // each unlocked start from a mode menu, so it stays visible until three such starts.
        if (PlayerPrefs.GetInt("GameCourse", 0) < 3)
        {
            if (GmCourse != null)
            {
                GmCourse.SetActive(true);
            }
        }
       
        GameBGM.instance.Music();

       if(SceneManager.GetActiveScene().name == "1PlayerModeMenu")
        {
            // PlayerTwoController reads mode: 2 makes the second figure use CurrentPlayerTwo, 1
            // gives it a random character.
            PlayerPrefs.SetInt("mode", 1);
            // Both scores are reset each time a mode menu opens.
            PlayerPrefs.SetInt("PlayerOneScore", 0);
            PlayerPrefs.SetInt("PlayerTwoScore", 0);

            // Stored indices are 1-based, hence the -1; with no saved value both default to 1, the
            // first sprite.
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            // SetPrices runs even when the buy button is hidden, so its label is already correct
            // when a Next or Previous call shows it.
            SetPrices();
            if(PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global>().PadLock.SetActive(true);
            }
            
        }
        else if(SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            PlayerPrefs.SetInt("mode", 2);
            PlayerPrefs.SetInt("PlayerOneScore", 0);
            PlayerPrefs.SetInt("PlayerTwoScore", 0);

            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global>().PadLock.SetActive(true);
            }
            // In two-player mode each side has its own padlock, and a locked character on either
            // side blocks StartGameButton.
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global>().PadLockP2.SetActive(true);
            }
        }


    }

    public void NextScene()
    {

        // Wraps forward: with OurSceneNumber 3, scene 3 goes back to 1; otherwise the index grows
        // by one and the preview sprite is refreshed.
        if (PlayerPrefs.GetInt("CurrentScene", 1) < OurSceneNumber)
        {
            PlayerPrefs.SetInt("CurrentScene", PlayerPrefs.GetInt("CurrentScene", 1) + 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
        else
        {
            PlayerPrefs.SetInt("CurrentScene", 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }


    }
    public void PreviousScene()
    {

        // Wraps backward: from scene 1 it jumps to OurSceneNumber.
        if (PlayerPrefs.GetInt("CurrentScene", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentScene", PlayerPrefs.GetInt("CurrentScene", 1) - 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
        else
        {
            PlayerPrefs.SetInt("CurrentScene", OurSceneNumber);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
    }

    /// <summary>
    /// Buys the current player-one character when Coin covers the price held by the PriceHandler:
    /// its Char key becomes 1, padlock and buy button are hidden, the price is deducted and the
    /// coin display refreshed. Example: 250 coins with character 3 (price 200) leaves 50.
    /// </summary>
    public void Buy()
    {
        if (BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice <= PlayerPrefs.GetInt("Coin", 0))
        {
            PlayerPrefs.SetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 1);
            PadLock.SetActive(false);
            BuyAndPriceButton.SetActive(false);
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) - BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice);
            CoinNumber.GetComponent<CoinNumber>().RefreshMoney();
        }
        else
        {
            // On the shortfall path no PlayerPrefs value changes; a toast through the Service on
            // the main camera and the CantBuy animation report it.
            Camera.main.GetComponent<Service>().CallShowToast("金币不足");
            CantBuy.GetComponent<CantBuyBehaviour>().CantBuy();
        }
    }



    public void SetPrices()
    {
       

        // Price grows by 100 per index step: character 1 costs 0, character 4 costs (4-1)*100 =
        // 300. This overwrites the PriceHandler default.
        BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice =(PlayerPrefs.GetInt("CurrentPlayerOne", 1)-1)*100;
        // The label shows the same number that Buy compares against Coin.
        BuyAndPriceButton.transform.GetChild(0).GetComponent<Text>().text = BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice.ToString();
    }
    /// <summary>
    /// Steps player one forward, wrapping to 1 after OurPlayerNumber, then shows the padlock if the
    /// new character is locked; the buy button is touched only on the single-player menu, where it
    /// is shown and repriced for a locked character and hidden for an owned one.
    /// </summary>
    public void NextPlayerOneChar()
    {

        if (PlayerPrefs.GetInt("CurrentPlayerOne", 1) < OurPlayerNumber)
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", PlayerPrefs.GetInt("CurrentPlayerOne", 1) + 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }


    }
    /// <summary>
    /// Mirror of NextPlayerOneChar: from index 1 it wraps to OurPlayerNumber.
    /// </summary>
    public void PreviousPlayerOneChar()
    {

        if (PlayerPrefs.GetInt("CurrentPlayerOne", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);

                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", OurPlayerNumber);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Same stepping for player two, toggling PadLockP2; the buy-button branch still runs only on
    /// the single-player menu.
    /// </summary>
    public void NextPlayerTwoChar()
    {

        if (PlayerPrefs.GetInt("CurrentPlayerTwo", 1) < OurPlayerNumber)
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", PlayerPrefs.GetInt("CurrentPlayerTwo", 1) + 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }


    }
    /// <summary>
    /// Backward stepping for player two, wrapping from 1 to OurPlayerNumber.
    /// </summary>
    public void PreviousPlayerTwoChar()
    {

        if (PlayerPrefs.GetInt("CurrentPlayerTwo", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", OurPlayerNumber);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }


    public void MainMenuButton()
    {
        SceneManager.LoadScene("BuddyMainMenu");
    }
    public void TwoPlayerMode()
    {
        SceneManager.LoadScene("2PlayerModeMenu");
    }
    public void OnePlayerMode()
    {
        SceneManager.LoadScene("1PlayerModeMenu");
    }
    public void BackHappyMain()
    {
        // Sets gravity to -30 and removes the GameBGM object before loading the main menu; a mode
        // menu's Start sets gravity back to -9.81.
        Physics.gravity = new Vector3(0, -30, 0);
        Destroy(GameBGM.instance.gameObject);
        SceneManager.LoadScene("Mainmenu");
    }
    /// <summary>
    /// From a mode menu, starting is refused while either padlock is active; otherwise GameCourse
    /// is incremented and a level variant is picked. From any other scene the same pick runs
    /// without the lock check or the GameCourse increment.
    /// </summary>
    public void StartGameButton()
    {

        if(SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            // activeInHierarchy is false when a padlock or any parent is inactive, so an owned
            // character never blocks.
            if (PadLock.activeInHierarchy || PadLockP2.activeInHierarchy)
            {
                CantPlay.GetComponent<CantPlayBehav>().cantplay();
            }
            else
            {
                PlayerPrefs.SetInt("GameCourse", PlayerPrefs.GetInt("GameCourse", 0) + 1);
               
                if (PlayerPrefs.GetInt("CurrentScene", 1) == 1)
                {

                    // Integer Random.Range excludes its upper bound: (1,4) yields 1, 2 or 3, one
                    // value per S3 variant.
                    int YourRandomNumber = Random.Range(1,4);
                  
                        if(YourRandomNumber == 1)
                        {
                            SceneManager.LoadScene("S3-1");
                        }
                        else if (YourRandomNumber == 2)
                        {
                            SceneManager.LoadScene("S3-2");
                        }
                        else if(YourRandomNumber == 3)
                        {
                            SceneManager.LoadScene("S3-3");
                        }

                   
                }
                else if (PlayerPrefs.GetInt("CurrentScene", 1) == 2)
                {
                    // (1,3) yields 1 or 2 for the two S2 variants.
                    int YourRandomNumber = Random.Range(1, 3);

                    if (YourRandomNumber == 1)
                    {
                        SceneManager.LoadScene("S2-1");
                    }
                    else if (YourRandomNumber == 2)
                    {
                        SceneManager.LoadScene("S2-2");
                    }
                }
                else if (PlayerPrefs.GetInt("CurrentScene", 1) == 3)
                {
                    // Scene 3 picks S1-1 or S1-2 the same way; a CurrentScene outside 1..3 loads
                    // nothing.
                    int YourRandomNumber = Random.Range(1, 3);

                    if (YourRandomNumber == 1)
                    {
                        SceneManager.LoadScene("S1-1");
                    }
                    else if (YourRandomNumber == 2)
                    {
                        SceneManager.LoadScene("S1-2");
                    }
                }
            }
        }
        else
        {
            // Same scene-to-level mapping as the menu path above.
            if (PlayerPrefs.GetInt("CurrentScene", 1) == 1)
            {
                int YourRandomNumber = Random.Range(1, 4);

                if (YourRandomNumber == 1)
                {
                    SceneManager.LoadScene("S3-1");
                }
                else if (YourRandomNumber == 2)
                {
                    SceneManager.LoadScene("S3-2");
                }
                else if (YourRandomNumber == 3)
                {
                    SceneManager.LoadScene("S3-3");
                }


            }
            else if (PlayerPrefs.GetInt("CurrentScene", 1) == 2)
            {
                int YourRandomNumber = Random.Range(1, 3);

                if (YourRandomNumber == 1)
                {
                    SceneManager.LoadScene("S2-1");
                }
                else if (YourRandomNumber == 2)
                {
                    SceneManager.LoadScene("S2-2");
                }
            }
            else if (PlayerPrefs.GetInt("CurrentScene", 1) == 3)
            {
                int YourRandomNumber = Random.Range(1, 3);

                if (YourRandomNumber == 1)
                {
                    SceneManager.LoadScene("S1-1");
                }
                else if (YourRandomNumber == 2)
                {
                    SceneManager.LoadScene("S1-2");
                }
            }
        }
        

    }
}
