/*
 * Plays the HopIn scene game3 frame by frame and checks hops, scoring, acorns, character unlocks,
 * sound and scene changes. The constructor clears the game's singletons and, by reflection, the
 * static events on MovePlayer and MenuManager, because handlers from an earlier test's scene would
 * still be subscribed. Open registers the three character prefabs under Resources and hooks
 * sceneLoaded, so Layout rebuilds the scene on every load of game3 and the loads are counted.
 * Tests drive the player with Tap, Trigger and Hit, and read state through the Gm, Menu and Loop
 * accessors.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HopIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using HGM = HopIn.GameManager;

// H1-H3: HopIn (scene game3), laid out as the scene and its character prefabs hold it.
public class HopInTests : World
{
    // Circle finds its parts by names that begin with a Cyrillic "С".
    const string C = "\u0421";
    /// <summary>
    /// Order matters: index i matches Char i in the character panel and the i-th entry of
    /// characterSprites. MovedEye at index 0 is the character a first launch selects.
    /// </summary>
    static readonly string[] Names = { "MovedEye", "Frog", "Cat" };
    /// <summary>
    /// The clips are shared statics, so tests compare the last sound played by identity with
    /// Assert.Same.
    /// </summary>
    static readonly AudioClip Hop = AudioClip.Create("hop", 0.2f), Over = AudioClip.Create("over", 0.5f),
        Acorn = AudioClip.Create("acorn", 0.2f), InCircle = AudioClip.Create("in", 0.2f),
        Bounce = AudioClip.Create("bounce", 0.2f), Record = AudioClip.Create("record", 0.5f);
    static readonly Sprite SoundOn = Sprite.Create("on", 1, 1), SoundOff = Sprite.Create("off", 1, 1);
    /// <summary>
    /// Counts the loads of game3: one from Open and one per reload, as H3 checks.
    /// </summary>
    int loads;

    public HopInTests()
    {
        HGM.instance = null;
        MenuManager.instance = null;
        AudioManager.instance = null;
        Service.order_num1 = 99;
        // These static events outlive a scene. Nulling them drops handlers that objects from an
        // earlier test left behind.
        foreach (string e in new[] { "OnLoopItemps", "OnScoreUp", "OnGameOver", "OnHop", "OnEyeInCircle" })
            typeof(MovePlayer).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(MenuManager).GetField("OnRestart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    // Opens game3: the characters are prefabs under Resources, the scene is laid out on each load.
    void Open()
    {
        // The game looks up the character prefabs by path under Prefab/Characters.
        foreach (string n in Names) Resources.Add("Prefab/Characters/" + n, Character(n));
        // The subscription is static and stays in place, so a restart, or a return to game3 from
        // Mainmenu, lays the scene out again.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "game3") { loads++; FrameDriver.Build(Layout); } };
        SceneManager.Open("game3");
        FrameDriver.Step();
    }

    /// <summary>
    /// MovedEye puts its parts on a child named Body, which becomes the player object, and adds the
    /// eye pieces with the pupil off-centre at (0.1, 0.1). The other characters carry the parts on
    /// the root, together with an Animator.
    /// </summary>
    static GameObject Character(string name)
    {
        return FrameDriver.Asset(() =>
        {
            GameObject root = new GameObject(name);
            GameObject body = name == "MovedEye" ? Make("Body", root.transform) : root;
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<BoxCollider2D>();
            body.AddComponent<AudioSource>();
            body.AddComponent<MovePlayer>();
            if (name != "MovedEye") { body.AddComponent<Animator>(); return root; }
            Eye eye = body.AddComponent<Eye>();
            eye.eyeContainer = Make("EyeContainer", root.transform).transform;
            eye.eye = Make("Eye", eye.eyeContainer).transform;
            eye.eyeIn = Make("EyeIn", eye.eye).transform;
            eye.eyeIn.localPosition = new Vector3(0.1f, 0.1f, -0.1f);
            eye.stepAngle = 45;
            eye.enabled = false;
            return root;
        });
    }

    static GameObject Ui(string name, Transform parent) { GameObject go = Make(name, parent); go.AddComponent<RectTransform>(); return go; }

    static GameObject Label(string name, Transform parent) { GameObject go = Make(name, parent); go.AddComponent<Text>(); return go; }

    /// <summary>
    /// Lays out game3 the way its scene holds it. This runs inside FrameDriver.Build on each load.
    /// </summary>
    static void Layout()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        MoveCamera shake = cam.AddComponent<MoveCamera>();
        // The camera shake values. After a game over the camera has left y 0.
        shake.shakeIntensityValue = 0.3f;
        shake.shakeDecayValue = 0.01f;
        cam.AddComponent<Service>();

        Transform canvas = Make("Canvas").transform;
        Transform play = Ui("PanelGamePLay", canvas).transform, end = Ui("PanelEnd", canvas).transform;
        Transform chars = Ui("PanelCharacters", canvas).transform;
        Ui("BackButton", play);
        GameObject newChar = Ui("BtnNewCharacter", end);
        Make<Image>("ImgNewCharacter", newChar.transform);
        // Char0 to Char2 are the panel's first three children, each with the BtnLocked sprite and
        // a Lock child. The shop video button comes after them, so GetChild(i) is character i.
        for (int i = 0; i < Names.Length; i++)
        {
            Make<Image>("Char" + i, chars).sprite = Sprite.Create("BtnLocked", 1, 1);
            Make<Image>("Lock", chars.GetChild(i));
        }
        GameObject shopVideo = Make<Button>("ShopVideoBtn", chars).gameObject;
        GameObject bestEnd = Label("BestScoreEnd", end);
        bestEnd.AddComponent<Animator>();

        GameObject items = Make("GameItems");
        Transform line = Make("Line", items.transform).transform;
        // The line template. Its one child, LineBody, is the collider that the Line accessor hands
        // to Hit to end a run.
        line.position = new Vector3(-1, -3, 0);
        Make<BoxCollider2D>("LineBody", line).size = new Vector2(0.1f, 2f);
        GameObject vertical = Make("LineVertical", items.transform);
        vertical.AddComponent<LineVertical>();
        Make<SpriteRenderer>("LineUp", vertical.transform);
        Make<SpriteRenderer>("LineDown", vertical.transform);
        GameObject circle = Make("Circle", items.transform);
        circle.AddComponent<Animator>();
        circle.AddComponent<BoxCollider2D>().isTrigger = true;
        circle.AddComponent<Circle>();
        // The part names begin with the Cyrillic letter held in C. CirclePartDown is the circle's
        // first child, the part tests hit and watch, and it carries two colliders.
        GameObject down = Make(C + "irclePartDown", circle.transform);
        down.AddComponent<SpriteRenderer>();
        down.AddComponent<BoxCollider2D>();
        down.AddComponent<BoxCollider2D>();
        Make<SpriteRenderer>(C + "irclePartUp", circle.transform);
        Make<BoxCollider2D>("AboveCircle", circle.transform);
        Make<BoxCollider2D>("UnderCircle", circle.transform);
        Make(C + "ircleForAnim", circle.transform);
        GameObject acorn = Make("Acorn", items.transform);
        acorn.AddComponent<BoxCollider2D>().isTrigger = true;
        // The three templates are inactive, so the ShownAcorn search skips the acorn template.
        foreach (GameObject sample in new[] { vertical, circle, acorn }) sample.SetActive(false);
        GameObject loop = Make("LoopColliderItems");
        loop.AddComponent<BoxCollider2D>().isTrigger = true;

        // All the managers share one object. Gm reaches it through HGM.instance, and Loop reads
        // the Looper from it.
        GameObject keeper = Make("_ClassKeeper");
        HGM gm = keeper.AddComponent<HGM>();
        gm.mainCamera = cam;
        gm.hurtsEffect = FrameDriver.Asset(() => new GameObject("HurtsEffect"));
        CharactersCtrl cc = keeper.AddComponent<CharactersCtrl>();
        cc.charactersNames = Names;
        cc.charactersContainer = Make("Characters");
        Looper looper = keeper.AddComponent<Looper>();
        looper.lineSample = line;
        looper.lineVerticalSample = vertical.transform;
        looper.circleSample = circle.transform;
        looper.acornSample = acorn.transform;
        looper.loopColliderItems = loop.transform;
        looper.gameItemsContainer = items.transform;
        // The two colours items are painted with. AScoredCircleFades checks for a circle in a
        // colour other than the general one.
        keeper.AddComponent<ColorCtrl>().colors = new List<Color32> { new Color32(200, 40, 40, 255), new Color32(40, 200, 40, 255) };
        MenuManager menu = keeper.AddComponent<MenuManager>();
        menu.panelGamePlay = play.gameObject;
        menu.panelEnd = end.gameObject;
        menu.panelCharacters = chars.gameObject;
        menu.tapToJump = Label("TapToJump", play);
        menu.backButton = play.Find("BackButton").gameObject;
        menu.ShopVideoBtn = shopVideo;
        menu.imgBestScore = Make<Image>("ImgBestScore", play).gameObject;
        foreach (string n in Names) menu.characterSprites.Add(Sprite.Create(n, 1, 1));
        menu.score = Label("Score", play);
        menu.acornQty = Label("AcornQty", play);
        menu.bestScoreGame = Label("BestScoreGame", play);
        menu.acornQtyEnd = Label("AcornQtyEnd", end);
        menu.bestScoreEnd = bestEnd;
        menu.addedAcorns = Label("AddedAcorns", end);
        menu.iconSound = Make<Image>("IconSound", end).gameObject;
        menu.btnNewCharacter = newChar;
        menu.iconSoundOn = SoundOn;
        menu.iconSoundOff = SoundOff;
        menu.VideoBtn = Make<Button>("VideoBtn", end);
        menu.CommentBtn = Make<Button>("CommentBtn", end);
        AudioManager audio = keeper.AddComponent<AudioManager>();
        audio.soundHop = Hop;
        audio.soundGameOver = Over;
        audio.soundAcornPickup = Acorn;
        audio.soundInCircle = InCircle;
        audio.soundBounce = Bounce;
        audio.soundNewRecord = Record;
        keeper.AddComponent<EventManager>();
        // The editor's wiring of the buttons the scene holds.
        shopVideo.GetComponent<Button>().onClick.AddListener(() => cam.GetComponent<Service>().CallVideo(11));
    }

    /// <summary>
    /// These read the static instances on every use, so after a reload they return the new scene's
    /// managers.
    /// </summary>
    static HGM Gm { get { return HGM.instance; } }
    static MenuManager Menu { get { return MenuManager.instance; } }
    static Looper Loop { get { return Gm.GetComponent<Looper>(); } }
    static string Text(GameObject go) { return go.GetComponent<Text>().text; }
    static AudioSource PlayerAudio { get { return Gm.Player.GetComponent<AudioSource>(); } }

    /// <summary>
    /// Presses for one frame, then releases without stepping. The next frame the test runs sees the
    /// release.
    /// </summary>
    static void Tap()
    {
        FrameDriver.SetMouse(0, true);
        FrameDriver.Step();
        FrameDriver.SetMouse(0, false);
    }

    /// <summary>
    /// Hands the other object's 2D collider to the player's trigger callback, as the physics engine
    /// would.
    /// </summary>
    static void Trigger(GameObject other) { Gm.Player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); }

    /// <summary>
    /// Builds a collision at the player's own position with an upward normal and sends it to the
    /// player.
    /// </summary>
    static void Hit(GameObject other)
    {
        Gm.Player.SendMessage("OnCollisionEnter2D", new Collision2D(other, new ContactPoint2D(Gm.Player.transform.position, Vector2.up)));
    }

    /// <summary>
    /// The LineBody under the line template. Hitting it ends the run.
    /// </summary>
    static GameObject Line { get { return Loop.lineSample.GetChild(0).gameObject; } }

    // Passes the loop trigger until one of the acorns ahead is shown.
    static GameObject ShownAcorn()
    {
        for (int i = 0; i < 30; i++)
        {
            foreach (Transform t in Loop.gameItemsContainer)
                if (t.name.Contains("Acorn") && t.gameObject.activeSelf) return t.gameObject;
            Trigger(Loop.loopColliderItems.gameObject);
        }
        throw new InvalidOperationException("no acorn shown");
    }

    [Fact]
    public void H1_TapHopsCirclesScoreAcornsSaveItemsLoopAndALineEndsTheRun()
    {
        // BestScore 0, so the first circle sets a new best.
        PlayerPrefs.SetInt("BestScore", 0);
        Open();
        GameObject player = Gm.Player;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // The default MovedEye's player object is its Body child, kept kinematic until the first
        // tap.
        Assert.Equal("Body", player.name);
        Assert.True(body.isKinematic);
        Assert.True(Menu.tapToJump.activeSelf);

        // A tap releases the body with velocity (3, 5), plays the hop and hides the tap prompt.
        // The eye container shows only once the hop is under way.
        Tap();
        Assert.False(body.isKinematic);
        Assert.Equal(new Vector2(3f, 5f), body.velocity);
        Assert.Same(Hop, PlayerAudio.lastOneShot);
        Assert.False(Menu.tapToJump.activeSelf);
        Transform eye = player.GetComponent<Eye>().eyeContainer;
        Assert.False(eye.gameObject.activeSelf);
        FrameDriver.Run(0.5f);
        Assert.True(eye.gameObject.activeSelf);
        Assert.True(player.transform.position.x > -0.5f);
        // The camera stays one unit ahead of the player in x, and the eye follows the player.
        Assert.Equal(player.transform.position.x + 1, Gm.mainCamera.transform.position.x, 3);
        Assert.Equal(eye.position.x, player.transform.position.x, 3);

        GameObject circle = Loop.ListCircles[0].gameObject;
        // Entering a circle scores 1 and starts its fade. Half a second later the best score is
        // saved, and the new-best image replaces the best-score text with the record sound.
        Trigger(circle);
        Assert.Equal("1", Text(Menu.score));
        Assert.Same(InCircle, PlayerAudio.lastOneShot);
        Assert.True(circle.GetComponent<Animator>().GetBool("IsToTransparent"));
        FrameDriver.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        Assert.True(Menu.imgBestScore.activeSelf);
        Assert.False(Menu.bestScoreGame.activeSelf);
        Assert.Same(Record, PlayerAudio.lastOneShot);

        float loopX = Loop.loopColliderItems.position.x;
        // Finding a shown acorn moves the loop collider ahead. Picking the acorn up hides it and
        // saves one acorn without changing the score.
        GameObject acorn = ShownAcorn();
        Assert.True(Loop.loopColliderItems.position.x > loopX);
        Trigger(acorn);
        Assert.False(acorn.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("acorns"));
        Assert.Equal("1", Text(Menu.acornQty));
        Assert.Equal("1", Text(Menu.score));

        // Hitting the line ends the run: the body turns kinematic again, the hurts effect spawns
        // and the end panel shows best 1 and 1/100 acorns. The camera shake also moves the camera
        // off y 0.
        Hit(Line);
        FrameDriver.Step();
        Assert.True(Gm.IsGameOver);
        Assert.True(body.isKinematic);
        Assert.Same(Over, PlayerAudio.lastOneShot);
        Assert.NotNull(GameObject.Find("HurtsEffect(Clone)"));
        Assert.True(Menu.panelEnd.activeSelf);
        Assert.False(Menu.panelGamePlay.activeSelf);
        Assert.Equal("最高分: 1", Text(Menu.bestScoreEnd));
        Assert.Equal("1/100", Text(Menu.acornQtyEnd));
        Assert.True(Menu.bestScoreEnd.GetComponent<Animator>().GetBool("IsNewBest"));
        Assert.False(eye.gameObject.activeSelf);
        Assert.NotEqual(0f, Gm.mainCamera.transform.position.y);
        // A tap after game over does not hop again.
        Tap();
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void H2_AcornsUnlockCharactersThePanelPicksOneVideoAddsAcornsSoundToggles()
    {
        // 99 acorns plus the one picked up make 100. The end of the run unlocks Frog and spends
        // all 100.
        PlayerPrefs.SetInt("acorns", 99);
        Open();
        Tap();
        Trigger(ShownAcorn());
        Hit(Line);
        Assert.Equal("100/100", Text(Menu.acornQtyEnd));
        Assert.Equal(0, PlayerPrefs.GetInt("acorns"));
        Assert.True(PlayerPrefsExtend.GetBool("IsEarnedFrog"));
        Assert.False(PlayerPrefsExtend.GetBool("IsEarnedCat"));
        Assert.True(Menu.btnNewCharacter.activeSelf);
        // Selecting the new character makes Frog the player, saves the choice and hides MovedEye.
        Menu.BtnNewCharacterSelect();
        CharactersCtrl cc = Gm.GetComponent<CharactersCtrl>();
        Assert.Same(cc.characters[1], Gm.Player);
        Assert.Equal("Frog", PlayerPrefs.GetString("SelectedCharacter"));
        Assert.False(cc.characters[0].activeSelf);

        // In the panel, an earned character shows its sprite with its Lock hidden. Choosing the
        // locked Cat leaves the panel open.
        Menu.BtnCharacterChoose();
        Transform panel = Menu.panelCharacters.transform;
        Assert.True(Menu.panelCharacters.activeSelf);
        Assert.False(Menu.panelEnd.activeSelf);
        Assert.False(panel.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.Equal("Frog", panel.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("BtnLocked", panel.GetChild(2).GetComponent<Image>().sprite.name);
        Menu.BtnInCharacterPanel(panel.GetChild(2).gameObject);
        Assert.True(Menu.panelCharacters.activeSelf);

        Assert.True(Menu.ShopVideoBtn.activeSelf);
        // The shop video button calls the platform's video ad and earns Cat at once without
        // spending acorns.
        Menu.ShopVideoBtn.GetComponent<Button>().onClick.Invoke();
        FrameDriver.Step();
        Assert.Equal("show_Inter_Video_Ad", AndroidShell.Calls[AndroidShell.Calls.Count - 1].Method);
        Assert.True(PlayerPrefsExtend.GetBool("IsEarnedCat"));
        Assert.Equal(0, PlayerPrefs.GetInt("acorns"));
        Assert.Equal("Cat", panel.GetChild(2).GetComponent<Image>().sprite.name);
        // AfterVideoAd adds 20 to 45 acorns in steps of 5 and shows the amount as "+n".
        Menu.AfterVideoAd();
        int added = PlayerPrefs.GetInt("acorns");
        Assert.Contains(added, new[] { 20, 25, 30, 35, 40, 45 });
        Assert.Equal("+" + added, Text(Menu.addedAcorns));

        // Choosing character 0 returns to the end panel with MovedEye as the player.
        Menu.BtnInCharacterPanel(panel.GetChild(0).gameObject);
        Assert.True(Menu.panelEnd.activeSelf);
        Assert.Equal("MovedEye", PlayerPrefs.GetString("SelectedCharacter"));
        Assert.Equal("Body", Gm.Player.name);

        // Muting saves IsSoundOn as false, swaps the icon and zeroes the player and camera
        // volumes. A second press restores them.
        Menu.BtnSound();
        Assert.False(PlayerPrefsExtend.GetBool("IsSoundOn"));
        Assert.Same(SoundOff, Menu.iconSound.GetComponent<Image>().sprite);
        Assert.Equal(0f, PlayerAudio.volume);
        Assert.Equal(0f, Gm.mainCamera.GetComponent<AudioSource>().volume);
        Menu.BtnSound();
        Assert.True(PlayerPrefsExtend.GetBool("IsSoundOn"));
        Assert.Same(SoundOn, Menu.iconSound.GetComponent<Image>().sprite);
        Assert.Equal(1f, PlayerAudio.volume);
    }

    [Fact]
    public void H3_RestartReloadsTheSceneWithTheChosenCharacterAndBackLeavesForTheHub()
    {
        // 100 acorns unlock Frog at the first game over, and the circle sets a best score of 1.
        PlayerPrefs.SetInt("acorns", 100);
        Open();
        Tap();
        Trigger(Loop.ListCircles[0].gameObject);
        FrameDriver.Run(0.5f);
        Hit(Line);
        Menu.BtnNewCharacterSelect();
        // Restart reloads game3. Two steps let the load and its first frame run, after which loads
        // is 2 and the new scene has Frog and a fresh score.
        Menu.OnReStartPlay();
        FrameDriver.Steps(2);
        Assert.Equal(2, loads);
        Assert.Equal("Frog", Gm.Player.name);
        Assert.Equal(0, Gm.Score);
        Assert.False(Gm.IsGameOver);
        Assert.True(Menu.panelGamePlay.activeSelf);
        Assert.Equal("0", Text(Menu.score));
        Assert.Equal("最高分: 1", Text(Menu.bestScoreGame));
        // No handler of the unloaded scene is left on the static events.
        foreach (string e in new[] { "OnGameOver", "OnEyeInCircle" })
        {
            // Through the cast, UnityEngine.Object's comparison treats a destroyed target as null,
            // so a handler left from the old scene fails the assert.
            Delegate handlers = (Delegate)typeof(MovePlayer).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (Delegate d in handlers == null ? new Delegate[0] : handlers.GetInvocationList())
                Assert.True((UnityEngine.Object)d.Target != null, e + " keeps " + d.Method.Name + " of the old scene");
        }

        // The hop sets IsHop for one frame only.
        Tap();
        Animator anim = Gm.Player.GetComponent<Animator>();
        Assert.True(anim.GetBool("IsHop"));
        FrameDriver.Step();
        Assert.False(anim.GetBool("IsHop"));
        Hit(Line);
        Assert.True(Menu.panelEnd.activeSelf);
        // GameExit sent at the end panel restarts game3 (loads becomes 3). Sent again in the
        // reloaded scene before a run starts, it leaves for Mainmenu.
        Gm.mainCamera.SendMessage("GameExit");
        FrameDriver.Steps(2);
        Assert.Equal(3, loads);
        Assert.Equal("game3", SceneManager.GetActiveScene().name);
        Gm.mainCamera.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CirclePartsOnlyBounceAndNothingCountsOnceTheRunHasEnded()
    {
        Open();
        Tap();
        // A hit on the circle's first part, CirclePartDown, only bounces. The camera plays the
        // bounce sound and the run goes on.
        Transform circle = Loop.ListCircles[1];
        Hit(circle.GetChild(0).gameObject);
        Assert.False(Gm.IsGameOver);
        Assert.Same(Bounce, Gm.mainCamera.GetComponent<AudioSource>().lastOneShot);
        Assert.Same(Hop, PlayerAudio.lastOneShot);

        // The vertical line's LineUp part ends the run. After that neither a circle nor another
        // line counts, and the player has played only two sounds.
        Hit(Loop.lineVerticalSample.GetChild(0).gameObject);
        Assert.True(Gm.IsGameOver);
        Trigger(circle.gameObject);
        Hit(Line);
        Assert.Equal(0, Gm.Score);
        Assert.Equal(2, PlayerAudio.oneShotCount); // the hop and the game over
        Assert.True(circle.GetComponent<Animator>().GetBool("IsScaleDown"));
    }

    [Fact]
    public void AScoredCircleFadesOpensItsGateReturnsAndItsOwnColourRepaintsAll()
    {
        Open();
        Tap();
        // down is CirclePartDown, and gateUp is the upper part of the vertical line linked to this
        // circle.
        Transform circle = Loop.ListCircles[0], down = circle.GetChild(0);
        Transform gateUp = circle.GetComponent<Circle>().LinkedLineVertical.transform.GetChild(0);
        Transform eyeIn = Gm.Player.GetComponent<Eye>().eyeIn;
        // Scoring centres the pupil at (0, 0). Within 0.2 s it hides the down part, disables
        // AboveCircle and raises the gate above y 1.
        Trigger(circle.gameObject);
        Assert.Equal(new Vector3(0, 0, -0.1f), eyeIn.localPosition);
        FrameDriver.Run(0.2f);
        Assert.False(down.gameObject.activeSelf);
        Assert.False(circle.Find("AboveCircle").GetComponent<BoxCollider2D>().enabled);
        Assert.True(gateUp.localPosition.y > 1f);
        SpriteRenderer paint = down.GetComponent<SpriteRenderer>();
        // Waits 2.5 s at a time and re-triggers the circle while its down part still has the
        // general colour, for at most 20 tries.
        for (int i = 0; i < 20; i++)
        {
            FrameDriver.Run(2.5f);
            if (paint.color != (Color)Gm.generalColor) break;
            Trigger(circle.gameObject);
        }
        Assert.True(down.gameObject.activeSelf);
        Assert.True(circle.Find("AboveCircle").GetComponent<BoxCollider2D>().enabled);
        Color own = paint.color;
        Assert.NotEqual((Color)Gm.generalColor, own);
        // Scoring a circle of its own colour makes that colour the general colour and repaints the
        // linked gate with it.
        FrameDriver.Run(2.5f);
        Trigger(circle.gameObject);
        Assert.Equal(own, (Color)Gm.generalColor);
        Assert.Equal(own, gateUp.GetComponent<SpriteRenderer>().color);

        // After the run ends, the circle is inactive 2.5 s later.
        FrameDriver.Run(0.2f);
        Hit(Line);
        FrameDriver.Run(2.5f);
        Assert.False(circle.gameObject.activeSelf);
    }

    [Fact]
    public void LoopTriggerMovesTheLeftmostItemsAheadAndLinesBehindAreRecycled()
    {
        Open();
        // One pass moves the loop collider 2.4 ahead and moves the first circle to 2.4 past the
        // last one, at a height between −0.9 and 2.
        float loopX = Loop.loopColliderItems.position.x, lastCircle = Loop.ListCircles[2].position.x;
        Transform first = Loop.ListCircles[0];
        Trigger(Loop.loopColliderItems.gameObject);
        Assert.Equal(loopX + 2.4f, Loop.loopColliderItems.position.x, 3);
        Assert.Equal(lastCircle + 2.4f, first.position.x, 3);
        Assert.InRange(first.position.y, -0.9f, 2f);

        // DefineLastFirst gives the rearmost line at index 0 and the frontmost at index 1. After
        // 4.1 s of flight, the rearmost line sits 2 units ahead of the old front.
        Transform firstLine = Loop.DefineLastFirst(Loop.ListLines)[0];
        float front = Loop.DefineLastFirst(Loop.ListLines)[1].position.x;
        Tap();
        FrameDriver.Run(4.1f);
        Assert.Equal(front + 2f, firstLine.position.x, 3);
    }

    [Fact]
    public void OnlyTheFirstNewBestOfALoadPlaysItsSoundAndARunBelowTheBestShowsTheSavedOne()
    {
        // With a saved best of 1, reaching score 1 shows no new-best image. Score 2 plays the
        // record sound, and score 3 saves 3 but plays the usual circle sound.
        PlayerPrefs.SetInt("BestScore", 1);
        Open();
        Tap();
        Trigger(Loop.ListCircles[0].gameObject);
        FrameDriver.Run(0.5f);
        Assert.False(Menu.imgBestScore.activeSelf);
        Trigger(Loop.ListCircles[1].gameObject);
        FrameDriver.Run(0.5f);
        Assert.Same(Record, PlayerAudio.lastOneShot);
        Trigger(Loop.ListCircles[2].gameObject);
        FrameDriver.Run(0.5f);
        Assert.Equal(3, PlayerPrefs.GetInt("BestScore"));
        Assert.Same(InCircle, PlayerAudio.lastOneShot);

        Hit(Line);
        Assert.Equal("最高分: 3", Text(Menu.bestScoreEnd));
        Assert.True(Menu.bestScoreEnd.GetComponent<Animator>().GetBool("IsNewBest"));
        // After a reload, a run scoring 0 leaves the new-best animator disabled and shows the
        // saved 3.
        Menu.OnReStartPlay();
        FrameDriver.Steps(2);
        Tap();
        Hit(Line);
        Animator best = Menu.bestScoreEnd.GetComponent<Animator>();
        Assert.False(best.enabled);
        Assert.Equal("最高分: 3", Text(Menu.bestScoreEnd));
    }

    [Fact]
    public void OneGameOverUnlocksAsManyCharactersAsTheAcornsPayForElseHidesTheButton()
    {
        // 250 acorns unlock both Frog and Cat at a single game over and spend 200. The button
        // shows the last one unlocked, Cat.
        PlayerPrefs.SetInt("acorns", 250);
        Open();
        Hit(Line);
        Assert.True(PlayerPrefsExtend.GetBool("IsEarnedFrog") && PlayerPrefsExtend.GetBool("IsEarnedCat"));
        Assert.Equal(50, PlayerPrefs.GetInt("acorns"));
        Assert.Equal("Cat", Menu.btnNewCharacter.transform.GetChild(0).GetComponent<Image>().sprite.name);
        // GetVideoAfter hides the button and leaves the acorns at 50.
        Menu.GetVideoAfter();
        Assert.False(Menu.btnNewCharacter.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("acorns"));
    }

    [Fact]
    public void FirstLaunchTurnsSoundOnAndASavedMuteSilencesThePlayerAfterALoad()
    {
        // A first load turns sound on, counts session 1, selects MovedEye and leaves the player at
        // full volume.
        Open();
        Assert.True(PlayerPrefsExtend.GetBool("IsSoundOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("SessionCount"));
        Assert.Equal("MovedEye", PlayerPrefs.GetString("SelectedCharacter"));
        Assert.Equal(1f, PlayerAudio.volume);
        // After muting and restarting, the new scene's player starts silent.
        Menu.BtnSound();
        Menu.OnReStartPlay();
        FrameDriver.Steps(2);
        Assert.False(PlayerPrefsExtend.GetBool("IsSoundOn"));
        Assert.Equal(0f, PlayerAudio.volume);
    }

    [Fact]
    public void BackKeyInTheCharacterPanelAndTheBackButtonLeaveForTheHub()
    {
        Open();
        Hit(Line);
        // GameExit with the character panel open leaves for Mainmenu. BackMain in a freshly loaded
        // game3 leaves for Mainmenu too.
        Menu.BtnCharacterChoose();
        Gm.mainCamera.SendMessage("GameExit");
        FrameDriver.Step();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);
        SceneManager.Open("game3");
        FrameDriver.Step();
        Menu.BackMain();
        FrameDriver.Step();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);
    }
}
