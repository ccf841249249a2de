/*
 * Drives the hook arena game through its menu and game scenes frame by frame, and checks what the
 * player sees and what gets saved. The constructor clears the static state the game keeps between
 * scenes and builds the hook and skin prefabs once. Menu and Game each lay out a scene on top of
 * the shared Common parts, recording every button and label by name so that Click and the
 * assertions can reach them. Each test sets PlayerPrefs first, opens a scene, then advances it
 * with FrameDriver steps, RunUntil waits and simulated hook contacts.
 */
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
    /// <summary>
    /// Filled by Btn and read by Click. A second control with the same name replaces the first
    /// entry, so names must be unique within a scene.
    /// </summary>
    readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Filled by Label and refilled on each Menu or Game call, so after a scene change the entries
    /// point at the latest scene's labels.
    /// </summary>
    readonly Dictionary<string, Text> labels = new Dictionary<string, Text>();
    GameObject hookPrefab;
    GameObject[] skins;
    GameManager_hook gm;
    Metrica metrica;
    MenuManager_hook menu;
    SceneManager_hook sm;
    GameObject cam, skinPlace, mainMenu, skinMenu, rewardPanel, extraTime, finishPanel;
    /// <summary>
    /// The ten rows of the in-game board and of the finish board, kept so tests can read their
    /// positions and cells.
    /// </summary>
    GameObject[] inRows, endRows;

    public HookArenaTests()
    {
        // Service_hook keeps these as statics, so each test resets them to a zero revive count and
        // non-editor mode, whatever an earlier test left.
        Service_hook.reviveCount = 0;
        Service_hook.UnityEditor = false;
        Service_hook.order_num1 = Service_hook.order_num2 = 99;
        // Cleared so that no SceneManager_hook from an earlier test remains as the instance.
        SceneManager_hook._instance = null;
        // The hook prefab has two children: "hook" carries the trigger collider that HookTouches
        // hands to a victim, and "chain" carries the line renderer.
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
        // Three skin prefabs, Skin0 to Skin2, indexed by the CurSkin preference. Each one is a
        // full player that throws hookPrefab.
        skins = Enumerable.Range(0, 3).Select(i => FrameDriver.Asset(() =>
        {
            GameObject s = Make("Skin" + i);
            s.AddComponent<Rigidbody>().useGravity = false; // the arena floor holds them
            s.AddComponent<SphereCollider>();
            Controll c = s.AddComponent<Controll>();
            c.team = 1; // the player's team: spawning sets only the bots'
            c.speed = 10f; c.hookSpeed = 40f; c.hookAimSpeed = 5f; c.Hook = hookPrefab;
            c.skinModel = Make("model", s.transform);
            c.skinModel.AddComponent<Animator>();
            c.nameText = Make("nameText", s.transform);
            c.nameText.AddComponent<textName>();
            // nameText needs two TextMesh children. K2 reads the nickname from nam2.
            Make<TextMesh>("nam1", c.nameText.transform);
            Make<TextMesh>("nam2", c.nameText.transform);
            return s;
        })).ToArray();
    }

    /// <summary>
    /// Registers the label under its name, replacing any earlier entry with that name, and returns
    /// the Text so it can be wired into a manager.
    /// </summary>
    Text Label(string name, Transform parent, string text = "")
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        return labels[name] = t;
    }

    /// <summary>
    /// Wires the click action the way the scene's editor setup would. It returns the GameObject
    /// because the managers keep buttons as objects they show and hide.
    /// </summary>
    GameObject Btn(string name, Transform parent, UnityAction action)
    {
        Button b = Make<Button>(name, parent);
        b.onClick.AddListener(action);
        buttons[name] = b;
        return b.gameObject;
    }

    /// <summary>
    /// Invokes the listeners directly, so a click fires even when the button's object is hidden.
    /// Tests therefore assert visibility separately.
    /// </summary>
    void Click(string name) { buttons[name].onClick.Invoke(); }

    /// <summary>
    /// A prefab holding nothing but its name, used for references whose parts don't matter to the
    /// tests.
    /// </summary>
    static GameObject Asset(string name) { return FrameDriver.Asset(() => Make(name)); }

    // What both scenes hold: the camera with the bridge, the kept ADS and AppMetrica objects, the GameManager.
    void Common(Transform canvas)
    {
        // Tagged MainCamera so that Camera.main returns it. It also carries the Service_hook
        // bridge that tests call directly.
        cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Service_hook>();
        // Built on every scene load. AdsObjectIsKeptOnce shows that only the first ADS object
        // survives a second load.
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
        // Ten arenas, level1 to level10, all hidden at first. The game shows the one for
        // LevelIndex at index LevelIndex − 1, so level 3 shows levelObj[2].
        gm.levelObj = Enumerable.Range(1, 10).Select(i => { GameObject l = Make("level" + i); l.SetActive(false); return l; }).ToArray();
        Btn("Reward", canvas, gm.ButtonrReward);
        Btn("Restart", canvas, gm.ButtonRestart);
        Btn("ToMenu", canvas, gm.ButtonMenu);
    }

    void Menu()
    {
        // The scene is opened first so the objects Build creates belong to it. The single Step
        // then runs the first frame, so assertions made right after Menu see the menu as that
        // frame leaves it.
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
            // Gold calls the same reward method as the end-of-round Reward button. Each click adds
            // 300 gold, so in K1 two clicks give 100 + 2 × 300 = 700.
            menu.goldBtn = Btn("Gold", mainMenu.transform, gm.ButtonrReward);
            menu.moreBtn = Btn("More", mainMenu.transform, menu.ButtonMore);
            Btn("Random", mainMenu.transform, menu.GetInputName);
            Btn("Skins", mainMenu.transform, menu.ButtonSkins);
            Btn("Play", mainMenu.transform, menu.ButtonPlay);
            rewardPanel = menu.rewardPanle = Make("rewardPanel", canvas);
            Btn("Yes", rewardPanel.transform, menu.ButtonYes);
            // rewardedWindow keeps the No button hidden at first. K1 shows it appearing within 1.6
            // seconds.
            rewardPanel.AddComponent<rewardedWindow>().b_nothx = Btn("No", rewardPanel.transform, menu.ButtonNo);
            rewardPanel.SetActive(false);
            skinMenu = Make("SkinMenu", canvas);
            Btn("BUY", skinMenu.transform, menu.TryBuySkin);
            Btn("SELECT", skinMenu.transform, menu.ButtonHome);
            Btn("Next", skinMenu.transform, () => menu.ButtonSlide(1));
            Btn("Prev", skinMenu.transform, () => menu.ButtonSlide(-1));
            Btn("Back", skinMenu.transform, menu.ButtonBack);
            // Not under the canvas. The menu puts the current skin model here as its first child,
            // scaled 1.5.
            skinPlace = Make("skinPlace");
        });
        FrameDriver.Step();
    }

    /// <summary>
    /// Ten rows, one per player slot. Each has the number, name, kills and marker parts, and the
    /// boards find them by these child names.
    /// </summary>
    GameObject[] Rows(Transform parent) =>
        Enumerable.Range(0, 10).Select(i =>
        {
            GameObject r = Make("row" + i, parent);
            foreach (string n in new[] { "t_num", "t_playerName", "t_playerKills" }) Make<Text>(n, r.transform);
            Make<Image>("Image (1)", r.transform);
            return r;
        }).ToArray();

    /// <summary>
    /// dynamic lets one helper fill two board types that it only knows as Component. If a type
    /// lacks one of the three members, the call fails at run time. unitsTemp and unitsScore get one
    /// entry per row.
    /// </summary>
    static T Board<T>(string name, Transform parent, GameObject[] rows) where T : Component
    {
        T b = Make<T>(name, parent);
        dynamic d = b;
        d.unitsGUI = rows; d.unitsTemp = new GameObject[10]; d.unitsScore = new int[10];
        return b;
    }

    /// <summary>
    /// seconds becomes the round length. K3 passes 1 so the extra-time offer comes almost at once.
    /// </summary>
    void Game(float seconds = 20f)
    {
        UnityEngine.SceneManagement.SceneManager.Open("game");
        FrameDriver.Build(() =>
        {
            Transform canvas = Make("Canvas").transform;
            Common(canvas);
            cam.AddComponent<CameraMovement>().offset = new Vector3(0, 30, -20);
            // Eight spawn points. Points 0–3 are tagged Pivot1 at z −18 and points 4–7 Pivot2 at z
            // 40, with x = −9 + 6 × (i % 4), giving −9, −3, 3 and 9. K2 checks that the player
            // spawns at z −18 and slots 5–9 at z 40.
            for (int i = 0; i < 8; i++)
            {
                GameObject p = Make("pivot" + i);
                p.tag = i < 4 ? "Pivot1" : "Pivot2";
                p.transform.position = new Vector3(-9 + 6 * (i % 4), 0, i < 4 ? -18 : 40);
            }
            for (int i = 1; i < 10; i++) Make<AudioSource>("voice" + i);
            sm = Make<SceneManager_hook>("SceneManager");
            sm.gameObject.AddComponent<AudioSource>();
            // Ten slots: slot 0 is the player, slots 1–4 are bots on its team 1, and slots 5–9 are
            // bots on team 2, as K2 asserts.
            sm.totalPlayers = 10;
            sm.gameTimer = seconds;
            sm.bg1 = AudioClip.Create("bg1", 60f);
            sm.bg2 = AudioClip.Create("bg2", 60f);
            Make<Image>("circleResp", canvas);
            // Only t_bestScore and t_yourScore start as "0". The other labels start empty and the
            // scene fills them.
            foreach (string n in new[] { "t_respawn", "t_timer", "t_place", "t_gold", "t_goldEarn", "t_killsMax", "t_bestScore", "t_yourScore" })
                Label(n, canvas, n.EndsWith("Score") ? "0" : "");
            Make("finishLevelUI", canvas);
            Make<textRespawn>("textRespawn", canvas);
            sm.finished2 = Make("inGameUI", canvas);
            inRows = Rows(sm.finished2.transform);
            Board<guiRankSystemIngame>("rankIngame", sm.finished2.transform, inRows);
            finishPanel = sm.finishedPanal = Make("finishPanel", canvas);
            // Parked at y 3000 during play. Finishing the round moves it to the origin, which K2
            // checks.
            finishPanel.transform.localPosition = new Vector3(0, 3000, 0);
            endRows = Rows(finishPanel.transform);
            Board<guiRankSystem>("rankFinish", finishPanel.transform, endRows);
            extraTime = sm.ExtraTime = Make("extraTime", canvas);
            Btn("MoreTime", extraTime.transform, sm.ClickTime);
            extraTime.AddComponent<rewardedWindow>().b_nothx = Btn("Over", extraTime.transform, sm.ClickOver);
            // Hidden until the timer runs out. MoreTime buys extra time, and Over is its no-thanks
            // button, which rewardedWindow shows late.
            extraTime.SetActive(false);
            Btn("ReviveNow", canvas, sm.ButtonReviveNow);
        });
        FrameDriver.Step();
    }

    /// <summary>
    /// Looks the controller up on every call because a respawn puts a new object into the slot.
    /// </summary>
    Controll Player(int slot) { return sm.players[slot].GetComponent<Controll>(); }

    // The physics engine reports a hook thrown by `owner` touching `victim`.
    static void HookTouches(GameObject victim, GameObject owner)
    {
        // First throws if the owner has no hook out, so callers make sure the owner has thrown
        // first, through Throw or a Hooking wait. SendMessage stands in for the physics trigger on
        // the victim.
        OnHook hook = Object.FindObjectsOfType<OnHook>().First(h => h.Player == owner);
        victim.SendMessage("OnTriggerEnter", hook.hook.GetComponent<Collider>());
    }

    /// <summary>
    /// True while any hook names owner as its player. Tests use it to wait for a throw and for a
    /// hook to come back.
    /// </summary>
    static bool Hooking(GameObject owner) { return Object.FindObjectsOfType<OnHook>().Any(h => h.Player == owner); }

    void RunUntil(System.Func<bool> done, float seconds = 15f)
    {
        // Counts frames at 60 per second, so seconds = 2 allows at most 120 steps. A coarser
        // FrameDriver.FrameTime makes the same count cover more game time: in K3, 11 × 60 frames
        // of 0.1 s are 66 s. The final assert fails the test if done never holds.
        for (int i = 0; i < seconds * 60 && !done(); i++) FrameDriver.Step();
        Assert.True(done(), "timed out");
    }

    /// <summary>
    /// Reads the Text of the row's child named n. The columns are t_num, t_playerName and
    /// t_playerKills.
    /// </summary>
    static string Cell(GameObject row, string n) { return row.transform.Find(n).GetComponent<Text>().text; }

    /// <summary>
    /// The method names of the recorded AndroidShell calls, in order. Tests clear the record before
    /// the action whose calls they check.
    /// </summary>
    static IEnumerable<string> AndroidCalls() { return AndroidShell.Calls.Select(c => c.Method); }

    [Fact]
    public void K1_MenuGivesFirstStartGoldThenBuysSelectsSkinsAndPlaysAfterThePrompt()
    {
        PlayerPrefs.SetInt("uiTpyeAppear", 0); // the loading scene's saved answer: the video button shows
        Menu();
        // A first start gives 100 gold, a fixed name in the input field and level 1 on the level
        // label.
        Assert.Equal("100", labels["t_gold"].text);
        Assert.Equal("魔法小王子", GameObject.Find("InputField").GetComponent<InputField>().text);
        Assert.Equal("第 1 关", labels["levelShow"].text);
        Assert.False(skinMenu.activeSelf);
        Assert.True(menu.goldBtn.activeSelf && !menu.moreBtn.activeSelf);
        // The current skin is the place's first child, scaled 1.5.
        Assert.Equal(1.5f, skinPlace.transform.GetChild(0).localScale.x, 3);

        // Random replaces the name, saves it as Nickname and puts it in the input field.
        Click("Random");
        Assert.NotEqual("魔法小王子", PlayerPrefs.GetString("Nickname"));
        Assert.Equal(PlayerPrefs.GetString("Nickname"), GameObject.Find("InputField").GetComponent<InputField>().text);

        // Each reward click adds 300 gold, with a step after each, giving 100 + 600 = 700.
        Click("Gold"); FrameDriver.Step();
        Click("Gold"); FrameDriver.Step();
        Assert.Equal("700", labels["t_gold"].text);

        Click("Skins"); FrameDriver.Step();
        Assert.True(skinMenu.activeSelf && !mainMenu.activeSelf && buttons["SELECT"].gameObject.activeSelf);
        // Next moves to skin 1, which is not owned yet, so BUY shows instead of SELECT.
        Click("Next"); FrameDriver.Step();
        Assert.StartsWith("Skin1", skinPlace.transform.GetChild(0).name);
        Assert.True(buttons["BUY"].gameObject.activeSelf && !buttons["SELECT"].gameObject.activeSelf);
        // Buying costs 300 (700 → 400). It marks the skin owned, makes it the current skin and
        // reports exactly one AppMetrica event.
        Click("BUY");
        Assert.Equal(400, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("400", labels["t_gold"].text);
        Assert.True(PlayerPrefs.GetInt("Skin1") == 1 && PlayerPrefs.GetInt("CurSkin") == 1);
        Assert.Equal(new object[] { "hero", "1", "common", "specific_currency" }, metrica.events.Single().parameters);

        // Back returns to the main menu showing the selected skin, not the one browsed to with
        // Next.
        Click("Next"); Click("Back"); FrameDriver.Step();
        Assert.True(mainMenu.activeSelf && !skinMenu.activeSelf);
        Assert.StartsWith("Skin1", skinPlace.transform.GetChild(0).name);
        // Prev from skin 1 goes to skin 0, which is owned from the first start, so SELECT picks
        // it.
        Click("Skins"); Click("Prev"); Click("SELECT"); FrameDriver.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("CurSkin"));

        // Cleared so the calls that Play makes can be checked on their own.
        AndroidShell.ClearCalls();
        // With the saved answer 0, Play asks the platform for the UI type and opens the reward
        // panel instead of starting the game.
        Click("Play"); FrameDriver.Step();
        Assert.Contains("get_UI_Type", AndroidCalls());
        Assert.True(rewardPanel.activeSelf);
        Assert.False(buttons["No"].gameObject.activeSelf);
        // The panel's No button appears only after a delay, and 1.6 seconds is past it.
        FrameDriver.Run(1.6f);
        Assert.True(buttons["No"].gameObject.activeSelf);
        // Declining the video loads the game scene and leaves RewardHook at 0.
        Click("No"); FrameDriver.Step();
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("RewardHook"));
    }

    [Fact]
    public void K2_RoundSpawnsTeamsHooksScoresRespawnsAndFinishesWithPlaceGoldAndNextLevel()
    {
        // Skin 2, nickname Me, level 3 and 100 gold are set before the game scene loads.
        PlayerPrefs.SetInt("CurSkin", 2);
        PlayerPrefs.SetString("Nickname", "Me");
        PlayerPrefs.SetInt("LevelIndex", 3);
        PlayerPrefs.SetInt("Gold", 100);
        Game(20f);
        GameObject me = sm.players[0];
        Assert.StartsWith("Skin2", me.name);
        Assert.Equal("Me", Player(0).names);
        // The player spawns at a Pivot1 point at z −18 and becomes the camera's hero.
        Assert.Equal(-18f, me.transform.position.z);
        Assert.Same(me, cam.GetComponent<CameraMovement>().hero);
        Assert.All(Enumerable.Range(1, 9), i => Assert.True(Player(i).Bot && Player(i).team == (i < 5 ? 1 : 2)));
        Assert.All(Enumerable.Range(5, 5), i => Assert.Equal(40f, sm.players[i].transform.position.z));
        // LevelIndex 3 shows levelObj[2] and logs a single level_start event.
        Assert.True(gm.levelObj[2].activeSelf);
        Assert.Equal("第 3 关", labels["t_level"].text);
        Assert.Equal("level_start", metrica.events.Single().name);

        float x0 = me.transform.position.x;
        Vector3 bot0 = sm.players[5].transform.position;
        // Holding the mouse while the joystick axis is 1 walks the hero right. Releasing the mouse
        // afterwards throws the hook.
        FrameDriver.SetMouse(0, true);
        CnInputManager.SetAxis("Horizontal", 1f);
        FrameDriver.Run(1.6f);
        Assert.True(me.transform.position.x > x0 + 5f, "the joystick walks the hero right");
        // The camera sits at the hero's position plus the offset (0, 30, −20). Meanwhile the bots
        // have moved on their own.
        Assert.Equal(me.transform.position + new Vector3(0, 30, -20), cam.transform.position);
        Assert.NotEqual(bot0, sm.players[5].transform.position);
        FrameDriver.SetMouse(0, false);
        CnInputManager.SetAxis("Horizontal", 0f);
        FrameDriver.Step();
        Assert.True(Hooking(me), "release throws the hook");
        Assert.Equal(me.transform.position, Player(0).nameText.transform.position);
        Assert.Equal("Me", Player(0).nameText.transform.Find("nam2").GetComponent<TextMesh>().text);

        GameObject victim = sm.players[6];
        // Slot 6 is on the other team. The hook tags it Untagged at once, the kill counts within 2
        // seconds, and the body is gone one frame later.
        HookTouches(victim, me);
        Assert.Equal("Untagged", victim.tag);
        RunUntil(() => sm.scores[0] == 1, 2f);
        FrameDriver.Step();
        Assert.True(victim == null);
        // A kill gives the player a score and first place but no gold, so Gold stays at 100. The
        // crown goes to the leader.
        Assert.Equal("1", labels["t_yourScore"].text);
        Assert.Equal("1", labels["t_place"].text);
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(me.transform.position, GameObject.Find("Crown(Clone)").transform.position);
        // The killed slot refills within 3.5 seconds at its team's spawn z of 40.
        RunUntil(() => sm.players[6], 3.5f);
        Assert.Equal(40f, sm.players[6].transform.position.z);
        // After another 1.1 s the in-game board has refreshed. Row 0 is at (225, −3550, 0) and
        // reads name Me with 1 kill.
        FrameDriver.Run(1.1f);
        Assert.Equal(new Vector3(225, -3550, 0), inRows[0].transform.localPosition);
        Assert.Equal("Me1", Cell(inRows[0], "t_playerName") + Cell(inRows[0], "t_playerKills"));

        GameObject enemy = null;
        // Waits for a team-2 bot to throw, then lets its hook reach the player. Without a live
        // hook, HookTouches would throw.
        RunUntil(() => (enemy = sm.players.Skip(5).FirstOrDefault(p => p && Hooking(p))) != null, 10f);
        HookTouches(me, enemy);
        FrameDriver.Step();
        textRespawn respawnText = GameObject.Find("textRespawn").GetComponent<textRespawn>();
        Assert.True(respawnText.show);
        // While RewardHook is unset, the player's death shows a countdown starting at 3.
        Assert.Equal("3", labels["t_respawn"].text);
        // The respawn puts a new object in slot 0, back at z −18. The camera follows it and the
        // countdown hides.
        RunUntil(() => sm.players[0] && sm.players[0] != me, 3.5f);
        Assert.Same(sm.players[0], cam.GetComponent<CameraMovement>().hero);
        Assert.Equal(-18f, sm.players[0].transform.position.z);
        Assert.False(respawnText.show);

        // The 20-second round ends in the extra-time offer. 1.6 s later its Over button is showing
        // and gets clicked.
        RunUntil(() => extraTime.activeSelf, 20f);
        FrameDriver.Run(1.6f);
        Click("Over");
        // Declining finishes the round at once. The finish panel moves to the origin and the
        // in-game UI hides. Place 1 earns 120 gold (100 → 220), the level advances to 4, the
        // result is saved as win, and an interstitial ad is requested.
        Assert.Equal(Vector3.zero, finishPanel.transform.localPosition);
        Assert.False(sm.finished2.activeSelf);
        Assert.Equal("1", labels["t_place"].text);
        Assert.Equal("120", labels["t_goldEarn"].text);
        Assert.Equal(220, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelIndex"));
        Assert.Equal("win", PlayerPrefs.GetString("winlose"));
        Assert.Contains("show_Inter_Ad", AndroidCalls());
        // 1.1 s later the offer object is destroyed and every player has lost its controller. The
        // finish board shows row 0 at (0, 240, 0), marked red.
        FrameDriver.Run(1.1f);
        Assert.True(extraTime == null);
        Assert.All(sm.players, p => Assert.Null(p.GetComponent<Controll>()));
        Assert.Equal(new Vector3(0, 240, 0), endRows[0].transform.localPosition);
        Assert.Equal(Color.red, endRows[0].transform.Find("Image (1)").GetComponent<Image>().color);
    }

    [Fact]
    public void K3_BridgeExtendsTheRoundPaysVideoRewardsAndKeepsBillingUnpaid()
    {
        // A 1-second round, so extra time is offered within 1.5 seconds.
        PlayerPrefs.SetInt("Gold", 50);
        PlayerPrefs.SetInt("LevelIndex", 1);
        Game(1f);
        RunUntil(() => extraTime.activeSelf, 1.5f);
        // MoreTime hides the offer, sets the timer to about 60 s and sets the static revive count
        // to 50.
        Click("MoreTime");
        FrameDriver.Step();
        Assert.False(extraTime.activeSelf);
        Assert.InRange(sm.gameTimer, 59f, 61f);
        Assert.Equal(50, Service_hook.reviveCount);
        FrameDriver.FrameTime = 0.1f; // the minute of extra time in coarser frames
        // 11 × 60 frames of 0.1 s are 66 s of game time, enough for the extra minute. The finally
        // block restores 1/60 even if the wait fails.
        try { RunUntil(() => sm.finished, 11f); }
        finally { FrameDriver.FrameTime = 1f / 60f; }
        // No second offer comes and the round finishes. The player, left idle, ends in place 2 to
        // 5 and earns 120 − 10 × place; place 3, for example, earns 90. A loss keeps LevelIndex at
        // 1.
        Assert.False(extraTime.activeSelf, "the extra time is offered once");
        int place = int.Parse(labels["t_place"].text), earned = int.Parse(labels["t_goldEarn"].text);
        Assert.InRange(place, 2, 5);
        Assert.Equal(120 - 10 * place, earned);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelIndex"));
        Assert.Equal(50 + earned, PlayerPrefs.GetInt("Gold"));

        // Restart adds three more times the earnings (place 3: 50 + 4 × 90 = 410) and clears the
        // revive count. Reward then adds 300 more.
        Click("Restart");
        FrameDriver.Step();
        Assert.Equal(50 + 4 * earned, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(0, Service_hook.reviveCount);
        Click("Reward");
        FrameDriver.Step();
        Assert.Equal(350 + 4 * earned, PlayerPrefs.GetInt("Gold"));
        // ToMenu clears a nonzero revive count before the scene changes and logs level_finish. Its
        // fifth parameter is 110 − 10 × place, so place 3 gives 80.
        Service_hook.reviveCount = 7;
        Click("ToMenu");
        Assert.Equal(0, Service_hook.reviveCount);
        Assert.Equal("level_finish", metrica.events.Last().name);
        Assert.Equal(new object[] { 1, "01_summer", 1, "lose", 110 - 10 * place, 0 }, metrica.events.Last().parameters);
        // The change to the menu scene takes effect on the next step.
        FrameDriver.Step();
        Assert.Equal("menu", Application.loadedLevelName);

        Menu();
        Service_hook bridge = cam.GetComponent<Service_hook>();
        AndroidShell.ClearCalls();
        // The pay call reaches the platform's SDKPay and nothing else. Coins change only when the
        // callback reports true, here 0 → 5000.
        bridge.CallPay3(3);
        FrameDriver.Step();
        Assert.Equal("SDKPay", AndroidCalls().Single());
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        bridge.GetPayCallback("true");
        Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
        // The comment call sets entry 6 of TheRecordNumber to 1 and ends by asking the platform
        // for the comment button. GetEx_ID("4") then adds 2000 coins (5000 → 7000).
        bridge.CallComment(2);
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[6]);
        Assert.Equal("get_Show_Cm_Button", AndroidCalls().Last());
        bridge.GetEx_ID("4");
        Assert.Equal(7000, PlayerPrefs.GetInt("Coin"));

        // Accepting the video in the reward panel saves a RewardHook of 120 and loads the game.
        Click("Play");
        FrameDriver.Step();
        Click("Yes");
        FrameDriver.Step();
        Assert.Equal(120, PlayerPrefs.GetInt("RewardHook"));
        Assert.Equal("game", Application.loadedLevelName);
    }

    [Fact]
    public void BothLeaderboardsGiveEachEmptySlotItsOwnRowAndAPlaceRowRanksOnACopyOfTheScores()
    {
        Game();
        // Slots 3 and 8 are emptied, and slots 1 and 6 get scores of 2 and 1. After 1.1 s both
        // boards have refreshed.
        Object.DestroyImmediate(sm.players[3]);
        Object.DestroyImmediate(sm.players[8]);
        sm.scores[1] = 2;
        sm.scores[6] = 1;
        FrameDriver.Run(1.1f);
        // Each of the ten rows gets its own position even when slots are empty. An empty slot
        // shows 0 kills and no name, while a live slot's name is filled.
        foreach (GameObject[] rows in new[] { inRows, endRows })
        {
            Assert.Equal(10, rows.Select(r => r.transform.localPosition).Distinct().Count());
            Assert.Equal(new[] { "2", "1" }, new[] { Cell(rows[1], "t_playerKills"), Cell(rows[6], "t_playerKills") });
            Assert.Equal(("0", "0", ""), (Cell(rows[3], "t_playerKills"), Cell(rows[8], "t_playerKills"), Cell(rows[3], "t_playerName")));
            Assert.NotEqual("", Cell(rows[4], "t_playerName"));
        }

        // A placePlaneMenu on row 0 ranks the player. ReFresh must leave sm.scores as they were,
        // which the clone comparison checks, and it moves the row to (0, 200, 0).
        placePlaneMenu place = inRows[0].AddComponent<placePlaneMenu>();
        place.SetPlayerText(1, "Me", 2, false);
        int[] scores = (int[])sm.scores.Clone();
        place.ReFresh();
        Assert.Equal(scores, sm.scores);
        Assert.Equal(new Vector3(0, 200, 0), inRows[0].transform.localPosition);
    }

    [Fact]
    public void MenuButtonsFollowTheFlagsAndPlayWithoutVideoStartsAtOnce()
    {
        PlayerPrefs.SetInt("uiTpyeAppear", 0);
        PlayerPrefs.SetInt("RewardHook", 120);
        // With the platform reporting no video button, neither Gold nor More shows. A video
        // callback of 1 brings Gold back, and a UI type of 1 swaps Gold for More.
        AndroidShell.ShowVideoButton = "0";
        Menu();
        Assert.False(menu.goldBtn.activeSelf || menu.moreBtn.activeSelf);
        Service_hook bridge = cam.GetComponent<Service_hook>();
        bridge.GetValueOfVideoCallback("1");
        FrameDriver.Step();
        Assert.True(menu.goldBtn.activeSelf && !menu.moreBtn.activeSelf);
        bridge.GetUIType("1");
        FrameDriver.Step();
        Assert.True(!menu.goldBtn.activeSelf && menu.moreBtn.activeSelf);

        // With video off again, Play starts at once: no panel opens, RewardHook is reset to 0, and
        // the GameManager audio is playing before the scene changes on the next step.
        bridge.GetValueOfVideoCallback("0");
        Click("Play");
        Assert.False(rewardPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("RewardHook"));
        Assert.True(gm.GetComponent<AudioSource>().isPlaying);
        FrameDriver.Step();
        Assert.Equal("game", Application.loadedLevelName);
    }

    [Fact]
    public void SkinBrowsingWrapsBothWaysAndBuyingNeeds300Gold()
    {
        Menu();
        Click("Skins");
        // Prev from skin 0 wraps to skin 2. The replaced model is still a child until the frame
        // ends, so the new model is read as the last child.
        Click("Prev");
        Assert.StartsWith("Skin2", skinPlace.transform.GetChild(skinPlace.transform.childCount - 1).name);
        // With 100 gold the 300-gold purchase does nothing: no gold is spent, no ownership key is
        // saved and no event is sent.
        Click("BUY");
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
        Assert.False(PlayerPrefs.HasKey("Skin2"));
        Assert.Empty(metrica.events);
        // Next from skin 2 wraps back to skin 0, which is owned. After the Step only one model
        // remains.
        Click("Next");
        Assert.True(buttons["SELECT"].gameObject.activeSelf, "skin 0 is owned from the first start");
        FrameDriver.Step();
        Assert.Equal(1, skinPlace.transform.childCount);
    }

    [Fact]
    public void AdsObjectIsKeptOnceAcrossScenesAndMoreGamesDropsItForTheHub()
    {
        Menu();
        // A second menu load keeps the first ADS object and leaves a single ads_go.
        GameObject ads = GameObject.Find("ADS");
        Menu();
        Assert.Same(ads, GameObject.Find("ADS"));
        Assert.Single(Object.FindObjectsOfType<ads_go>());
        // The open callback with true adds 500 gold to the first-start 100.
        cam.GetComponent<Service_hook>().GetOpenCallback("true");
        Assert.Equal("600", labels["t_gold"].text);

        // More loads the Mainmenu scene and destroys both kept objects, which then compare equal
        // to null.
        Click("More");
        FrameDriver.Step();
        Assert.True(ads == null && metrica == null);
        Assert.Equal("Mainmenu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelsAboveTenOpenOneRandomArenaFromTheThirdToTheTenth()
    {
        // Past level ten, one arena from levelObj[2] to levelObj[9] is chosen at random, so the
        // test checks only the range.
        PlayerPrefs.SetInt("LevelIndex", 11);
        Game();
        int[] open = Enumerable.Range(0, 10).Where(i => gm.levelObj[i].activeSelf).ToArray();
        Assert.Single(open);
        Assert.InRange(open[0], 2, 9);
    }

    /// <summary>
    /// One frame pressed, then one released. The release throws the hook.
    /// </summary>
    void Throw()
    {
        FrameDriver.SetMouse(0, true);
        FrameDriver.Step();
        FrameDriver.SetMouse(0, false);
        FrameDriver.Step();
    }

    [Fact]
    public void HooksSpareNewcomersAndTeammatesAndStopAtObstacles()
    {
        Game();
        // Slot 1 is a teammate and slot 7 an enemy.
        GameObject me = sm.players[0], mate = sm.players[1], foe = sm.players[7];
        // An enemy hooked right after the round starts keeps its controller.
        Throw();
        HookTouches(foe, me);
        Assert.NotNull(foe.GetComponent<Controll>());
        // Waits for the hook to return, then 1.5 s more before the next throw.
        RunUntil(() => !Hooking(me), 2f);
        FrameDriver.Run(1.5f);
        Throw();
        // A hooked teammate keeps its Player tag. A Hooked obstacle ends the throw within a second
        // and spawns the dust effect. Nothing scores, and all three objects remain.
        HookTouches(mate, me);
        Assert.Equal("Player", mate.tag);
        GameObject rock = null;
        FrameDriver.Build(() => rock = Make<Hooked>("rock").gameObject);
        HookTouches(rock, me);
        RunUntil(() => !Hooking(me), 1f);
        Assert.Equal(0, sm.scores.Sum());
        Assert.True(rock && mate && foe);
        Assert.NotNull(GameObject.Find("dust(Clone)"));
    }

    [Fact]
    public void RespawnTakesHalfASecondAfterTheVideoAndReviveNowSkipsTheCountdown()
    {
        // With RewardHook at 120, the countdown reads 1 and a new player appears within 0.5 s.
        PlayerPrefs.SetInt("RewardHook", 120);
        Game();
        GameObject enemy = null, me = sm.players[0];
        RunUntil(() => (enemy = sm.players.Skip(5).FirstOrDefault(p => Hooking(p))) != null, 10f);
        HookTouches(me, enemy);
        FrameDriver.Step();
        Assert.Equal("1", labels["t_respawn"].text);
        FrameDriver.Run(0.5f);
        Assert.True(sm.players[0] && sm.players[0] != me);

        // With RewardHook cleared, the countdown reads 3, and ReviveNow brings in a new player on
        // the next frame.
        PlayerPrefs.SetInt("RewardHook", 0);
        me = sm.players[0];
        FrameDriver.Run(1.6f);
        RunUntil(() => (enemy = sm.players.Skip(5).FirstOrDefault(p => Hooking(p))) != null, 10f);
        HookTouches(me, enemy);
        FrameDriver.Step();
        Assert.Equal("3", labels["t_respawn"].text);
        Click("ReviveNow");
        FrameDriver.Step();
        Assert.True(sm.players[0] && sm.players[0] != me);
    }

    [Fact]
    public void ABotsCatchMovesTheCrownWithoutGoldAndATieGoesToThePlayer()
    {
        PlayerPrefs.SetInt("Gold", 10);
        Game();
        GameObject hunter = null, me = sm.players[0];
        // Waits, after the first 1.5 s of play, for a team-2 bot that is hooking. The bot's slot
        // index is used to read its score.
        RunUntil(() => (hunter = sm.players.Skip(5).FirstOrDefault(p => Hooking(p))) != null && Time.time > 1.5f, 10f);
        int slot = System.Array.IndexOf(sm.players, hunter);
        // The bot catches slot 2, the player's teammate. The crown moves onto the bot, the best
        // score becomes 1 while the player's stays 0, and the bot's kill pays no gold.
        HookTouches(sm.players[2], hunter);
        RunUntil(() => sm.scores[slot] == 1, 2f);
        FrameDriver.Step();
        Assert.InRange(Vector3.Distance(hunter.transform.position, GameObject.Find("Crown(Clone)").transform.position), 0f, 0.5f);
        Assert.Equal("1", labels["t_bestScore"].text);
        Assert.Equal("0", labels["t_yourScore"].text);
        Assert.Equal(10, PlayerPrefs.GetInt("Gold"));

        Throw();
        // The player catches a team-2 bot other than the hunter: slot 8, or 7 if the hunter is 8.
        // At 1 to 1, the crown and first place go to the player, and gold stays at 10.
        HookTouches(sm.players[8 - (slot == 8 ? 1 : 0)], me);
        RunUntil(() => sm.scores[0] == 1, 2f);
        FrameDriver.Step();
        Assert.Equal(me.transform.position, GameObject.Find("Crown(Clone)").transform.position);
        Assert.Equal(("1", 10), (labels["t_place"].text, PlayerPrefs.GetInt("Gold")));
    }

    [Fact]
    public void BridgeReplaysAnUnfinishedOrderPaysTheReviewAndLeavesOnlyFromTheMenu()
    {
        Game();
        Service_hook bridge = cam.GetComponent<Service_hook>();
        // CallBudan changes no coins by itself. The callback with 4 adds 10000, and the comment
        // call with 1 adds 5000 more.
        bridge.CallBudan();
        FrameDriver.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        bridge.GetBudanCallback("4");
        Assert.Equal(10000, PlayerPrefs.GetInt("Coin"));
        bridge.CallComment(1);
        FrameDriver.Step();
        Assert.Equal(15000, PlayerPrefs.GetInt("Coin"));
        // Exit from the game scene makes no gameExit call, while exit from the menu does.
        bridge.GameExit();
        Assert.DoesNotContain("gameExit", AndroidCalls());
        Menu();
        cam.GetComponent<Service_hook>().GameExit();
        Assert.Contains("gameExit", AndroidCalls());
    }
}
