/*
 * Drives the bounce-pad scene frame by frame and checks the expected results. Game2 builds the
 * scene's objects and wires them into the game components. Each test then steps frames, taps the
 * mouse, or sends collision and trigger messages to the ball directly. It checks menus, score
 * text, pad layout, colours and saved PlayerPrefs keys. PlayerPrefs values carry over from one
 * Game2 call to the next within a test, and the constructor records scene loads in loads so tests
 * can check the order of reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// W1-W2: the bounce-pad game (scene game2), laid out as the scene and its prefabs hold it.
public class BouncePadTests : World
{
    /// <summary>
    /// Filled in by Game2; each later Game2 call in a test points these fields at the newly built
    /// objects.
    /// </summary>
    GameObject cam, ball, mainMenu, gameMenu, gameOverMenu, backgame;
    playerScript player;
    UI ui;
    choseLevel levels;
    Text gameName, score, lastScore, bestScore;
    Button lamp, turnback, retry, video, comment;
    Image[] tiles;
    Sprite[] lampSprites, turnbackSprites, tileSprites;
    Material gameMat, textureMat, splashMat;
    /// <summary>
    /// The tests count Game2's own SceneManager.Open as an entry, so one Game2 followed by one
    /// reload leaves "game2", "game2".
    /// </summary>
    readonly List<string> loads = new List<string>();

    public BouncePadTests()
    {
        Service.UnityEditor = false;
        // xUnit creates a new instance for each test, so every test starts with its own empty
        // loads list.
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.name);
    }

    /// <summary>
    /// Two sprites per name, so assertions can tell state 0 from state 1 (theme, selected tile) by
    /// reference.
    /// </summary>
    static Sprite[] Sprites(string name) { return new[] { Sprite.Create(name + "0", 1, 1), Sprite.Create(name + "1", 1, 1) }; }

    /// <summary>
    /// The "splash" tag marks a scoring pad; the untagged and "destroy"-tagged pads in the pad-name
    /// test leave the score empty. The Animator records the "splash" and "splashDown" states W1
    /// reads.
    /// </summary>
    static GameObject Pad(string name, Vector3 position)
    {
        GameObject pad = Make(name);
        pad.tag = "splash";
        pad.transform.position = position;
        pad.AddComponent<BoxCollider>();
        pad.AddComponent<Animator>().enabled = false;
        return pad;
    }

    /// <summary>
    /// The Image is created first so the Button has a graphic to click.
    /// </summary>
    static Button Btn(string name, Transform parent) { return Make<Image>(name, parent).gameObject.AddComponent<Button>(); }

    // The scene game2: camera (Service, tapToPlay, followCamera, gameOver, choseLevel, UI), the ball on three pads, the canvas.
    void Game2()
    {
        GlobalValue.VideoAppear = GlobalValue.CommentAppear = 0;
        // The project's gravity setting: a bounce (12 up, 3.5 along) then spans the 1.7-2.3 gap between pads.
        Physics.gravity = new Vector3(0, -42, 0);
        SceneManager.Open("game2");
        // These are templates that the player clones at run time. Later tests find the copies by
        // their "(Clone)" suffix, and the last test checks that painting a copy leaves the
        // template untouched.
        GameObject splash = FrameDriver.Asset(() => Pad("Splash", Vector3.zero));
        GameObject splashTexture = FrameDriver.Asset(() => { GameObject t = Make("splashTexture"); Make<MeshRenderer>("mesh", t.transform); return t; });
        GameObject gameTexture = FrameDriver.Asset(() => Make("gameTexture"));
        // A trigger collider, so the coin reaches the ball through OnTriggerEnter rather than a
        // collision.
        GameObject coin = FrameDriver.Asset(() => { SphereCollider c = Make<SphereCollider>("coin"); c.isTrigger = true; return c.gameObject; });
        lampSprites = Sprites("lamp"); turnbackSprites = Sprites("turnback"); tileSprites = Sprites("tile");
        gameMat = Material.Create("game"); textureMat = Material.Create("texture"); splashMat = Material.Create("splash");
        FrameDriver.Build(() =>
        {
            Make<EventSystem>("EventSystem");
            GameObject canvas = Make("Canvas");
            mainMenu = Make("mainMenu", canvas.transform);
            gameMenu = Make("gameMenu", canvas.transform);
            gameOverMenu = Make("gameOverMenu", canvas.transform);
            backgame = Btn("backgame", canvas.transform).gameObject;
            gameName = Make<Text>("gameName", mainMenu.transform);
            lamp = Btn("lamp", mainMenu.transform);
            turnback = Btn("turnback", mainMenu.transform);
            video = Btn("video", mainMenu.transform);
            comment = Btn("comment", mainMenu.transform);
            tiles = new Image[4];
            // Each tile gets a "lock" child at index 0; W2 reads the lock's active state through
            // GetChild(0).
            for (int i = 0; i < 4; i++) { tiles[i] = Make<Image>("level" + i, mainMenu.transform); Make("lock", tiles[i].transform); }
            score = Make<Text>("score", gameMenu.transform);
            // This text shares the name "score" with the in-play counter but sits under
            // gameOverMenu; tests hold both by reference, never by name.
            lastScore = Make<Text>("score", gameOverMenu.transform);
            bestScore = Make<Text>("best", gameOverMenu.transform);
            retry = Btn("retry", gameOverMenu.transform);

            ball = Make("gameObje");
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>();
            player = ball.AddComponent<playerScript>();
            // The player starts disabled. W1 expects a tap outside the UI to enable it and a tap
            // on a marked button not to.
            player.enabled = false;
            player.Splash = splash; player.splashTexture = splashTexture; player.gameTexture = gameTexture; player.coin = coin;
            player.gameOverMenu = gameOverMenu; player.gameMenu = gameMenu; player.score = score;
            player.sounds = new[] { AudioClip.Create("splash", 1), AudioClip.Create("down", 1) };
            // The three starting pads sit at z = 0, 2 and 4, one unit below the ball. W1 expects
            // the third one to be renamed at start.
            for (int i = 0; i < 3; i++) player.spawnedObje.Add(Pad("forward", new Vector3(0, -1, 2 * i)));

            cam = Make("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<AudioSource>();
            cam.AddComponent<Service>();
            tapToPlay tap = cam.AddComponent<tapToPlay>();
            tap.randomState = true; tap.gameName = gameName; tap.backgame = backgame; tap.sound = AudioClip.Create("tap", 1);
            followCamera follow = cam.AddComponent<followCamera>();
            follow.gameObje = ball; follow.enabled = false;
            gameOver over = cam.AddComponent<gameOver>();
            over.scoreText = lastScore; over.bestScoreText = bestScore;
            levels = cam.AddComponent<choseLevel>();
            levels.level = new GameObject[4];
            for (int i = 0; i < 4; i++) levels.level[i] = tiles[i].gameObject;
            // All four levels share tileSprites. W2 expects index 1 on the selected tile, index 0
            // on an unlocked tile that isn't selected, and no sprite on a locked tile.
            levels.level0 = levels.level1 = levels.level2 = levels.level3 = tileSprites;
            levels.textureMaterial = textureMat; levels.splashMaterial = splashMat;
            ui = cam.AddComponent<UI>();
            ui.mainMenu = mainMenu; ui.backgame = backgame; ui.VideoBtn = video; ui.CommentBtn = comment;
            ui.lampObjes = lamp.gameObject; ui.turnbackObjes = turnback.gameObject;
            ui.gameObjeMate = gameMat; ui.trailMate = Material.Create("trail"); ui.shopMeta = Material.Create("shop"); ui.gameObjeTextureMate = Material.Create("gameTexture");
            ui.splashText = Make<Text>("splashText", canvas.transform); ui.gameOverText = lastScore; ui.score = score;
            ui.lampSprite = lampSprites; ui.soundSprite = Sprites("sound"); ui.turnbackSprite = turnbackSprites;
            lamp.onClick.AddListener(ui.lamp); turnback.onClick.AddListener(ui.turnback); retry.onClick.AddListener(ui.retry);
        });
    }

    /// <summary>
    /// The mouse button is held for one frame and released on the next, so a tap takes two Steps.
    /// </summary>
    static void Tap(Vector2 at)
    {
        FrameDriver.SetMousePosition(at);
        FrameDriver.SetMouse(0, true);
        FrameDriver.Step();
        FrameDriver.SetMouse(0, false);
        FrameDriver.Step();
    }

    // Lays out the scene, lets the menu show, then taps outside the UI.
    void Started()
    {
        Game2();
        FrameDriver.Steps(2);
        // (300, 500) lies outside every rectangle the tests mark as UI, so this tap starts play.
        Tap(new Vector2(300, 500));
    }

    Rigidbody Body { get { return ball.GetComponent<Rigidbody>(); } }

    // The physics engine: runs frames until the falling ball reaches pad height, then reports the hit.
    void Land(GameObject pad)
    {
        // Frames run until the ball is moving down and at or below y = 0. The loop stops after 300
        // frames even if that never happens. After a 12-up bounce the ball peaks at about 12 / 42
        // ≈ 0.29 s.
        for (int i = 0; i < 300 && !(Body.velocity.y < 0 && ball.transform.position.y <= 0); i++) FrameDriver.Step();
        // Sets y to exactly 0, so a frame's overshoot below the pad doesn't carry into the next
        // bounce.
        ball.transform.position = new Vector3(ball.transform.position.x, 0, ball.transform.position.z);
        ball.SendMessage("OnCollisionEnter", new Collision(pad));
        FrameDriver.Step();
    }

    /// <summary>
    /// Measures horizontal distance only. For example, an offset of (0.2, 1, 0.1) gives √0.05 ≈
    /// 0.22, because the height is ignored.
    /// </summary>
    static float Flat(GameObject a, GameObject b)
    {
        Vector3 d = a.transform.position - b.transform.position;
        return new Vector2(d.x, d.z).magnitude;
    }

    [Fact]
    public void W1_TapStartsBouncesScoreSpawnAndTheFallEndsTheRun()
    {
        Game2();
        FrameDriver.Steps(2);
        Assert.True(backgame.activeSelf && mainMenu.activeSelf);
        Assert.False(gameMenu.activeSelf || gameOverMenu.activeSelf);
        Assert.Equal(gameManager.gameName, gameName.text);
        GameObject pad0 = player.spawnedObje[0], pad1 = player.spawnedObje[1], pad2 = player.spawnedObje[2];
        // At start, the third pad is expected to be named after the camera's side: a negative
        // camera x gives "right", any other x gives "left".
        Assert.Equal(cam.transform.position.x < 0 ? "right" : "left", pad2.name);

        // Marks the lamp's (0,0)-(100,100) rectangle as UI, so the tap at (50, 50) hits the button
        // and must not start play.
        EventSystem.MarkUI(lamp.gameObject, Vector2.zero, new Vector2(100, 100));
        Tap(new Vector2(50, 50));
        Assert.False(player.enabled);
        Tap(new Vector2(300, 500));
        Assert.True(player.enabled && gameMenu.activeSelf);
        Assert.False(mainMenu.activeSelf || backgame.activeSelf);

        Land(pad0);
        Assert.Equal("1", score.text);
        Assert.Equal("splash", pad0.GetComponent<Animator>().playedState);
        GameObject pad3 = player.spawnedObje[3];
        Vector3 step = pad3.transform.position - pad2.transform.position;
        // The new pad must lie 1.7-2.3 units from pad2 along pad2's direction: +x for "right", −x
        // for "left", hence the sign flip.
        Assert.InRange(pad2.name == "right" ? step.x : -step.x, 1.7f, 2.3f);
        Assert.Equal(new Vector3(0.7f, 0.7f, 1.5f), pad3.transform.localScale);
        Assert.Equal("splashDown", pad3.GetComponent<Animator>().playedState);

        Land(pad1);
        // The 3.5-sideways bounce over the 2-unit start spacing should land the ball within 0.3 of
        // pad1's centre.
        Assert.InRange(Flat(ball, pad1), 0f, 0.3f);
        Assert.Equal("2", score.text);
        Assert.Equal(7f, cam.transform.position.y);

        // A tap drives the ball down. One simulated second later the ball and both splashed pads
        // are expected to be gone, and the game-over menu should show the run's score of 2.
        Tap(new Vector2(300, 500));
        FrameDriver.Run(1);
        Assert.True(ball == null && pad0 == null && pad1 == null, "the ball falls; splashed pads go after 1 s");
        Assert.True(gameOverMenu.activeSelf);
        Assert.False(gameMenu.activeSelf);
        Assert.Equal("2", lastScore.text);
        Assert.Equal("2", bestScore.text);
        Assert.Equal(2, PlayerPrefs.GetInt("bestScore"));

        // After game over, GameExit is expected to reload game2. Compare the back-key test, where
        // the same message from the menu loads "Mainmenu".
        cam.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal(new[] { "game2", "game2" }, loads);
    }

    [Fact]
    public void W2_LevelsScreenPaintsAPaletteAndUnlocksTilesByKeys()
    {
        Game2();
        FrameDriver.Step();
        Color first = levels.mainColor[0];
        // The first colour has to come from one of gameManager's four palettes, and both materials
        // are painted with it.
        Assert.Contains((Color32)first, new[] { gameManager.color0[0], gameManager.color1[0], gameManager.color2[0], gameManager.color3[0] });
        Assert.Equal(first, textureMat.color);
        Assert.Equal(first, splashMat.color);
        // With no level keys set, tile 0 is expected to be selected and unlocked, and tiles 1-3
        // locked with no sprite.
        Assert.Equal(tileSprites[1], tiles[0].sprite);
        Assert.False(tiles[0].transform.GetChild(0).gameObject.activeSelf);
        for (int i = 1; i < 4; i++) Assert.True(tiles[i].sprite == null && tiles[i].transform.GetChild(0).gameObject.activeSelf);

        PlayerPrefs.SetInt("level2", 1);
        PlayerPrefs.SetInt("levelSelect", 2);
        // One frame after the keys change, the tiles are expected to follow them. Tile 2 becomes
        // selected, unlocked and tagged "level", tile 0 drops to sprite 0, and tile 1 stays
        // locked.
        FrameDriver.Step();
        Assert.Equal(tileSprites[0], tiles[0].sprite);
        Assert.Equal(tileSprites[1], tiles[2].sprite);
        Assert.Equal("level", tiles[2].tag);
        Assert.False(tiles[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(tiles[1].transform.GetChild(0).gameObject.activeSelf);
    }

    static string Opposite(string name)
    {
        // Any name other than the four directions falls through to "left".
        return name == "forward" ? "back" : name == "back" ? "forward" : name == "left" ? "right" : "left";
    }

    static Vector3 Along(string name)
    {
        // Any name other than the four directions falls through to Vector3.right.
        return name == "forward" ? Vector3.forward : name == "back" ? Vector3.back : name == "left" ? Vector3.left : Vector3.right;
    }

    [Fact]
    public void NewPadsFollowTheLastNeverDoubleBackShrinkOnScheduleAndCarryCoins()
    {
        Started();
        int coins = 0, shrinks = 0, sinceShrink = 0;
        float scale = 0.7f;
        List<int> intervals = new List<int>();
        for (int n = 0; n < 40; n++)
        {
            GameObject last = player.spawnedObje[player.spawnedObje.Count - 1];
            // Landing on the newest pad is expected to spawn exactly one more, which becomes the
            // new last entry.
            ball.SendMessage("OnCollisionEnter", new Collision(last));
            FrameDriver.Step();
            GameObject pad = player.spawnedObje[player.spawnedObje.Count - 1];
            Assert.NotEqual(Opposite(last.name), pad.name);
            sinceShrink++;
            // A shrink shows up as the scale dropping more than 0.01 below the expected value.
            // Then the number of bounces since the previous shrink is stored.
            if (pad.transform.localScale.x < scale - 0.01f) { shrinks++; intervals.Add(sinceShrink); sinceShrink = 0; }
            // After two shrinks, for example: 0.7 − 0.05 × 2 = 0.6, and the allowed gap narrows to
            // 1.5-2.1.
            scale = 0.7f - 0.05f * shrinks;
            Assert.Equal(scale, pad.transform.localScale.x, 3);
            // Projects the offset onto the last pad's direction. If the last pad is "left" and the
            // new pad sits 2 units toward −x, the gap is 2.
            float gap = Vector3.Dot(pad.transform.position - last.transform.position, Along(last.name));
            Assert.InRange(gap, 1.7f - 0.1f * shrinks, 2.3f - 0.1f * shrinks);
            GameObject coin = GameObject.Find("coin");
            if (coin != null)
            {
                coins++;
                // The coin is expected directly over its pad at y = −0.4.
                Assert.Equal(new Vector3(pad.transform.position.x, -0.4f, pad.transform.position.z), coin.transform.position);
                ball.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
                FrameDriver.Step();
                Assert.True(coin == null);
                // "totalCoins" is expected to count every coin collected across the run.
                Assert.Equal(coins, PlayerPrefs.GetInt("totalCoins"));
            }
        }
        Assert.Equal("40", score.text);
        Assert.True(coins > 0 && shrinks >= 4, coins + " coins, " + shrinks + " shrinks");
        // The first interval also counts the bounces before play's first shrink, so its lower
        // bound is one less than the later intervals' bound.
        Assert.InRange(intervals[0], 5, 8);
        for (int i = 1; i < intervals.Count; i++) Assert.InRange(intervals[i], 6, 8);
    }

    [Fact]
    public void PadNamesSetTheBounceOneTapPerBounceAndSpentOrUntaggedPadsDoNotScore()
    {
        Game2();
        FrameDriver.Step();
        GameObject pad = Make("right");
        ball.SendMessage("OnCollisionEnter", new Collision(pad));
        // Before play starts, the disabled player leaves the ball still.
        Assert.Equal(Vector3.zero, Body.velocity);
        FrameDriver.Steps(2);
        Tap(new Vector2(300, 500));
        foreach (string name in new[] { "forward", "back", "left", "right" })
        {
            pad.name = name;
            ball.SendMessage("OnCollisionEnter", new Collision(pad));
            Vector3 along = 3.5f * Along(name);
            // The pad's name sets the bounce: 3.5 along that direction and 12 up.
            Assert.Equal(new Vector3(along.x, 12, along.z), Body.velocity);
            FrameDriver.SetMouse(0, true);
            FrameDriver.Step();
            Assert.Equal(new Vector3(along.x, -12, along.z), Body.velocity);
            // Holding the button flips the vertical speed to −12, sets timeScale to 1.2 and plays
            // sounds[1].
            Assert.Equal(1.2f, Time.timeScale);
            AudioSource audio = cam.GetComponent<AudioSource>();
            Assert.Equal(player.sounds[1], audio.lastOneShot);
            int sounds = audio.oneShotCount;
            FrameDriver.SetMouse(0, false);
            FrameDriver.Step();
            Tap(new Vector2(300, 500));
            // A second tap in the same bounce must play no sound.
            Assert.Equal(sounds, audio.oneShotCount);
            ball.transform.position = Vector3.zero;
        }
        pad.tag = "destroy";
        ball.SendMessage("OnCollisionEnter", new Collision(pad));
        FrameDriver.Step();
        // No pad hit in this test was tagged "splash", so the score text stays empty and no pad
        // spawns.
        Assert.Equal("", score.text);
        Assert.Equal(3, player.spawnedObje.Count);
    }

    [Fact]
    public void GameOverShowsTheRunAndKeepsTheHigherBest()
    {
        PlayerPrefs.SetInt("bestScore", 5);
        PlayerPrefs.SetInt("score", 9);
        Started();
        // Starting play is expected to reset the "score" key, whatever value it held before.
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        Land(player.spawnedObje[0]);
        Tap(new Vector2(300, 500));
        FrameDriver.Run(1);
        Assert.True(gameOverMenu.activeSelf);
        Assert.Equal("1", lastScore.text);
        // A run of 1 doesn't beat the stored 5, so the best score shown and saved stays 5.
        Assert.Equal("5", bestScore.text);
        Assert.Equal(5, PlayerPrefs.GetInt("bestScore"));
        Assert.False(cam.GetComponent<followCamera>().enabled);
        Assert.NotNull(GameObject.Find("gameTexture(Clone)"));
    }

    [Fact]
    public void BackKeyAndTurnbackLeaveFromTheMenuAndTheBackKeyWaitsDuringPlay()
    {
        Game2();
        FrameDriver.Step();
        cam.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);

        Game2();
        FrameDriver.Step();
        turnback.onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);

        Started();
        cam.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal(new[] { "game2", "Mainmenu", "game2", "Mainmenu", "game2" }, loads);
        // During play, GameExit is expected to change nothing: there is no new load and the game
        // menu stays up.
        Assert.True(gameMenu.activeSelf);
    }

    [Fact]
    public void ThemeAndSoundFollowTheirKeysEveryFrameAndLampSwitchesTheTheme()
    {
        Game2();
        FrameDriver.Step();
        // With the "lamp" key unset, the expected theme is a white background, black material and
        // text, lamp sprite 0 and turnback sprite 1.
        Assert.Equal(Color.white, cam.GetComponent<Camera>().backgroundColor);
        Assert.Equal(Color.black, gameMat.color);
        Assert.Equal(Color.black, score.color);
        Assert.Equal(lampSprites[0], lamp.GetComponent<Image>().sprite);
        Assert.Equal(turnbackSprites[1], turnback.GetComponent<Image>().sprite);
        Assert.False(cam.GetComponent<AudioSource>().mute);
        PlayerPrefs.SetInt("sound", 1);
        FrameDriver.Step();
        // The "sound" key is re-read each frame, so setting it to 1 mutes the camera's AudioSource
        // on the next Step.
        Assert.True(cam.GetComponent<AudioSource>().mute);

        lamp.onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("lamp"));
        // Clicking the lamp saves the new value and reloads game2, which adds the second entry.
        Assert.Equal(new[] { "game2", "game2" }, loads);
        Game2();
        FrameDriver.Step();
        Assert.Equal(Color.black, cam.GetComponent<Camera>().backgroundColor);
        Assert.Equal(Color.white, gameMat.color);
        Assert.Equal(Color.white, lastScore.color);
        Assert.Equal(lampSprites[1], lamp.GetComponent<Image>().sprite);
        Assert.Equal(turnbackSprites[0], turnback.GetComponent<Image>().sprite);
        lamp.onClick.Invoke();
        // Checked without a Step, because the lamp click writes the key at once.
        Assert.Equal(0, PlayerPrefs.GetInt("lamp"));
    }

    [Fact]
    public void RetryCountsTowardTheAdCycleAndReplays()
    {
        PlayerPrefs.SetInt("ads", gameManager.adShow - 2);
        Game2();
        FrameDriver.Step();
        retry.onClick.Invoke();
        FrameDriver.Step();
        // Each retry adds one to "ads" and reloads game2.
        Assert.Equal(gameManager.adShow - 1, PlayerPrefs.GetInt("ads"));
        Game2();
        FrameDriver.Step();
        retry.onClick.Invoke();
        // Checked before stepping, because the increment happens at the click itself, here
        // reaching adShow.
        Assert.Equal(gameManager.adShow, PlayerPrefs.GetInt("ads"));
        FrameDriver.Step();
        Game2();
        FrameDriver.Step();
        // After "ads" reaches adShow, the next load is expected to reset it to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
        Assert.Equal(new[] { "game2", "game2", "game2", "game2", "game2" }, loads);
    }

    [Fact]
    public void VideoAndCommentButtonsFollowTheShellFlagsAndReward()
    {
        Game2();
        FrameDriver.Step();
        Assert.True(video.gameObject.activeSelf && comment.gameObject.activeSelf);
        video.onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        comment.onClick.Invoke();
        FrameDriver.Step();
        // The video reward adds 500 to "Coin" and the comment reward adds 5000, giving 5500 in
        // total.
        Assert.Equal(5500, PlayerPrefs.GetInt("Coin"));

        AndroidShell.ShowVideoButton = "0";
        AndroidShell.ShowCommentButton = "2";
        Game2();
        FrameDriver.Step();
        // With these AndroidShell values, both buttons are expected to be hidden on the next load.
        Assert.False(video.gameObject.activeSelf || comment.gameObject.activeSelf);
    }

    [Fact]
    public void EachLoadPicksAPaletteAndSplashesArePaintedFromIt()
    {
        HashSet<Color> palettes = new HashSet<Color>();
        for (int load = 0; load < 8; load++)
        {
            Game2();
            FrameDriver.Step();
            palettes.Add(levels.mainColor[0]);
        }
        // Eight loads should produce at least two different first colours, so the palette isn't
        // fixed.
        Assert.True(palettes.Count > 1);
        Assert.Equal("color0", PlayerPrefs.GetString("color"));

        Tap(new Vector2(300, 500));
        // Fixes the palette index used for the next splash, so the expected colour is
        // mainColor[2].
        player.ColorRandom = 2;
        Land(player.spawnedObje[0]);
        GameObject splashed = GameObject.Find("splashTexture(Clone)");
        Assert.Equal((Color)levels.mainColor[2], splashed.transform.GetChild(0).GetComponent<Renderer>().material.color);
        Assert.Equal((Color)levels.mainColor[2], splashMat.color);
        // Painting the clone must use its own material instance, leaving the template's shared
        // material white.
        Assert.Equal(Color.white, player.splashTexture.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color);
    }
}
