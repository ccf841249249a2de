using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// S1-S7: the app shell: loading scenes, hub menus, the Android bridge, the back key, sound.
public class ShellTests : World
{
    // The scene's "Main Camera": the Android bridge's receiver, with the scripts given.
    static Service MainCamera(params System.Type[] scripts)
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        Service service = cam.AddComponent<Service>();
        foreach (System.Type t in scripts) cam.AddComponent(t);
        return service;
    }

    static AudioController SoundHub()
    {
        GameObject audio = Make("AudioController");
        audio.AddComponent<AudioSource>();
        AudioController controller = audio.AddComponent<AudioController>();
        controller.menuMusic = Make("MenuMusic", audio.transform).AddComponent<AudioSource>();
        controller.game5Bgm = Make("Game5Bgm", audio.transform).AddComponent<AudioSource>();
        return controller;
    }

    static Button NewButton(string name, Transform parent, UnityEngine.Events.UnityAction click = null)
    {
        Button b = Make(name, parent).AddComponent<Button>();
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    // "Mainmenu": MainUI's hub, laid out as the scene holds it (and Service's buttons under the canvas).
    static MainUI Hub()
    {
        MainUI hub = MainCamera(typeof(MainUI)).GetComponent<MainUI>();
        Transform canvas = Make("Canvas").transform;
        Transform background = Make("MainMenuBackground", canvas).transform;
        Transform buttons = Make("Buttongather", background).transform;
        hub.GameObjectimage = Make("Image", background);
        hub.CoinShowText = Make("CoinText", background).AddComponent<Text>();
        hub.CoinAddBtn = NewButton("CoinAdd", background);
        hub.Game5Lock = Make("Game5Lock", buttons);
        hub.game1 = NewButton("game1", buttons, hub.BallDownword).gameObject;
        hub.game2 = NewButton("game2", buttons, hub.BallSpring).gameObject;
        hub.game3 = NewButton("game3", buttons, hub.BallPass).gameObject;
        hub.game4 = NewButton("game4", buttons, hub.BallRotate).gameObject;
        hub.game5 = NewButton("game5", buttons, hub.BallSplash).gameObject;
        hub.game6 = NewButton("game6", buttons, hub.Game7).gameObject;
        hub.toMore = NewButton("toMore", buttons, hub.OnToMore).gameObject;
        hub.backMainMenu = NewButton("backMainMenu", buttons, hub.OnBackMainMenu).gameObject;
        foreach (GameObject second in new[] { hub.game2, hub.game3, hub.game4, hub.game5, hub.game6, hub.backMainMenu }) second.SetActive(false);
        return hub;
    }

    static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    static bool Asked(string method) { return AndroidShell.Calls.Any(c => c.Method == method); }

    [Fact]
    public void S1_LoadingAsksTheUITypeAndOpensTheMenuItSelects()
    {
        AndroidShell.UIType = "2";
        SceneManager.Open("firstScene");
        FrameDriver.Build(() => MainCamera(typeof(LoadingUIType)));
        Assert.True(Asked("get_UI_Type"));
        FrameDriver.Run(2.9f);
        Assert.Equal("firstScene", Scene());
        FrameDriver.Run(0.2f);
        Assert.Equal(2, GlobalValue.UITpyeAppear);
        Assert.Equal("Mainmenu1", Scene());
    }

    [Theory]
    [InlineData(typeof(LoadingUIType), "1", "Mainmenu")]
    [InlineData(typeof(Loading), "1", "HappyMain")]
    [InlineData(typeof(Loading), "2", "Main")]
    [InlineData(typeof(Loading), "0", "Loading")]
    [InlineData(typeof(LoadingUIType1), "1", "MainMenu")]
    [InlineData(typeof(LoadingUIType1), "2", "MainMenu1")]
    [InlineData(typeof(LoadingUIType1), "3", "Loading")]
    public void EachLoadingScreenHandlesItsOwnUITypes(System.Type loader, string uiType, string next)
    {
        AndroidShell.UIType = uiType;
        SceneManager.Open("Loading");
        FrameDriver.Build(() => MainCamera(loader));
        FrameDriver.Run(3.2f);
        Assert.Equal(next, Scene());
    }

    [Fact]
    public void S2_HubOpensEachGameAndGatesTheReviewGame()
    {
        PlayerPrefs.SetInt("Coin", 120);
        SceneManager.Open("Mainmenu");
        MainUI hub = null;
        FrameDriver.Build(() => hub = Hub());
        FrameDriver.Steps(2);
        Assert.Equal("120", hub.CoinShowText.text);
        Assert.True(hub.Game5Lock.activeSelf);

        Click(hub.toMore);
        Assert.False(hub.game1.activeSelf);
        Assert.True(hub.game3.activeSelf && hub.backMainMenu.activeSelf);

        Click(hub.game3);
        FrameDriver.Step();
        Assert.Equal("Mainmenu", Scene());
        Assert.Equal(2, AndroidShell.Calls.Last(c => c.Method == "show_Cm_Dialog").Args[0]);
        FrameDriver.Step();
        Assert.False(hub.Game5Lock.activeSelf);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[6]);

        Click(hub.game3);
        FrameDriver.Step();
        Assert.Equal("game3", Scene());
    }

    [Fact]
    public void HubOpensTheGatedGameAtOnceWhenTheReviewButtonIsOff()
    {
        AndroidShell.ShowCommentButton = "0";
        SceneManager.Open("Mainmenu");
        MainUI hub = null;
        FrameDriver.Build(() => hub = Hub());
        FrameDriver.Steps(2);
        Assert.False(hub.Game5Lock.activeSelf);
        hub.BallPass();
        FrameDriver.Step();
        Assert.Equal("game3", Scene());
        Assert.False(Asked("show_Cm_Dialog"));
    }

    [Fact]
    public void S3_MenuShopAsksBillingWhichAnswersUnpaidAndTheMusicButtonToggles()
    {
        SceneManager.Open("Mainmenu1");
        MainMenuController menu = null;
        Service service = null;
        GameObject shopPage = FrameDriver.Asset(() =>
        {
            MainMenuShop page = Make<MainMenuShop>("MainMenuShop");
            page.Buy1Btn = NewButton("Buy1", Make("Commodity1", page.transform).transform);
            page.Buy2Btn = NewButton("Buy2", Make("Commodity2", page.transform).transform);
            page.Buy3Btn = NewButton("Buy3", page.transform);
            page.Buy4Btn = NewButton("Buy4", page.transform);
            page.Buy5Btn = NewButton("Buy5", page.transform);
            page.CdkeyBtn = NewButton("Cdkey", page.transform);
            page.ExitBtn = NewButton("Exit", page.transform);
            return page.gameObject;
        });
        FrameDriver.Build(() =>
        {
            SoundHub();
            service = MainCamera(typeof(MainUI), typeof(MainMenuController));
            menu = service.GetComponent<MainMenuController>();
            Transform background = Make("MainMenuBackground", Make("Canvas").transform).transform;
            menu.MenuPanel = Make("Menu", background);
            menu.ShopPanel = Make("Shop", background);
            menu.MainMenuShop = shopPage;
            menu.Game1Btn = NewButton("Game1", menu.MenuPanel.transform);
            menu.Game2Btn = NewButton("Game2", menu.MenuPanel.transform);
            menu.Game3Btn = NewButton("Game3", menu.MenuPanel.transform);
            menu.Game4Btn = NewButton("Game4", menu.MenuPanel.transform);
            menu.Game5Btn = NewButton("Game5", menu.MenuPanel.transform);
            menu.Game3Lock = Make("Game3Lock", menu.MenuPanel.transform);
            menu.CdkeyBtn = NewButton("Cdkey", menu.MenuPanel.transform);
            menu.MusicBtn = NewButton("Music", menu.MenuPanel.transform);
            menu.MusicBtn0 = NewButton("Music0", menu.MenuPanel.transform);
            menu.CoinAddBtn = NewButton("CoinAdd", background);
            menu.CoinShowText = Make("CoinText", background).AddComponent<Text>();
            MainUI hub = service.GetComponent<MainUI>();
            hub.CoinShowText = menu.CoinShowText;
            hub.Game5Lock = menu.Game3Lock;
        });
        FrameDriver.Steps(2);
        Assert.False(menu.ShopPanel.activeSelf);
        Assert.NotNull(menu.ShopPanel.transform.Find("MainMenuShop(Clone)"));
        Assert.True(menu.MusicBtn.gameObject.activeSelf && !menu.MusicBtn0.gameObject.activeSelf);

        menu.CoinAddBtn.onClick.Invoke();
        FrameDriver.Step();
        Assert.True(menu.ShopPanel.activeSelf && !menu.MenuPanel.activeSelf);
        Transform page = menu.ShopPanel.transform.Find("MainMenuShop(Clone)");
        Click(page.Find("Commodity2/Buy2").gameObject);
        FrameDriver.Steps(2);
        AndroidCall pay = AndroidShell.Calls.Last(c => c.Method == "SDKPay");
        Assert.Equal(new object[] { 1, 2 }, pay.Args);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin", 0));

        Click(page.Find("Commodity1/Buy1").gameObject);
        service.GetPayCallback("true");
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("500", menu.CoinShowText.text);
        Assert.False(page.Find("Commodity1/Buy1").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[0]);
        service.GetPayCallback("true"); // a repeated paid answer rewards once
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));

        Click(page.Find("Exit").gameObject);
        Assert.True(menu.MenuPanel.activeSelf && !menu.ShopPanel.activeSelf);

        menu.MusicBtn.onClick.Invoke();
        Assert.False(GlobalValue.AllSoundPlay);
        Assert.True(!menu.MusicBtn.gameObject.activeSelf && menu.MusicBtn0.gameObject.activeSelf);
        FrameDriver.Step();
        Assert.Equal(0f, service.GetComponent<AudioSource>().volume);

        menu.Game1Btn.onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal("StartJump", Scene());
    }

    // "MainScene": the picture menu; its buttons are found by name under the canvas.
    static MainScene PictureMenu()
    {
        MainScene menu = MainCamera(typeof(MainScene)).GetComponent<MainScene>();
        Transform canvas = Make("Canvas").transform;
        foreach (string b in new[] { "Jump_Img", "Sausage_Img", "Pen_Img", "Roer_Img", "Party_Img", "Snowball_Img" }) NewButton(b, canvas);
        Make("Gold_txt", canvas).AddComponent<Text>();
        menu.Game5Lock = Make("Game5Lock", canvas);
        return menu;
    }

    [Fact]
    public void S4_PictureMenuButtonsLoadTheirScenesAndShowTheGold()
    {
        PlayerPrefs.SetInt("Coin", 75);
        SceneManager.Open("MainScene");
        MainScene menu = null;
        FrameDriver.Build(() => menu = PictureMenu());
        FrameDriver.Steps(2);
        Assert.Equal("75", GameObject.Find("Gold_txt").GetComponent<Text>().text);
        Assert.True(menu.Game5Lock.activeSelf);

        Click(GameObject.Find("Canvas/Party_Img"));
        FrameDriver.Step();
        Assert.Equal("MainScene", Scene());
        Assert.True(Asked("show_Cm_Dialog"));
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[6]);

        Click(GameObject.Find("Canvas/Jump_Img"));
        Assert.True(Asked("get_UI_Type"));
        FrameDriver.Step();
        Assert.Equal("YSMainMenu", Scene());
    }

    [Fact]
    public void PictureMenuOpensTheGatedGameOnceTheReviewIsRecorded()
    {
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0);
        SceneManager.Open("MainScene");
        MainScene menu = null;
        FrameDriver.Build(() => menu = PictureMenu());
        FrameDriver.Steps(2);
        Assert.False(menu.Game5Lock.activeSelf);
        menu.IsLock();
        FrameDriver.Step();
        Assert.Equal("LXZZ", Scene());
    }

    [Fact]
    public void S5_AndroidCallbacksRewardAndSetTheFlags()
    {
        SceneManager.Open("Mainmenu");
        MainUI hub = null;
        Service service = null;
        FrameDriver.Build(() =>
        {
            hub = Hub();
            service = hub.GetComponent<Service>();
            Make("Information", GameObject.Find("Canvas").transform).SetActive(false);
        });
        AndroidShell.ShowVideoButton = "0";
        AndroidShell.ShowAdLevel = "3";
        AndroidShell.NoTestPercent = "0";
        service.CallVideoAppeared();
        service.CallShowAdsLevel();
        service.CallGetNoTest_BL();
        service.CallVideo(1);
        FrameDriver.Steps(2);
        Assert.True(Asked("check_Budan_Now") && Asked("checkSendFlag_Again"));
        Assert.Equal(0, GlobalValue.VideoAppear);
        Assert.Equal(3, GlobalValue.GetShowAdsLevel);
        Assert.Equal(0, GlobalValue.GetNoTest_BL);
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));

        service.CallComment(1);
        FrameDriver.Step();
        Assert.Equal(5500, PlayerPrefs.GetInt("Coin"));

        service.GetBudanCallback("3");
        Assert.Equal(10500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("10500", hub.CoinShowText.text);

        service.GetEx_ID("4");
        Assert.Equal(12500, PlayerPrefs.GetInt("Coin"));

        service.CallShowToast("hello");
        Assert.Equal("hello", AndroidShell.Calls.Last(c => c.Method == "showToast").Args[0]);
        service.OpenInfo();
        Assert.True(GameObject.Find("Canvas/Information") != null);
    }

    [Fact]
    public void VideoRewardsReachTheGameOfTheirOrderNumber()
    {
        SceneManager.Open("Home2");
        Service service = null;
        GamePlayManager play = null;
        UILabel apples = null;
        FrameDriver.Build(() =>
        {
            service = MainCamera();
            Make<OnefallGames.CoinManager>("CoinManager");
            Make<OnefallGames.CoinManagerN>("CoinManagerN");
            Make<ScoreHandler>("ScoreHandler");
            play = Make<GamePlayManager>("GamePlayManager");
            play.gameOverPanel = Make("GameOver");
            play.gamePlayPanel = Make("GamePlay");
            play.gamePlayPanel.SetActive(false);
            GeneralFunction general = Make<GeneralFunction>("GeneralFunction");
            general.appleLbl = apples = Make<UILabel>("AppleLabel");
        });
        int apple = GlobalValue.Apple;
        int coins = EndlessManager.Game_Controller.COINS;
        foreach (int order in new[] { 3, 5, 14, 16, 20, 22, 23 })
        {
            service.CallVideo(order);
            FrameDriver.Step();
        }
        Assert.Equal(30, PlayerPrefs.GetInt("ONEFALL_COINS"));
        Assert.Equal(10, PlayerPrefs.GetInt("ONEFALL_COINS_N"));
        Assert.Equal(coins + 20, EndlessManager.Game_Controller.COINS);
        Assert.Equal(32, ScoreHandler.instance.specialPoints);
        Assert.True(play.gamePlayPanel.activeSelf && !play.gameOverPanel.activeSelf);
        Assert.Equal(apple + 50, GlobalValue.Apple);
        Assert.Equal((apple + 50).ToString(), apples.text);

        service.CallVideo(17);
        FrameDriver.Step();
        FrameDriver.Step();
        Assert.True(HomePanelView.isReliveClicked);
        Assert.Equal("TGame3", Scene());
        HomePanelView.isReliveClicked = false;
    }

    static void Back() { GameObject.Find("Main Camera").SendMessage("GameExit"); }

    [Fact]
    public void S6_BackKeyLeavesTheHubForTheFirstSceneWithoutTheSoundHub()
    {
        SceneManager.Open("Mainmenu");
        FrameDriver.Build(() => { SoundHub(); Hub(); });
        FrameDriver.Step();
        Back();
        FrameDriver.Step();
        Assert.Equal("firstScene", Scene());
        Assert.Null(GameObject.Find("AudioController"));
    }

    [Theory]
    [InlineData("Gameplay", "RestartBtn", "Gameplay")]
    [InlineData("Gameplay", "backBtn", "Mainmenu1")]
    [InlineData("Main", "backbtn", "Mainmenu")]
    [InlineData("Main", "B_Replay", "Main")]
    [InlineData("LevelMenu", null, "game1MainMenu")]
    [InlineData("150", null, "LevelMenu")]
    [InlineData("game1MainMenu", null, "Mainmenu")]
    public void BackKeyFollowsEachScreensRule(string scene, string shownButton, string next)
    {
        GlobalValue.UITpyeAppear = 2;
        GameManager1.isRestart = true;
        SceneManager.Open(scene);
        EndlessManager.Game_Controller controller = null;
        FrameDriver.Build(() =>
        {
            MainCamera();
            Make<bgm>("BGM");
            Transform canvas = Make("Canvas").transform;
            Transform over = Make("GameOverUI", canvas).transform;
            Make("backBtn", over).SetActive(shownButton == "backBtn");
            Make("RestartBtn", over).SetActive(shownButton == "RestartBtn");
            controller = Make<EndlessManager.Game_Controller>("Game Controller _ Canvas");
            controller.MENU = Make("[MENU]", controller.transform);
            controller.GAMEOVER = Make("[GAMEOVER]", controller.transform);
            Make("backbtn", controller.MENU.transform).SetActive(shownButton == "backbtn");
            Make("B_Replay", controller.GAMEOVER.transform).SetActive(shownButton == "B_Replay");
        });
        FrameDriver.Step();
        Back();
        FrameDriver.Step();
        Assert.Equal(next, Scene());
        if (scene == "Gameplay") Assert.Equal(shownButton == "RestartBtn", !GameManager1.isRestart);
        if (shownButton == "B_Replay") Assert.True(controller.MENU.activeSelf && !controller.GAMEOVER.activeSelf);
        if (scene == "game1MainMenu") Assert.Null(GameObject.Find("BGM"));
    }

    [Fact]
    public void S7_SoundHubSurvivesSceneLoadsAndAppliesTheMuteEveryFrame()
    {
        SceneManager.sceneLoaded += (scene, mode) => FrameDriver.Build(() =>
        {
            Make("Main Camera").AddComponent<AudioSource>();
            SoundHub();
            Make<BGMusic>("BGMusic").gameObject.AddComponent<AudioSource>();
            Make<bgm>("bgm");
            Make<GameBGM>("GameBGM").gameObject.AddComponent<AudioSource>();
        });
        SceneManager.Open("TGame3");
        AudioController first = GameObject.Find("AudioController").GetComponent<AudioController>();
        FrameDriver.Step();
        first.menuMusic.Play();
        first.game5Bgm.Play();
        FrameDriver.Step();
        Assert.True(first.menuMusic.isPlaying);
        Assert.False(first.game5Bgm.isPlaying);

        GameObject.FindObjectOfType<GameBGM>().Music();
        Assert.Equal(0f, GameObject.Find("GameBGM").GetComponent<AudioSource>().volume);

        SceneManager.LoadScene("BuddyMainMenu");
        FrameDriver.Steps(2);
        Assert.Same(first, AudioController.instance);
        Assert.Single(GameObject.FindObjectsOfType<AudioController>());
        Assert.Single(GameObject.FindObjectsOfType<BGMusic>());
        Assert.Single(GameObject.FindObjectsOfType<bgm>());
        Assert.Single(GameObject.FindObjectsOfType<GameBGM>());
        Assert.False(first.menuMusic.isPlaying);
        GameObject.FindObjectOfType<GameBGM>().Music();
        Assert.Equal(1f, GameObject.Find("GameBGM").GetComponent<AudioSource>().volume);

        GlobalValue.AllSoundPlay = false;
        FrameDriver.Step();
        Assert.Equal(0f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume);
        Assert.Equal(0f, first.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, first.menuMusic.volume);
        first.menuMusic.volume = 1f;
        FrameDriver.Step();
        Assert.Equal(0f, first.menuMusic.volume);
    }
}
