/*
 * Plays the glass levels and their level selection through simulated frames, scene loads and mouse
 * input, with each scene built by the test the way the real scene is laid out. OpenLevel opens a
 * level scene and builds its camera, GameManager3, BallManager with kinematic balls, glasses,
 * platform, ground and ButtonCanvas, and returns a Level that records the parts the tests press or
 * inspect. DropBall and Trigger stand in for a finger drag and a physics trigger. Scene loads
 * rebuild nothing on their own: either a test calls OpenLevel again, or a sceneLoaded handler lays
 * out the selection or menu. The static AdMobManager instance is shared across scenes and tests,
 * so the constructor clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// G1-G2: the glass levels (scenes 1001..1099) and their level selection, laid out as the scenes hold them.
public class GlassLevelsTests : World
{
    /// <summary>
    /// Holds the parts of one built level scene, plus the buttons keyed by name so Click can invoke
    /// a button's listeners without any pointer input.
    /// </summary>
    sealed class Level
    {
        public Camera cam;
        public ParticleSystem confetti;
        public GameManager3 gm;
        public BallManager bm;
        public ButtonCanvas canvas;
        public GameObject tut, retry, pause, inGame, complete, platform, ground, pieces;
        public GameObject[] yellow, white;
        public readonly List<GlassScript> glasses = new List<GlassScript>();
        public readonly Dictionary<string, Button> btn = new Dictionary<string, Button>();
        public void Click(string name) { btn[name].onClick.Invoke(); }
    }

    /// <summary>
    /// The static instance would otherwise survive from an earlier test, and code that keeps only
    /// one music object would treat it as already present.
    /// </summary>
    public GlassLevelsTests() { AdMobManager._AdMobInstance = null; }

    /// <summary>
    /// Adds the button under parent, wires click as its only listener and records it by name; a
    /// later button with the same name replaces the earlier entry in the dictionary.
    /// </summary>
    static Button Btn(Dictionary<string, Button> buttons, string name, Transform parent, UnityAction click)
    {
        Button b = Make<Button>(name, parent);
        b.onClick.AddListener(click);
        buttons[name] = b;
        return b;
    }

    // The object that LevelSelection holds and keeps over loads: AdMobManager with the music source.
    static AdMobManager Music()
    {
        AdMobManager admob = Make<AdMobManager>("AdMobManager");
        admob.audioManager = admob.gameObject.AddComponent<AudioSource>();
        admob.audioManager.clip = AudioClip.Create("music", 60f);
        admob.audioManager.loop = true;
        return admob;
    }

    /// <summary>
    /// Returns three inactive children named name0 to name2, so any star found active afterwards
    /// was switched on by the code under test.
    /// </summary>
    static GameObject[] Stars(string name, Transform parent)
    {
        GameObject[] stars = new GameObject[3];
        for (int i = 0; i < 3; i++) (stars[i] = Make(name + i, parent)).SetActive(false);
        return stars;
    }

    // A level scene: camera (Service, confetti), GameManager, "Balls" with its queue of kinematic balls,
    // glasses (GlassScript two levels below the root that GameManager3 lists), platform, ground and the canvas.
    static Level OpenLevel(string scene, int balls = 3, int glasses = 2)
    {
        // The scene is opened before anything is built, so every object below belongs to the new
        // scene and is dropped when another scene loads.
        SceneManager.Open(scene);
        Level l = new Level();
        // The glass pieces are built as an asset outside the scene, so breaking a glass can
        // instantiate them; the copy then appears as "GlassPieces(Clone)".
        l.pieces = FrameDriver.Asset(() => Make("GlassPieces"));
        FrameDriver.Build(() =>
        {
            GameObject cam = Make("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            l.cam = cam.AddComponent<Camera>();
            cam.AddComponent<Service>();
            l.confetti = Make<ParticleSystem>("Confetti", cam.transform);

            l.gm = Make<GameManager3>("GameManager");
            l.gm.audioManager = l.gm.gameObject.AddComponent<AudioSource>();
            l.gm.ballBounce = AudioClip.Create("bounce", 0.2f);
            l.gm.glassbreak = AudioClip.Create("break", 0.5f);
            l.gm.winsound = AudioClip.Create("win", 1f);
            l.gm.glasses = new List<GameObject>();

            l.bm = Make<BallManager>("Balls");
            l.bm.balls = new List<GameObject>();
            l.bm.initialPos = new Vector3(0, 3, 0);
            l.bm.xMin = -2;
            l.bm.xMax = 2;
            for (int i = 0; i < balls; i++)
            {
                GameObject ball = Make("Ball" + i, l.bm.transform);
                ball.tag = "Player";
                // Waiting balls start in a row at x = -2, -1.5, -1 with alpha 0.4. G1 expects the
                // active one moved to (0, 3, 0) at double scale with full alpha.
                ball.transform.position = new Vector3(-2 + 0.5f * i, 4.5f, 0);
                ball.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0.4f);
                ball.AddComponent<Collider2D>();
                ball.AddComponent<Rigidbody2D>().isKinematic = true;
                // Child 0 of each ball is an inactive aim marker; the drag tests expect it shown
                // while dragging and hidden again after release.
                Make<SpriteRenderer>("Aim", ball.transform).gameObject.SetActive(false);
                l.bm.balls.Add(ball);
            }
            for (int i = 0; i < glasses; i++)
            {
                GameObject root = Make("Glass" + i);
                // With the default two glasses the roots sit at x = -1 and x = 1.
                root.transform.position = new Vector3(2 * i - 1, 0, 0);
                GlassScript glass = Make<GlassScript>("Cup", Make("Holder", root.transform).transform);
                glass.gameObject.AddComponent<Collider2D>();
                glass.glassPieces = l.pieces;
                // GameManager3 tracks the root objects, while the tests keep the GlassScript two
                // levels below; breaking a glass is expected to remove the root ("Glass0") from
                // the scene and from this list.
                l.gm.glasses.Add(root);
                l.glasses.Add(glass);
            }
            l.platform = Make("Platform");
            l.platform.tag = "Platform";
            l.platform.AddComponent<BoxCollider2D>();
            l.ground = Make("Ground");
            l.ground.tag = "Ground";
            l.ground.AddComponent<BoxCollider2D>();
            // The ground gets FloorCollision so a collision message sent to it can play the bounce
            // clip.
            l.ground.AddComponent<FloorCollision>();

            ButtonCanvas c = l.canvas = Make<ButtonCanvas>("ButtonCanvas");
            c.inGamePanel = l.inGame = Make("InGamePanel", c.transform);
            Make<Text>("LevelTxt", l.inGame.transform);
            Btn(l.btn, "Pause", l.inGame.transform, c.pauseBtn);
            c.pausePanel = l.pause = Make("PausePanel", c.transform);
            Btn(l.btn, "Resume", l.pause.transform, c.ClosePausepanel);
            Btn(l.btn, "Sound", l.pause.transform, c.SoundOnandOff);
            Btn(l.btn, "Restart", l.pause.transform, c.Restart);
            Btn(l.btn, "Menu", l.pause.transform, c.Menu);
            c.LevelCompletePanel = l.complete = Make("LevelCompletePanel", c.transform);
            Make<Text>("LevelTxt", l.complete.transform);
            Btn(l.btn, "Next", l.complete.transform, c.Next);
            c.tempYellowStars = l.yellow = Stars("Yellow", l.complete.transform);
            c.tempWhiteStars = l.white = Stars("White", l.complete.transform);
            // Retry and the pause panel's Restart are wired to the same handler, and Retry starts
            // hidden until the level is lost.
            c.retryBtn = l.retry = Btn(l.btn, "Retry", c.transform, c.Restart).gameObject;
            l.retry.SetActive(false);
            c.Tut = l.tut = Btn(l.btn, "Tut", c.transform, c.OnTut).gameObject;
            l.tut.SetActive(false);
        });
        return l;
    }

    // Press on the active ball, drag by the given pixels, release: one frame each, as a finger does.
    static void DropBall(Level l, float dragPixels)
    {
        // The press starts on the active ball's screen position; the drag always adds 150 pixels
        // upward, and only dragPixels moves it sideways.
        Vector3 at = l.cam.WorldToScreenPoint(l.bm.activeBall.transform.position);
        FrameDriver.SetMousePosition(at);
        FrameDriver.SetMouse(0, true);
        FrameDriver.Step();
        FrameDriver.SetMousePosition(at + new Vector3(dragPixels, 150, 0));
        FrameDriver.Step();
        FrameDriver.SetMouse(0, false);
        FrameDriver.Step();
    }

    static void Trigger(GlassScript glass, GameObject other)
    {
        // The message carries the other object's Collider2D, as a physics trigger would, without
        // needing overlapping bodies.
        glass.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    [Fact]
    public void G1_DragDropBreakTheGlassesAndWinWithStarsForTheBallsLeft()
    {
        // Music is built before the level so the kept AdMobManager already exists when the level
        // loads.
        FrameDriver.Build(() => Music());
        Level l = OpenLevel("1003");
        FrameDriver.Step();
        Assert.True(l.tut.activeSelf);
        // Scene 1003 is labelled as level 3, so the shown number is the scene number minus 1000.
        Assert.Equal("关卡-3", l.inGame.transform.Find("LevelTxt").GetComponent<Text>().text);
        Assert.False(l.complete.activeSelf || l.pause.activeSelf);
        l.Click("Tut");
        Assert.False(l.tut.activeSelf);

        FrameDriver.Run(0.5f);
        GameObject ball = l.bm.balls[0];
        Assert.Equal(new Vector3(0, 3, 0), ball.transform.position);
        Assert.Equal(Vector3.one * 2, ball.transform.localScale);
        Assert.Equal(1f, ball.GetComponent<SpriteRenderer>().color.a);

        Vector3 at = l.cam.WorldToScreenPoint(ball.transform.position);
        FrameDriver.SetMousePosition(at);
        FrameDriver.SetMouse(0, true);
        FrameDriver.Step();
        // The expected x of 1 means this 192-pixel sideways drag moves the ball one world unit
        // with this camera, while y stays clamped at 3.
        FrameDriver.SetMousePosition(at + new Vector3(192, 300, 0));
        FrameDriver.Step();
        Assert.True(ball.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1f, ball.transform.position.x, 3);
        Assert.Equal(3f, ball.transform.position.y);
        // A drag 1000 pixels left must stop at the BallManager's xMin of -2.
        FrameDriver.SetMousePosition(at + new Vector3(-1000, 0, 0));
        FrameDriver.Step();
        Assert.Equal(-2f, ball.transform.position.x);
        FrameDriver.SetMouse(0, false);
        FrameDriver.Step();
        Assert.False(ball.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
        // Releasing drops the ball from the queue, leaving two, and the next ball in the list
        // becomes the active one.
        Assert.Equal(2, l.bm.balls.Count);
        Assert.Same(l.bm.balls[0], l.bm.activeBall);

        FrameDriver.Run(0.5f);
        Assert.True(ball.transform.position.y < 2f, "the released ball falls");
        l.ground.SendMessage("OnCollisionEnter2D", new Collision2D(ball, new ContactPoint2D(new Vector2(-2, -4), Vector2.up)));
        Assert.Same(l.gm.ballBounce, l.gm.audioManager.clip);

        // A ball entering a glass leaves the glass count at two, so only the platform or the
        // ground should break a glass.
        Trigger(l.glasses[0], ball);
        Assert.Equal(2, l.gm.glasses.Count);
        Trigger(l.glasses[0], l.platform);
        // Destroy takes effect at the end of a frame, so a Step is needed before the removed root
        // can be checked as gone.
        FrameDriver.Step();
        Assert.Single(l.gm.glasses);
        Assert.NotNull(GameObject.Find("GlassPieces(Clone)"));
        Assert.Null(GameObject.Find("Glass0"));
        Assert.Same(l.gm.glassbreak, l.gm.audioManager.clip);

        Trigger(l.glasses[1], l.ground);
        // The win sound and confetti are expected within 2 s of the last glass breaking, but the
        // complete panel only after about one more second.
        FrameDriver.Run(2f);
        Assert.Same(l.gm.winsound, l.gm.audioManager.clip);
        Assert.True(l.confetti.isPlaying);
        Assert.False(l.complete.activeSelf);
        FrameDriver.Run(1f);
        Assert.True(l.complete.activeSelf);
        Assert.False(l.inGame.activeSelf || l.bm.gameObject.activeSelf);
        Assert.Equal("关卡-3", l.complete.transform.Find("LevelTxt").GetComponent<Text>().text);
        // Two balls were left unused, so two yellow stars show and the third slot stays white.
        Assert.True(l.yellow[0].activeSelf && l.yellow[1].activeSelf && l.white[2].activeSelf);
        Assert.False(l.yellow[2].activeSelf || l.white[0].activeSelf);
        // Saved keys use the scene number minus one: scene 1003 writes Star1002 and Level-1002.
        Assert.Equal(2, PlayerPrefs.GetInt("Star1002"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level-1002"));
        Assert.Contains(AndroidShell.Calls, c => c.Method == "show_Inter_Ad");
        Assert.False(l.retry.activeSelf);

        l.Click("Next");
        FrameDriver.Step();
        // The level is not rebuilt after the load; only the scene name and the kept AdMobManager
        // are checked.
        Assert.Equal("1004", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("AdMobManager"));
    }

    [Theory]
    [InlineData(3, 0, 0, 3, 3)]   // every ball left: three stars over an empty record
    [InlineData(2, 1, 2, 2, 1)]   // one left: one star shown, the earlier two kept
    [InlineData(1, 1, -1, 0, 0)]  // none left: white stars and a 0 written only where nothing was
    public void StarsFollowTheBallsLeftAndKeepTheBestEarlierCount(int balls, int drops, int stored, int saved, int yellows)
    {
        // A stored value of -1 means no record is written, and reading with a default of -1 below
        // shows whether anything was saved. Scene 1008 uses key Star1007. For example, two balls
        // with one drop leave one: one yellow star shows, while the stored 2 stays because it is
        // higher.
        if (stored >= 0) PlayerPrefs.SetInt("Star1007", stored);
        Level l = OpenLevel("1008", balls, 1);
        FrameDriver.Run(0.5f);
        for (int i = 0; i < drops; i++) DropBall(l, 0);
        Trigger(l.glasses[0], l.platform);
        // Three seconds covers the win delay plus the wait before the complete panel appears.
        FrameDriver.Run(3f);
        Assert.True(l.complete.activeSelf);
        Assert.Equal(saved, PlayerPrefs.GetInt("Star1007", -1));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i < yellows, l.yellow[i].activeSelf);
            Assert.Equal(i >= yellows, l.white[i].activeSelf);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Level-1007"));
    }

    [Fact]
    public void RetryShowsFiveSecondsAfterTheLastBallOnlyWhileGlassesStand()
    {
        Level l = OpenLevel("1005", 1, 2);
        FrameDriver.Run(0.5f);
        // Dropping the only ball sets ballsOver while glasses still stand; Retry must stay hidden
        // at 4.9 s and show once 5 s have passed.
        DropBall(l, 50);
        Assert.True(l.bm.ballsOver);
        FrameDriver.Run(4.9f);
        Assert.False(l.retry.activeSelf);
        FrameDriver.Run(0.2f);
        Assert.True(l.retry.activeSelf);
        l.Click("Retry");
        FrameDriver.Step();
        Assert.Equal("1005", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsTimeAndTheBallsWhileItsButtonsMuteResumeAndRestart()
    {
        AdMobManager music = null;
        FrameDriver.Build(() => music = Music());
        Level l = OpenLevel("1004");
        // After 0.6 s the tutorial button is already expected hidden without any click.
        FrameDriver.Run(0.6f);
        Assert.False(l.tut.activeSelf);
        l.Click("Pause");
        Assert.True(l.pause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // With timeScale at 0, a full drag neither releases a ball nor moves the active one from x
        // = 0, even with a 100-pixel sideways drag.
        DropBall(l, 100);
        Assert.Equal(3, l.bm.balls.Count);
        Assert.Equal(0f, l.bm.activeBall.transform.position.x);

        // Sound toggles the kept music volume between 0 and 0.8; the third click leaves it muted,
        // which must persist through Restart.
        l.Click("Sound");
        Assert.Equal(0f, music.audioManager.volume);
        l.Click("Sound");
        Assert.Equal(0.8f, music.audioManager.volume);
        l.Click("Sound");
        l.Click("Resume");
        Assert.False(l.pause.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        DropBall(l, 0);
        Assert.Equal(2, l.bm.balls.Count);

        l.Click("Pause");
        l.Click("Restart");
        FrameDriver.Step();
        Assert.Equal("1004", SceneManager.GetActiveScene().name);
        Assert.Same(music, AdMobManager._AdMobInstance);
        Assert.Equal(0f, music.audioManager.volume);
        // Restart only reloads the scene name, so the level is built again here to check that time
        // runs and the first ball returns to its start.
        l = OpenLevel("1004");
        FrameDriver.Run(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 3, 0), l.bm.balls[0].transform.position);

        l.Click("Pause");
        l.Click("Menu");
        FrameDriver.Step();
        // Leaving through Menu is expected to restore timeScale to 1 even though the game was
        // paused.
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MovingObstaclesShuttleBetweenTheirPointsOrSpinEndlessly()
    {
        Movement1 shuttle = null, spinner = null;
        FrameDriver.Build(() =>
        {
            shuttle = Make<Movement1>("Bar");
            shuttle.startPosition = new Vector3(-2, 1, 0);
            shuttle.endPosition = new Vector3(2, 1, 0);
            shuttle.transform.position = shuttle.startPosition;
            shuttle.time = 1f;
            spinner = Make<Movement1>("Wheel");
            spinner.shouldRotate = true;
            spinner.time = 2f;
        });
        FrameDriver.Run(0.5f);
        // Halfway through the one-second time, the shuttle is expected just short of the midpoint
        // between x = -2 and x = 2; the spinner, with a time of 2, is expected to be near a
        // quarter turn.
        Assert.InRange(shuttle.transform.position.x, -0.2f, 0f);
        Assert.InRange(spinner.transform.eulerAngles.z, 80f, 90f);
        string ends = "";
        int turns = 0;
        for (int i = 0; i < 270; i++)
        {
            float z = spinner.transform.eulerAngles.z;
            FrameDriver.Step();
            // A drop in eulerAngles.z marks the angle wrapping past 360, which counts one full
            // turn.
            if (spinner.transform.eulerAngles.z < z) turns++;
            float x = shuttle.transform.position.x;
            // An end is recorded only when x sits exactly at ±2 and differs from the last letter,
            // so frames resting at one end count once; "ESES" means two full round trips.
            if (Mathf.Abs(x) == 2f && !ends.EndsWith(x > 0 ? "E" : "S")) ends += x > 0 ? "E" : "S";
            Assert.Equal(1f, shuttle.transform.position.y);
        }
        Assert.Equal("ESES", ends);
        Assert.Equal(2, turns);
    }

    // LevelSelection: camera with Service, an EventSystem, the kept music and one button per level
    // (named by its number; child 0 label, child 1 the empty star slots, child 2 the earned stars).
    static LevelSelection LayOutSelection(int levels, Dictionary<string, Button> buttons)
    {
        LevelSelection selection = null;
        FrameDriver.Build(() =>
        {
            GameObject cam = Make("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<Service>();
            Make<EventSystem>("EventSystem");
            Music();
            selection = Make<LevelSelection>("LevelSelection");
            selection.levelsGO = new List<GameObject>();
            Transform grid = Make("Levels", selection.transform).transform;
            for (int n = 1; n <= levels; n++)
            {
                // Each button is named by its level number, and all of them share
                // LevelButtonClick; buttons start gray so the test can see which ones the
                // selection recolours.
                Button b = Btn(buttons, n.ToString(), grid, selection.LevelButtonClick);
                b.gameObject.AddComponent<Image>().color = Color.gray;
                b.gameObject.AddComponent<ButtonText>();
                Make<Text>("Text", b.transform);
                Stars("Slot", Make("Slots", b.transform).transform);
                Stars("Star", Make("Stars", b.transform).transform);
                selection.levelsGO.Add(b.gameObject);
            }
            Btn(buttons, "Back", selection.transform, selection.OnBackButton);
        });
        return selection;
    }

    /// <summary>
    /// Counts the active stars under the given child of a level button: 1 for the slots, 2 for the
    /// earned stars.
    /// </summary>
    static int Lit(GameObject level, int child)
    {
        int lit = 0;
        foreach (Transform star in level.transform.GetChild(child)) if (star.gameObject.activeSelf) lit++;
        return lit;
    }

    static void Press(Button button)
    {
        // The button is selected in the current EventSystem before its click is invoked, as a real
        // click would leave it.
        EventSystem.current.SetSelectedGameObject(button.gameObject);
        button.onClick.Invoke();
    }

    [Fact]
    public void G2_SelectionShowsSavedStarsLoadsTheLevelAndGoesBackToTheGameMenu()
    {
        // Levels 1000 to 1002 are recorded, and 1000 and 1001 have star counts; these keys map to
        // buttons 1 to 3.
        PlayerPrefs.SetInt("Level-1000", 1);
        PlayerPrefs.SetInt("Star1000", 3);
        PlayerPrefs.SetInt("Level-1001", 1);
        PlayerPrefs.SetInt("Star1001", 1);
        PlayerPrefs.SetInt("Level-1002", 1);
        Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        // Scenes are built by this handler on load: the selection with four level buttons, or a
        // menu with a Play button.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LevelSelection") LayOutSelection(4, buttons);
            if (scene.name == "game1MainMenu")
                FrameDriver.Build(() => { Menu menu = Make<Menu>("Menu"); Btn(buttons, "Play", menu.transform, menu.PlayBtn); });
        };
        SceneManager.Open("game1MainMenu");
        buttons["Play"].onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        // A second Step is needed after the load before the buttons are read.
        FrameDriver.Step();
        AdMobManager kept = AdMobManager._AdMobInstance;

        // Button 3 has a level record but no star key, so it shows empty slots with no earned
        // stars; button 4 has no record and shows no slots, yet is still expected white.
        int[] earned = { 3, 1, 0, 0 }, slots = { 3, 3, 3, 0 };
        for (int i = 0; i < 4; i++)
        {
            GameObject level = buttons[(i + 1).ToString()].gameObject;
            Assert.Equal((i + 1).ToString(), level.transform.GetChild(0).GetComponent<Text>().text);
            Assert.Equal(Color.white, level.GetComponent<Image>().color);
            Assert.Equal(slots[i], Lit(level, 1));
            Assert.Equal(earned[i], Lit(level, 2));
        }

        buttons["Back"].onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal("game1MainMenu", SceneManager.GetActiveScene().name);
        // Going back to the menu is expected to destroy the kept music object; the == check relies
        // on Unity's overloaded null comparison.
        Assert.True(kept == null, "the music object is left behind with the levels");
        buttons["Play"].onClick.Invoke();
        FrameDriver.Steps(2);
        // Pressing button 2 is expected to load scene 1002, so button n loads scene 1000 + n.
        Press(buttons["2"]);
        FrameDriver.Step();
        Assert.Equal("1002", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("AdMobManager"));
    }

    [Fact]
    public void BackKeyAndTheLastLevelLeadToTheSelectionWhichLeadsBackToTheGameMenu()
    {
        Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "LevelSelection") LayOutSelection(2, buttons); };
        SceneManager.Open("LevelSelection");
        FrameDriver.Step();
        AdMobManager kept = AdMobManager._AdMobInstance;

        Level l = OpenLevel("1099");
        FrameDriver.Step();
        // Next from 1099, the last level, returns to the selection instead of a level 1100.
        l.Click("Next");
        FrameDriver.Step();
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        // Returning to the selection must not add a second AdMobManager; the one kept earlier
        // remains the static instance.
        Assert.Single(Object.FindObjectsOfType<AdMobManager>());
        Assert.Same(kept, AdMobManager._AdMobInstance);

        OpenLevel("1001");
        FrameDriver.Step();
        // GameExit, sent to the camera that holds Service, steps back one screen: from a level to
        // the selection, then from the selection to the menu.
        Camera.main.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        FrameDriver.Step();
        Camera.main.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal("game1MainMenu", SceneManager.GetActiveScene().name);
        // Only leaving the selection for the menu destroys the kept music object.
        Assert.True(kept == null);
    }
}
