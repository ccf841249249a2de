using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// K1-K3: the hook arena game (scenes menu and game), laid out as its scenes and prefabs hold it.
public class HookArenaTests : World
{
    readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    readonly Dictionary<string, Text> labels = new Dictionary<string, Text>();
    GameObject hookPrefab;
    GameObject[] skins;
    GameManager_hook gm;
    Metrica metrica;
    MenuManager_hook menu;
    SceneManager_hook sm;
    GameObject cam, skinPlace, mainMenu, skinMenu, rewardPanel, extraTime, finishPanel;
    GameObject[] inRows, endRows;

    public HookArenaTests()
    {
        Service_hook.reviveCount = 0;
        Service_hook.UnityEditor = false;
        Service_hook.order_num1 = Service_hook.order_num2 = 99;
        SceneManager_hook._instance = null;
        hookPrefab = FrameDriver.Asset(() =>
        {
            OnHook h = Make<OnHook>("Hook");
            h.gameObject.AddComponent<AudioSource>();
            h.maxDist = 12f;
            h.hook = Make("hook", h.transform);
            h.hook.AddComponent<AudioSource>();
            h.hook.AddComponent<SphereCollider>().isTrigger = true;
            h.chain = Make("chain", h.transform);
            h.chain.AddComponent<LineRenderer>();
            return h.gameObject;
        });
        skins = Enumerable.Range(0, 3).Select(i => FrameDriver.Asset(() =>
        {
            GameObject s = Make("Skin" + i);
            s.AddComponent<Rigidbody>().useGravity = false; // the arena floor holds them
            s.AddComponent<SphereCollider>();
            Controll c = s.AddComponent<Controll>();
            c.team = 1; c.speed = 10f; c.hookSpeed = 40f; c.hookAimSpeed = 5f; c.Hook = hookPrefab;
            c.skinModel = Make("model", s.transform);
            c.skinModel.AddComponent<Animator>();
            c.nameText = Make("nameText", s.transform);
            c.nameText.AddComponent<textName>();
            Make<TextMesh>("nam1", c.nameText.transform);
            Make<TextMesh>("nam2", c.nameText.transform);
            return s;
        })).ToArray();
    }

    Text Label(string name, Transform parent, string text = "")
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        return labels[name] = t;
    }

    GameObject Btn(string name, Transform parent, UnityAction action)
    {
        Button b = Make<Button>(name, parent);
        b.onClick.AddListener(action);
        buttons[name] = b;
        return b.gameObject;
    }

    void Click(string name) { buttons[name].onClick.Invoke(); }

    static GameObject Asset(string name) { return FrameDriver.Asset(() => Make(name)); }

    // What both scenes hold: the camera with the bridge, the kept ADS and AppMetrica objects, the GameManager.
    void Common(Transform canvas)
    {
        cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Service_hook>();
        Make<ads_go>("ADS");
        metrica = Make<Metrica>("AppMetrica");
        gm = Make<GameManager_hook>("GameManager");
        gm.gameObject.AddComponent<AudioSource>();
        gm.Skins = skins;
        gm.HookAim = Asset("HookAim");
        gm.Crown = FrameDriver.Asset(() => Make<Rotate_hook>("Crown").gameObject);
        gm.DeathPlayerPoint = FrameDriver.Asset(() => Make<DeathPlayerPoint>("DeathPoint").gameObject);
        gm.playerCircle = Asset("playerCircle");
        gm.Effects = new[] { Asset("dust"), Asset("hit") };
        gm.coinsHooked = Make<AudioSource>("coinsHooked");
        gm.ok = AudioClip.Create("ok", 0.5f);
        gm.leveltxt = Label("t_level", canvas);
        gm.levelObj = Enumerable.Range(1, 10).Select(i => { GameObject l = Make("level" + i); l.SetActive(false); return l; }).ToArray();
        Btn("Reward", canvas, gm.ButtonrReward);
        Btn("Restart", canvas, gm.ButtonRestart);
        Btn("ToMenu", canvas, gm.ButtonMenu);
    }

    void Menu()
    {
        UnityEngine.SceneManagement.SceneManager.Open("menu");
        FrameDriver.Build(() =>
        {
            Transform canvas = Make("Canvas").transform;
            Common(canvas);
            menu = Make<MenuManager_hook>("MenuManager");
            mainMenu = Make("MainMenu", canvas);
            Make<InputField>("InputField", mainMenu.transform);
            Label("t_gold", mainMenu.transform);
            menu.levelShow = Label("levelShow", mainMenu.transform);
            menu.goldBtn = Btn("Gold", mainMenu.transform, gm.ButtonrReward);
            menu.moreBtn = Btn("More", mainMenu.transform, menu.ButtonMore);
            Btn("Random", mainMenu.transform, menu.GetInputName);
            Btn("Skins", mainMenu.transform, menu.ButtonSkins);
            Btn("Play", mainMenu.transform, menu.ButtonPlay);
            rewardPanel = menu.rewardPanle = Make("rewardPanel", canvas);
            Btn("Yes", rewardPanel.transform, menu.ButtonYes);
            rewardPanel.AddComponent<rewardedWindow>().b_nothx = Btn("No", rewardPanel.transform, menu.ButtonNo);
            rewardPanel.SetActive(false);
            skinMenu = Make("SkinMenu", canvas);
            Btn("BUY", skinMenu.transform, menu.TryBuySkin);
            Btn("SELECT", skinMenu.transform, menu.ButtonHome);
            Btn("Next", skinMenu.transform, () => menu.ButtonSlide(1));
            Btn("Prev", skinMenu.transform, () => menu.ButtonSlide(-1));
            Btn("Back", skinMenu.transform, menu.ButtonBack);
            skinPlace = Make("skinPlace");
        });
        FrameDriver.Step();
    }

    GameObject[] Rows(Transform parent) =>
        Enumerable.Range(0, 10).Select(i =>
        {
            GameObject r = Make("row" + i, parent);
            foreach (string n in new[] { "t_num", "t_playerName", "t_playerKills" }) Make<Text>(n, r.transform);
            Make<Image>("Image (1)", r.transform);
            return r;
        }).ToArray();

    static T Board<T>(string name, Transform parent, GameObject[] rows) where T : Component
    {
        T b = Make<T>(name, parent);
        dynamic d = b;
        d.unitsGUI = rows; d.unitsTemp = new GameObject[10]; d.unitsScore = new int[10];
        return b;
    }

    void Game(float seconds = 20f)
    {
        UnityEngine.SceneManagement.SceneManager.Open("game");
        FrameDriver.Build(() =>
        {
            Transform canvas = Make("Canvas").transform;
            Common(canvas);
            cam.AddComponent<CameraMovement>().offset = new Vector3(0, 30, -20);
            for (int i = 0; i < 4; i++)
            {
                Make("p1_" + i).tag = "Pivot1";
                GameObject.Find("p1_" + i).transform.position = new Vector3(-9 + 6 * i, 0, -18);
                Make("p2_" + i).tag = "Pivot2";
                GameObject.Find("p2_" + i).transform.position = new Vector3(-9 + 6 * i, 0, 40);
            }
            for (int i = 1; i < 10; i++) Make<AudioSource>("voice" + i);
            sm = Make<SceneManager_hook>("SceneManager");
            sm.gameObject.AddComponent<AudioSource>();
            sm.totalPlayers = 10;
            sm.gameTimer = seconds;
            sm.bg1 = AudioClip.Create("bg1", 60f);
            sm.bg2 = AudioClip.Create("bg2", 60f);
            Make<Image>("circleResp", canvas);
            foreach (string n in new[] { "t_respawn", "t_timer", "t_place", "t_gold", "t_goldEarn", "t_killsMax" }) Label(n, canvas);
            Label("t_bestScore", canvas, "0");
            Label("t_yourScore", canvas, "0");
            Make("finishLevelUI", canvas);
            Make<textRespawn>("textRespawn", canvas);
            sm.finished2 = Make("inGameUI", canvas);
            inRows = Rows(sm.finished2.transform);
            Board<guiRankSystemIngame>("rankIngame", sm.finished2.transform, inRows);
            finishPanel = sm.finishedPanal = Make("finishPanel", canvas);
            finishPanel.transform.localPosition = new Vector3(0, 3000, 0);
            endRows = Rows(finishPanel.transform);
            Board<guiRankSystem>("rankFinish", finishPanel.transform, endRows);
            extraTime = sm.ExtraTime = Make("extraTime", canvas);
            Btn("MoreTime", extraTime.transform, sm.ClickTime);
            extraTime.AddComponent<rewardedWindow>().b_nothx = Btn("Over", extraTime.transform, sm.ClickOver);
            extraTime.SetActive(false);
            Btn("ReviveNow", canvas, sm.ButtonReviveNow);
        });
        FrameDriver.Step();
    }

    Controll Player(int slot) { return sm.players[slot].GetComponent<Controll>(); }

    // The physics engine reports a hook thrown by `owner` touching `victim`.
    static void HookTouches(GameObject victim, GameObject owner)
    {
        OnHook hook = Object.FindObjectsOfType<OnHook>().First(h => h.Player == owner);
        victim.SendMessage("OnTriggerEnter", hook.hook.GetComponent<Collider>());
    }

    static bool Hooking(GameObject owner) { return Object.FindObjectsOfType<OnHook>().Any(h => h.Player == owner); }

    void RunUntil(System.Func<bool> done, float seconds = 15f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) FrameDriver.Step();
        Assert.True(done(), "timed out");
    }

    static IEnumerable<string> AndroidCalls() { return AndroidShell.Calls.Select(c => c.Method); }

    [Fact]
    public void K1_MenuGivesFirstStartGoldThenBuysSelectsSkinsAndPlaysAfterThePrompt()
    {
        PlayerPrefs.SetInt("uiTpyeAppear", 0); // the loading scene's saved answer: the video button shows
        Menu();
        Assert.Equal("100", labels["t_gold"].text);
        Assert.Equal("魔法小王子", GameObject.Find("InputField").GetComponent<InputField>().text);
        Assert.Equal("第 1 关", labels["levelShow"].text);
        Assert.False(skinMenu.activeSelf);
        Assert.True(menu.goldBtn.activeSelf && !menu.moreBtn.activeSelf);
        Assert.Equal(1.5f, skinPlace.transform.GetChild(0).localScale.x, 3);

        Click("Random");
        Assert.NotEqual("魔法小王子", PlayerPrefs.GetString("Nickname"));
        Assert.Equal(PlayerPrefs.GetString("Nickname"), GameObject.Find("InputField").GetComponent<InputField>().text);

        Click("Gold"); FrameDriver.Step();
        Click("Gold"); FrameDriver.Step();
        Assert.Equal("700", labels["t_gold"].text);

        Click("Skins"); FrameDriver.Step();
        Assert.True(skinMenu.activeSelf && !mainMenu.activeSelf && buttons["SELECT"].gameObject.activeSelf);
        Click("Next"); FrameDriver.Step();
        Assert.StartsWith("Skin1", skinPlace.transform.GetChild(0).name);
        Assert.True(buttons["BUY"].gameObject.activeSelf && !buttons["SELECT"].gameObject.activeSelf);
        Click("BUY");
        Assert.Equal(400, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("400", labels["t_gold"].text);
        Assert.Equal(1, PlayerPrefs.GetInt("Skin1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurSkin"));
        Assert.Equal(new object[] { "hero", "1", "common", "specific_currency" }, metrica.events.Single().parameters);

        Click("Next"); Click("Back"); FrameDriver.Step();
        Assert.True(mainMenu.activeSelf && !skinMenu.activeSelf);
        Assert.StartsWith("Skin1", skinPlace.transform.GetChild(0).name);
        Click("Skins"); Click("Prev"); Click("SELECT"); FrameDriver.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("CurSkin"));

        AndroidShell.ClearCalls();
        Click("Play"); FrameDriver.Step();
        Assert.Contains("get_UI_Type", AndroidCalls());
        Assert.True(rewardPanel.activeSelf);
        Assert.False(buttons["No"].gameObject.activeSelf);
        FrameDriver.Run(1.6f);
        Assert.True(buttons["No"].gameObject.activeSelf);
        Click("No"); FrameDriver.Step();
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("RewardHook"));
    }
}
