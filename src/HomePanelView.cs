/*
 * Drives the home menu: play, tutorial, sound toggle, navigation to the hero and shop panels, and
 * the relive and restart actions. Relive and restart set static flags and reload the game scene;
 * the flags survive the reload, so Start in the fresh scene begins play at once, and OnPlay then
 * clears them. The sound choice is kept in the PlayerPrefs key "Sound", 1 for on and 0 for off,
 * and applied to AudioController.
 */
using System.Resources;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomePanelView : MonoBehaviour
{
    public Movement parentObject;
    public GameManager gameManager;

    public UISprite sound;

    /// <summary>
    /// Static so the value outlives SceneManager.LoadScene; OnRestart sets it and OnPlay clears it.
    /// </summary>
    public static bool isRestartClicked;

    public static bool isReliveClicked;

    public UILabel hero;
    public UILabel shop;

    Service service;

    // Start is called before the first frame update
    void Start()
    {
        InitializeSettings();

        if (isReliveClicked)
        {
            // OnPlay activates the in-game panel, whose OnEnable resets the score label to "0", so
            // the restored score must be added and written after it. For example, a score of 0
            // plus a lastSavedScore of 35 shows 35.
            OnPlay();
            DataManager.score += PlayerPrefs.GetInt("lastSavedScore");
            UIManager1.instance.panelInGame.score.text = DataManager.score.ToString();
        }

        if (isRestartClicked)
        {
            OnPlay();
        }

        // Assigned after the relive and restart branches, which do not use it.
        service = GameObject.Find("Main Camera").GetComponent<Service>();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves for the MainMenu scene only while the home panel is visible.
        if (Input.GetKeyDown(KeyCode.Escape) && UIManager1.instance.panelHome.activeSelf)
        {
            OnBack();
        }
    }

    void OnEnable()
    {
        hero.text = DataManager.hero;
        shop.text = DataManager.shop;
    }

    void InitializeSettings()
    {
        if (PlayerPrefs.HasKey("Sound"))
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                sound.spriteName = "Sound";
                AudioController.instance.isSound = true;
                AudioController.instance.PlayMenuMusic();
            }
            else
            {
                AudioController.instance.StopMenuMusic();
                sound.spriteName = "mute";
                AudioController.instance.isSound = false;
            }
        }
        else
        {
            // With no stored key, sound defaults to on and 1 is saved, but AudioController is left
            // as it is.
            sound.spriteName = "Sound";
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    public void OnPlay()
    {
        AudioController.instance.StopMenuMusic();
        parentObject.SetParentToStartPosition();
        UIManager1.instance.panelInGame.gameObject.SetActive(true);
        gameObject.SetActive(false);

        // Clearing both flags here keeps the next scene load from starting play by itself again.
        isReliveClicked = false;
        isRestartClicked = false;
        UIManager1.instance.isTutorial = false;
        DelegateManager.instance.RaiseOnPlayGame();
        AudioController.instance.PlayInGamePlaySound();
    }

    public void OnTutorial()
    {
        parentObject.SetParentToStartPosition();
        parentObject.TutorialStart();
        UIManager1.instance.isTutorial = true;
        UIManager1.instance.panelInGame.gameObject.SetActive(true);
        gameObject.SetActive(false);
        AudioController.instance.StopMenuMusic();
        AudioController.instance.PlayInGamePlaySound();
    }

    /// <summary>
    /// Flips the stored value and reapplies it through InitializeSettings, which updates the icon
    /// and the music together.
    /// </summary>
    public void OnSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            InitializeSettings();
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
            InitializeSettings();
        }
    }

    public void OnSelectHero()
    {
        UIManager1.instance.panelHeroSelection.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnInAppPurchase()
    {
        UIManager1.instance.panelShop.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnRelive()
    {
        // With video enabled, the relive is handed to the service with code 17. Otherwise it costs
        // 200 from the "Coin" pref: 250 coins leave 50 and the scene reloads with the relive flag
        // set, while fewer than 200 only shows a toast.
        if (GlobalValue.VideoAppear == 1)
        {
            service.CallVideo(17);
        }
        else
        {
            var apple = PlayerPrefs.GetInt("Coin", 0);
            if (apple >= 200)
            {
                apple = apple - 200;
                PlayerPrefs.SetInt("Coin", apple);
                isReliveClicked = true;
                SceneManager.LoadScene("TGame3");
            }
            else
            {
                service.CallShowToast("金币不足");
            }
        }
    }

    public void OnRestart()
    {
        isRestartClicked = true;
        SceneManager.LoadScene("TGame3");
    }

    public void OnBack()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Rate()
    {
    }
}
