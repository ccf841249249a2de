/*
 * These tests drive the party kick game through scene loads. The constructor hooks
 * SceneManager.sceneLoaded so each menu or level scene is built by Menu or Level inside
 * FrameDriver.Build. The fields then point at that scene's camera, Global, scoring system and
 * players. A test opens a scene and steps frames so the scene's Starts run. It then clicks buttons
 * by name through the buttons map and checks PlayerPrefs, active flags, sprite names and the calls
 * AndroidShell recorded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// P1-P2: the party kick game. The host lays out the three menus (BuddyMainMenu, 1PlayerModeMenu,
// 2PlayerModeMenu) and the levels (S1-1..S3-3) whenever one is loaded.
public class PartyKickTests : World
{
    /// <summary>
    /// Buttons of the current scene, by name. Btn overwrites an entry with the same name. Menu and
    /// Level clear the map before building, so a Click can only reach a button of the scene now
    /// loaded.
    /// </summary>
    readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    Camera cam;
    Global global;
    CharacaterSelection looks;
    ScoringSystem scoring;
    SlowTimeHandler slow;
    GameObject ground, panel;
    /// <summary>
    /// Index 0 is PlayerOne and index 1 is PlayerTwo. Player gives each one the children Body (0),
    /// UpperLeg (1) and LowerLeg (2), and Joint, Part and Foot rely on that child order.
    /// </summary>
    readonly GameObject[] players = new GameObject[2];

    public PartyKickTests()
    {
        // Static fields keep their values across test instances in the same process, so they are
        // reset here before any scene loads.
        GameBGM.instance = null;
        Global.GameStart = false;
        Service.order_num1 = 99;
        // The match is case-sensitive. "BuddyMainMenu" and "1PlayerModeMenu" end with "Menu" and
        // get a menu, and "S2-1" starts with "S" and has a dash, so it gets a level. "Mainmenu"
        // ends in lowercase "menu", so it matches neither branch and nothing is built for it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name.EndsWith("Menu")) Menu();
            else if (scene.name.StartsWith("S") && scene.name.Contains("-")) Level();
        };
    }

    static List<Sprite> Sprites(string name, int count)
    {
        // Names are 1-based, so Sprites("Char", 9) gives Char1..Char9 and list index k holds name
        // k+1. The tests compare these names, for example "Char2" after one NextOne from character
        // 1.
        return Enumerable.Range(1, count).Select(i => Sprite.Create(name + i, 1, 1)).ToList();
    }

    Button Btn(string name, Transform parent, UnityAction action)
    {
        Button button = Make<Button>(name, parent);
        // A null action leaves the button without a listener, and it is still registered so it can
        // be found and checked.
        if (action != null) button.onClick.AddListener(action);
        return buttons[name] = button;
    }

    /// <summary>
    /// The Dictionary indexer throws KeyNotFoundException for a name the current scene did not
    /// build, so a click on a button from an earlier scene fails loudly.
    /// </summary>
    void Click(string name) { buttons[name].onClick.Invoke(); }

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        // Objects start inactive, so an assertion that finds one active proves the game code
        // switched it on.
        go.SetActive(false);
        return go;
    }

    void MainCamera()
    {
        GameObject go = Make("Main Camera");
        go.tag = "MainCamera";
        cam = go.AddComponent<Camera>();
        // Menus and levels both call this, so global and cam are replaced on every scene load.
        // Anything held from the previous scene belongs to objects of that scene.
        go.AddComponent<Service>();
        global = go.AddComponent<Global>();
    }

    // A mode menu (the hub of the game uses the same camera and music object).
    void Menu()
    {
        buttons.Clear();
        FrameDriver.Build(() =>
        {
            // A music object is built on every menu load. The GameBGM test expects a single
            // GameBGM after going from one menu to another, so the copy made here by a second menu
            // load is expected not to survive.
            GameObject music = Make("GameBGM");
            AudioSource source = music.AddComponent<AudioSource>();
            source.clip = AudioClip.Create("PartyTheme", 90f);
            source.loop = true;
            music.AddComponent<GameBGM>();
            MainCamera();
            Transform canvas = Make("Canvas").transform;
            canvas.gameObject.AddComponent<JYVideoBtn>();
            Make<Button>("VideoBtn", canvas);
            // Each count matches its sprite list: 3 stages and 9 characters. The menu tests wrap
            // around these bounds, for example PreviousScene from stage 1 goes to 3 and
            // PreviousOne from character 1 goes to 9.
            global.OurSceneNumber = 3;
            global.OurScene = Sprites("Stage", 3);
            global.OurPlayerNumber = 9;
            global.OurChar = Sprites("Char", 9);
            global.SceneImage = Make<Image>("SceneImage", canvas).gameObject;
            global.PlayerOneImage = Make<Image>("PlayerOneImage", canvas).gameObject;
            global.PlayerTwoImage = Make<Image>("PlayerTwoImage", canvas).gameObject;
            global.BuyAndPriceButton = Btn("Buy", canvas, global.Buy).gameObject;
            // The price label is the Buy button's first child. P1 reads it through GetChild(0) and
            // the single-player test through GetComponentInChildren.
            Make<Text>("Price", global.BuyAndPriceButton.transform).gameObject.AddComponent<PriceHandler>();
            global.PadLock = Hidden("PadLock", canvas);
            global.PadLockP2 = Hidden("PadLockP2", canvas);
            global.CoinNumber = Make<Text>("CoinNumber", canvas).gameObject;
            global.CoinNumber.AddComponent<CoinNumber>();
            global.CantBuy = Make<Image>("CantBuy", canvas).gameObject;
            // In P1, after a failed purchase, the image is red at 0.5 s and white again by 2.6 s.
            global.CantBuy.AddComponent<CantBuyBehaviour>().cb = Color.red;
            Image cantPlay = Make<Image>("CantPlay", canvas);
            // Starts fully transparent. In P1, pressing Start with a locked character leaves alpha
            // at 0.4 after 0.5 s.
            cantPlay.color = new Color(1, 1, 1, 0);
            global.CantPlay = cantPlay.gameObject;
            global.CantPlay.AddComponent<CantPlayBehav>();
            global.GmCourse = Hidden("GmCourse", canvas);
            // Each menu button calls the Global method of the same role, so a Click exercises
            // Global directly.
            Btn("NextScene", canvas, global.NextScene);
            Btn("PreviousScene", canvas, global.PreviousScene);
            Btn("NextOne", canvas, global.NextPlayerOneChar);
            Btn("PreviousOne", canvas, global.PreviousPlayerOneChar);
            Btn("NextTwo", canvas, global.NextPlayerTwoChar);
            Btn("PreviousTwo", canvas, global.PreviousPlayerTwoChar);
            Btn("Start", canvas, global.StartGameButton);
            Btn("Back", canvas, global.BackHappyMain);
            Btn("OnePlayer", canvas, global.OnePlayerMode);
            Btn("TwoPlayers", canvas, global.TwoPlayerMode);
        });
    }

    void Level()
    {
        buttons.Clear();
        FrameDriver.Build(() =>
        {
            MainCamera();
            // Nine of each body part. P2 checks that player two's three parts share one index, so
            // a character is never mixed from different sets.
            looks = cam.gameObject.AddComponent<CharacaterSelection>();
            looks.UpBody = Sprites("Body", 9);
            looks.UpLeg = Sprites("UpLeg", 9);
            looks.DownLeg = Sprites("DownLeg", 9);
            panel = Hidden("PartyOverPanel", cam.transform);
            slow = cam.gameObject.AddComponent<SlowTimeHandler>();
            slow.MinTimeScaleToReach = 0.2f;
            slow.NormalTime = 1f;
            slow.SlowmotionTime = 0.5f;
            CameraFollow3 follow = cam.gameObject.AddComponent<CameraFollow3>();
            follow.FollowSmoothness = 0.1f;
            follow.CameraSize = 5f;
            ground = Make("Ground");
            ground.tag = "ForeGround";
            // FrameDriver.Asset makes this object a template. A head hit spawns
            // "HitParticles(Clone)" at the contact point, which P2 finds at (1, 2, 0).
            GameObject sparks = FrameDriver.Asset(() => Make("HitParticles"));
            players[0] = Player("PlayerOne", sparks);
            players[1] = Player("PlayerTwo", sparks);
            // The camera follows player one only.
            follow.FollowedObject = players[0].transform;
            Transform canvas = Make("Canvas").transform;
            scoring = cam.gameObject.AddComponent<ScoringSystem>();
            Btn("KickOne", canvas, players[0].AddComponent<JYPlayerController>().Push);
            // KickTwo is also given to scoring. In mode 1 it is inactive and player two's lower
            // leg has an AiController, and in mode 2 it is active and has none.
            scoring.ButtonPlayerTwo = Btn("KickTwo", canvas, players[1].AddComponent<PlayerTwoController>().Push).gameObject;
            scoring.ScoreStarsPlayerOne = Stars("BlueStar", canvas);
            scoring.ScoreStarsPlayerTwo = Stars("RedStar", canvas);
            scoring.BlueStars = Sprite.Create("Blue", 1, 1);
            scoring.RedStars = Sprite.Create("Red", 1, 1);
            scoring.P1Won = Hidden("P1Won", canvas);
            scoring.P2Won = Hidden("P2Won", canvas);
            // Continue returns through global.MainMenuButton. It starts hidden and appears only
            // when a match ends.
            scoring.ContinueButton = Btn("Continue", canvas, global.MainMenuButton).gameObject;
            scoring.ContinueButton.SetActive(false);
            scoring.VideoBtn = Hidden("VideoBtn", canvas);
            // The video button is made with Hidden and not Btn, so its Button is registered under
            // "Video" by hand so that Click("Video") works.
            buttons["Video"] = scoring.VideoBtn.AddComponent<Button>();
            scoring.CoinSystemOnParty = Hidden("CoinSystemOnParty", canvas);
            // The coin label counts up after a win; in P2 it reads "100" three seconds later.
            Make<Text>("Coins", scoring.CoinSystemOnParty.transform).gameObject.AddComponent<IncreaseToCoinNumber>();
        });
    }

    // Body (with the head below it), upper leg and lower leg, each leg on a hinge with its own motor torque.
    static GameObject Player(string name, GameObject sparks)
    {
        GameObject player = Make(name);
        Transform body = Make<SpriteRenderer>("Body", player.transform).transform;
        Make<GameOverDetect>("Head", body).Ps = sparks;
        // i = 1 builds UpperLeg with max torque 1000, and i = 2 builds LowerLeg with 1000 / 2 =
        // 500. Head is a child of Body, so it does not shift the leg indices and is found through
        // the path "Body/Head".
        for (int i = 1; i <= 2; i++)
        {
            GameObject leg = Make<SpriteRenderer>(i == 1 ? "UpperLeg" : "LowerLeg", player.transform).gameObject;
            leg.AddComponent<HingeJoint2D>().motor = new JointMotor2D { maxMotorTorque = 1000f / i };
        }
        // Child 2, the lower leg, is the foot. It is the only part given a Rigidbody2D and the
        // polygon collider builder. In P2, after load, player one's foot has a PolygonCollider2D
        // and player two's no longer has CreatePollygonCollider.
        player.transform.GetChild(2).gameObject.AddComponent<Rigidbody2D>();
        player.transform.GetChild(2).gameObject.AddComponent<CreatePollygonCollider>();
        return player;
    }

    static List<GameObject> Stars(string name, Transform parent)
    {
        // Five stars per player, named for example BlueStar1..BlueStar5, all without a sprite. The
        // tests count the scored points as the stars whose sprite is no longer null.
        return Enumerable.Range(1, 5).Select(i => { Image star = Make<Image>(name + i, parent); star.gameObject.AddComponent<StarsBehaviour>(); return star.gameObject; }).ToList();
    }

    /// <summary>
    /// leg 1 is the upper joint and leg 2 the lower one. Index 0 is Body, which has no
    /// HingeJoint2D.
    /// </summary>
    HingeJoint2D Joint(int player, int leg) { return players[player].transform.GetChild(leg).GetComponent<HingeJoint2D>(); }

    Sprite Part(int player, int child) { return players[player].transform.GetChild(child).GetComponent<SpriteRenderer>().sprite; }

    /// <summary>
    /// Sends the lower leg a collision with the ground, tagged "ForeGround". Stay and Enter stand
    /// for a foot on the ground, and Exit for a foot that has left it.
    /// </summary>
    void Foot(int player, string message) { players[player].transform.GetChild(2).SendMessage(message, new Collision2D(ground)); }

    void HeadHits(int player, GameObject other)
    {
        // The contact is at (1, 2) with normal up. Passing the ground as other ends the round.
        // Passing the other player does not, as the guards test checks.
        players[player].transform.Find("Body/Head").SendMessage("OnCollisionEnter2D", new Collision2D(other, new ContactPoint2D(new Vector2(1, 2), Vector2.up)));
    }

    // The new round waits 2 real seconds, then loads a level; one more frame runs its Starts.
    void NextRound() { FrameDriver.Run(2.05f); FrameDriver.Step(); }

    static List<string> Calls(string method)
    {
        // Arguments are joined by commas, so a single argument 21 comes back as "21".
        return AndroidShell.Calls.Where(c => c.Method == method).Select(c => string.Join(",", c.Args)).ToList();
    }

    // A level is reached from a menu, which leaves the music object behind.
    static void OpenLevel(string name)
    {
        // Going through a menu first leaves a music object alive, and each Step lets the new
        // scene's Starts run.
        SceneManager.Open("BuddyMainMenu");
        FrameDriver.Step();
        SceneManager.Open(name);
        FrameDriver.Step();
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Uses activeSelf, so it checks the button's own flag and not whether its parents are active.
    /// </summary>
    bool Active(string name) { return buttons[name].gameObject.activeSelf; }

    [Fact]
    public void P1_BrowseBuyUnlockByVideoAndStartARandomLevelOfTheStage()
    {
        // Starts with 150 coins. Character 2 costs 100, which leaves 50, and that is too little
        // for character 3.
        PlayerPrefs.SetInt("Coin", 150);
        SceneManager.Open("1PlayerModeMenu");
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        Assert.False(Active("Buy"));
        Assert.Equal("150", global.CoinNumber.GetComponent<Text>().text);
        Assert.True(global.GmCourse.activeSelf);
        Assert.Equal(1f, GameBGM.instance.GetComponent<AudioSource>().volume);
        Assert.True(GameObject.Find("Canvas/VideoBtn") != null);

        // From stage 1, PreviousScene wraps to 3 and NextScene wraps back to 1.
        Click("PreviousScene");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentScene"));
        Assert.Equal("Stage3", global.SceneImage.GetComponent<Image>().sprite.name);
        Click("NextScene");
        Assert.Equal("Stage1", global.SceneImage.GetComponent<Image>().sprite.name);

        Click("NextOne");
        Assert.Equal("Char2", global.PlayerOneImage.GetComponent<Image>().sprite.name);
        Assert.True(global.PadLock.activeSelf && Active("Buy"));
        Assert.Equal("100", buttons["Buy"].transform.GetChild(0).GetComponent<Text>().text);
        Click("Buy");
        Assert.Equal(1, PlayerPrefs.GetInt("Char2"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("50", global.CoinNumber.GetComponent<Text>().text);
        Assert.False(global.PadLock.activeSelf || Active("Buy"));

        Click("NextOne");
        Click("Buy");
        // A failed purchase raises one toast and leaves Char3 locked.
        Assert.Equal(new[] { "金币不足" }, Calls("showToast"));
        Assert.Equal(0, PlayerPrefs.GetInt("Char3"));
        FrameDriver.Run(0.5f);
        Assert.Equal(Color.red, global.CantBuy.GetComponent<Image>().color);
        FrameDriver.Run(2.1f);
        Assert.Equal(Color.white, global.CantBuy.GetComponent<Image>().color);

        // A locked character blocks Start. The scene stays and no course is counted.
        Click("Start");
        FrameDriver.Run(0.5f);
        Assert.Equal(0.4f, global.CantPlay.GetComponent<Image>().color.a, 3);
        Assert.Equal("1PlayerModeMenu", Scene());
        Assert.Equal(0, PlayerPrefs.GetInt("GameCourse"));

        // The menu video button calls the ad with argument 21. One frame later the current locked
        // character, Char3, is unlocked.
        GameObject.Find("Canvas/VideoBtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "21" }, Calls("show_Inter_Video_Ad"));
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Char3"));
        Assert.False(global.PadLock.activeSelf || Active("Buy"));

        Click("Start");
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("GameCourse"));
        // Stage 1 is chosen, yet the level loaded is S3-x; the restart test shows the same
        // reversed mapping.
        Assert.StartsWith("S3-", Scene());
    }

    [Fact]
    public void P2_KicksAndHeadHitsPlayFiveRoundsToTheCoinReward()
    {
        SceneManager.Open("1PlayerModeMenu");
        FrameDriver.Step();
        Click("Start");
        // One step loads the level and the second runs its Starts. The level mutes the music
        // without stopping it.
        FrameDriver.Steps(2);
        Assert.StartsWith("S3-", Scene());
        Assert.Equal(0f, GameBGM.instance.GetComponent<AudioSource>().volume);
        Assert.Equal(new[] { "Body1", "UpLeg1", "DownLeg1" }, new[] { Part(0, 0).name, Part(0, 1).name, Part(0, 2).name });
        int two = looks.UpBody.IndexOf(Part(1, 0));
        Assert.Equal(new[] { looks.UpLeg[two], looks.DownLeg[two] }, new[] { Part(1, 1), Part(1, 2) });
        Assert.False(Active("KickTwo"));
        Assert.True(players[1].transform.GetChild(2).GetComponent<AiController>() != null);
        Assert.True(players[1].transform.GetChild(2).GetComponent<CreatePollygonCollider>() == null);
        Assert.True(players[0].transform.GetChild(2).GetComponent<PolygonCollider2D>() != null);

        // The foot is grounded, so the kick adds (-600, 2000) times the fixed time step to its
        // velocity, widens the joint limits and drives the lower motor at -100.
        Foot(0, "OnCollisionStay2D");
        Rigidbody2D foot = players[0].transform.GetChild(2).GetComponent<Rigidbody2D>();
        Vector2 before = foot.velocity;
        Click("KickOne");
        Assert.Equal(new Vector2(-600, 2000) * Time.fixedDeltaTime, foot.velocity - before);
        Assert.Equal(-40f, Joint(0, 1).limits.min);
        Assert.Equal(120f, Joint(0, 2).limits.max);
        Assert.Equal(new JointMotor2D { motorSpeed = -100, maxMotorTorque = 500 }, Joint(0, 2).motor);
        // After 0.32 s the joints return to their rest limits and motors.
        FrameDriver.Run(0.32f);
        Assert.Equal(0f, Joint(0, 2).limits.min);
        Assert.Equal(new JointMotor2D { motorSpeed = -5, maxMotorTorque = 1000 }, Joint(0, 1).motor);

        Foot(1, "OnCollisionEnter2D");
        // The AI player kicks by itself once its foot touches the ground; up to 75 frames are
        // allowed for that.
        for (int i = 0; i < 75 && Joint(1, 1).limits.max != 40f; i++) FrameDriver.Step();
        Assert.Equal(40f, Joint(1, 1).limits.max);
        Assert.Equal(-120f, Joint(1, 2).limits.min);

        // Player two's head hits the ground. The round stops and player one scores 1, shown as the
        // first blue star.
        HeadHits(1, ground);
        Assert.False(Global.GameStart);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerOneScore"));
        Assert.Equal("Blue", scoring.ScoreStarsPlayerOne[0].GetComponent<Image>().sprite.name);
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("HitParticles(Clone)").transform.position);
        FrameDriver.Run(0.5f);
        Assert.True(Time.timeScale < 0.5f && cam.orthographicSize < 3.2f, "slow motion and the zoom toward the next round");
        // Each NextRound restarts play. Stars show the points so far, and each head hit adds one,
        // up to the fifth.
        for (int round = 2; round <= 5; round++)
        {
            NextRound();
            Assert.True(Global.GameStart);
            Assert.Equal(round - 1, scoring.ScoreStarsPlayerOne.Count(s => s.GetComponent<Image>().sprite != null));
            HeadHits(1, ground);
        }
        // The fifth point wins the match. In mode 1 that pays 100 coins from 0 and shows P1Won,
        // the panel and Continue. It hides the video button and shows one interstitial ad.
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.True(scoring.P1Won.activeSelf && panel.activeSelf && scoring.ContinueButton.activeSelf);
        Assert.False(scoring.VideoBtn.activeSelf);
        Assert.Single(Calls("show_Inter_Ad"));
        FrameDriver.Run(3f);
        Assert.Equal("100", scoring.CoinSystemOnParty.GetComponentInChildren<Text>().text);
        Assert.StartsWith("S3-", Scene());
    }

    [Fact]
    public void GameBGMKeepsOneMusicObjectAudibleOnlyInItsMenusAndBackLeavesIt()
    {
        // The music object survives the move between menus. It plays muted in a level and at full
        // volume in a mode menu.
        SceneManager.Open("BuddyMainMenu");
        FrameDriver.Step();
        GameBGM first = GameBGM.instance;
        Click("OnePlayer");
        FrameDriver.Steps(2);
        Assert.Equal("1PlayerModeMenu", Scene());
        Assert.Same(first, GameBGM.instance);
        Assert.Single(Object.FindObjectsOfType<GameBGM>());
        Click("Start");
        FrameDriver.Steps(2);
        AudioSource music = first.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.volume == 0f);
        Click("Continue");
        FrameDriver.Steps(2);
        Click("TwoPlayers");
        FrameDriver.Steps(2);
        Assert.Equal(2, PlayerPrefs.GetInt("mode"));
        Assert.True(music.isPlaying && music.volume == 1f);

        // Back loads "Mainmenu", where the sceneLoaded handler builds nothing. The music object is
        // destroyed and gravity is set to (0, -30, 0). Opening BuddyMainMenu builds a new music
        // object and gravity is back at -9.81.
        Click("Back");
        FrameDriver.Step();
        Assert.Equal("Mainmenu", Scene());
        Assert.Equal(new Vector3(0, -30, 0), Physics.gravity);
        Assert.True(first == null);
        SceneManager.Open("BuddyMainMenu");
        FrameDriver.Step();
        Assert.True(GameBGM.instance != null && GameBGM.instance != first);
        Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
    }

    [Fact]
    public void TwoPlayerMenuLocksEachLockedPickAndTheVideoUnlocksOnlyPlayerOne()
    {
        // Player one has character 2, player two character 3 and the stage is 3, so both picks
        // start locked.
        PlayerPrefs.SetInt("CurrentPlayerOne", 2);
        PlayerPrefs.SetInt("CurrentPlayerTwo", 3);
        PlayerPrefs.SetInt("CurrentScene", 3);
        SceneManager.Open("2PlayerModeMenu");
        FrameDriver.Step();
        Assert.True(global.PadLock.activeSelf && global.PadLockP2.activeSelf);
        Assert.Equal("Char3", global.PlayerTwoImage.GetComponent<Image>().sprite.name);

        // The video unlocks only player one's pick. Start still fails while player two is locked.
        GameObject.Find("Canvas/VideoBtn").GetComponent<Button>().onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Char2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Char3"));
        Assert.False(global.PadLock.activeSelf);
        Click("Start");
        FrameDriver.Step();
        Assert.Equal("2PlayerModeMenu", Scene());

        // Player two goes 3 → 2 (unlocked by the video) → 1 → wraps to 9 (locked), and then
        // NextTwo wraps from 9 to 1.
        Click("PreviousTwo");
        Assert.False(global.PadLockP2.activeSelf);
        Click("PreviousTwo");
        Click("PreviousTwo");
        Assert.Equal(9, PlayerPrefs.GetInt("CurrentPlayerTwo"));
        Assert.True(global.PadLockP2.activeSelf);
        Click("NextTwo");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerTwo"));
        Assert.False(global.PadLockP2.activeSelf);
        Click("Start");
        FrameDriver.Step();
        // Stage 3 loads an S1 level, and two-player mode stays set.
        Assert.StartsWith("S1-", Scene());
        Assert.Equal(2, PlayerPrefs.GetInt("mode"));
    }

    [Fact]
    public void SinglePlayerMenuPricesALockedPickAndExactCoinsBuyIt()
    {
        // Character 4 costs exactly the 300 coins. A course count of 3 hides GmCourse, and
        // ShowVideoButton "0" hides the menu video button.
        PlayerPrefs.SetInt("CurrentPlayerOne", 4);
        PlayerPrefs.SetInt("GameCourse", 3);
        PlayerPrefs.SetInt("Coin", 300);
        AndroidShell.ShowVideoButton = "0";
        SceneManager.Open("1PlayerModeMenu");
        FrameDriver.Step();
        Assert.True(global.PadLock.activeSelf && Active("Buy"));
        Assert.Equal("300", buttons["Buy"].GetComponentInChildren<Text>().text);
        Assert.False(global.GmCourse.activeSelf);
        Assert.False(GameObject.Find("Canvas").transform.Find("VideoBtn").gameObject.activeSelf);

        Click("Buy");
        // Paying an exact balance leaves 0 coins and gives no toast.
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("Char4"));
        Assert.Empty(Calls("showToast"));

        // Three steps back reach character 1, which is unlocked. One more wraps to 9, priced 800,
        // and NextOne wraps back to 1.
        Click("PreviousOne");
        Click("PreviousOne");
        Click("PreviousOne");
        Assert.False(global.PadLock.activeSelf || Active("Buy"));
        Click("PreviousOne");
        Assert.Equal(9, PlayerPrefs.GetInt("CurrentPlayerOne"));
        Assert.Equal("800", buttons["Buy"].GetComponentInChildren<Text>().text);
        Click("NextOne");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerOne"));
        Assert.False(global.PadLock.activeSelf || Active("Buy"));
    }

    [Fact]
    public void RoundRestartPicksAmongTheStageLevelsWithoutCountingACourse()
    {
        // Restarts from inside a level, 20 times for each stage, and collects the level names
        // reached. Stage 1 gives S3 levels, 2 gives S2 and 3 gives S1. The course count stays 0 on
        // these restarts.
        var seen = new Dictionary<int, HashSet<string>>();
        OpenLevel("S1-1");
        for (int stage = 1; stage <= 3; stage++)
        {
            PlayerPrefs.SetInt("CurrentScene", stage);
            seen[stage] = new HashSet<string>();
            for (int i = 0; i < 20; i++)
            {
                global.StartGameButton();
                FrameDriver.Step();
                seen[stage].Add(Scene());
            }
        }
        Assert.Equal(new[] { "S3-1", "S3-2", "S3-3" }, seen[1].OrderBy(s => s));
        Assert.Equal(new[] { "S2-1", "S2-2" }, seen[2].OrderBy(s => s));
        Assert.Equal(new[] { "S1-1", "S1-2" }, seen[3].OrderBy(s => s));
        Assert.Equal(0, PlayerPrefs.GetInt("GameCourse"));
    }

    [Fact]
    public void KicksAndHeadHitsKeepToTheirGuards()
    {
        // In two-player mode with player two on character 5, KickTwo is active and player two's
        // foot has no AI.
        PlayerPrefs.SetInt("mode", 2);
        PlayerPrefs.SetInt("CurrentPlayerTwo", 5);
        OpenLevel("S2-1");
        Assert.Equal("Body5", Part(1, 0).name);
        Assert.True(Active("KickTwo"));
        Assert.True(players[1].transform.GetChild(2).GetComponent<AiController>() == null);

        // Stay then Exit leaves the foot in the air. The kick changes neither velocity nor the
        // joint limits.
        Foot(1, "OnCollisionStay2D");
        Foot(1, "OnCollisionExit2D");
        Rigidbody2D foot = players[1].transform.GetChild(2).GetComponent<Rigidbody2D>();
        Vector2 before = foot.velocity;
        Click("KickTwo");
        Assert.Equal(before, foot.velocity);
        Assert.Equal(40f, Joint(1, 1).limits.min);

        // A head touching the other player keeps the round going. The ground ends it and scores
        // for player two, and the second ground hit counts nothing because the round is already
        // over.
        HeadHits(0, players[1]);
        Assert.True(Global.GameStart);
        HeadHits(0, ground);
        HeadHits(1, ground);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerTwoScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerOneScore"));
        FrameDriver.Run(0.5f);
        // After the round ends, a kick no longer moves the joint limits.
        Click("KickOne");
        Assert.Equal(0f, Joint(0, 1).limits.min);
    }

    [Fact]
    public void MatchEndsShowThePanelByModeAndTheLevelVideoUnlocksCharacterEight()
    {
        // Player two already has 4 points, which show as 4 stars at load, so one head hit by
        // player one ends the match.
        PlayerPrefs.SetInt("PlayerTwoScore", 4);
        PlayerPrefs.SetInt("GameCourse", 3);
        PlayerPrefs.SetInt("CurrentPlayerOne", 3);
        OpenLevel("S3-2");
        Assert.Equal(4, scoring.ScoreStarsPlayerTwo.Count(s => s.GetComponent<Image>().sprite != null));
        HeadHits(0, ground);
        // In mode 1, player two's win shows the video button, pays no coins and leaves the panel
        // hidden. The level video unlocks Char8 and not the current Char3.
        Assert.True(scoring.P2Won.activeSelf && scoring.ContinueButton.activeSelf && scoring.VideoBtn.activeSelf);
        Assert.False(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Click("Video");
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Char8"));
        Assert.Equal(0, PlayerPrefs.GetInt("Char3"));

        PlayerPrefs.SetInt("mode", 2);
        PlayerPrefs.SetInt("PlayerOneScore", 4);
        PlayerPrefs.SetInt("CurrentPlayerOne", 8);
        global.StartGameButton();
        FrameDriver.Steps(2);
        // The menu's PadLock and Buy objects went away with the menu scene, so fresh ones are
        // given to Global to check that the video hides them.
        global.PadLock = Make("PadLock");
        global.BuyAndPriceButton = Make("BuyAndPriceButton");
        HeadHits(1, ground);
        // In mode 2, player one's win shows P1Won and the panel but pays nothing.
        Assert.True(scoring.P1Won.activeSelf && panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Click("Video");
        FrameDriver.Step();
        Assert.False(global.PadLock.activeSelf || global.BuyAndPriceButton.activeSelf);
    }
}
