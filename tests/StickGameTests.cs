/*
 * Plays the stick bridge game frame by frame in xUnit facts. Open first builds an AudioController
 * that stays alive across scene loads, then loads TGame3. Every load of TGame3 runs Layout, which
 * rebuilds the camera, managers, hero, stick, two stands with scoring zones, a cherry prefab and
 * the NGUI panels, and points this class's fields at the new objects. Helpers turn a touch into a
 * number of held frames (Hold, Tap, Cross, Miss). Physics contacts are replaced by SendMessage
 * calls (MoveIn, and the cherry and stand triggers). Each fact then checks labels, PlayerPrefs,
 * static DataManager and GlobalValue values, and recorded AndroidShell calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// T1-T8: the stick bridge game (scene TGame3), laid out as the scene and its cherry prefab hold it, with the
// AudioController that firstScene keeps over the loads.
public class StickGameTests : World
{
    // One held frame grows the stick by scalingSpeed/60 = 1/6; its end marker sits at 0.9 of its length.
    const float PerFrame = 0.15f;
    /// <summary>
    /// Layout reassigns these fields on every TGame3 load, so after a reload they refer to the new
    /// scene's objects rather than destroyed ones.
    /// </summary>
    AudioController audio; HomePanelView home; InGameView inGame; GameOverPanel over; HeroSelectionView heroes; ShopPanel shop;
    GameObject lang, background; Movement mover; GameManager gm; Transform player, stick; Stand a, b;
    /// <summary>
    /// loads counts Layout runs and is 1 after Open. Facts compare it to tell whether a relive,
    /// restart or back button really reloaded the scene.
    /// </summary>
    GameObject[] heroModels; UILabel homeApples; Collider leftSide; int loads;

    /// <summary>
    /// xUnit creates a new instance for each fact, but static fields persist between facts, so the
    /// constructor resets them before Open.
    /// </summary>
    public StickGameTests()
    {
        // Nulls every static delegate field of DelegateManager so that no handler from an earlier
        // fact's components remains subscribed.
        foreach (FieldInfo f in typeof(DelegateManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        HomePanelView.isReliveClicked = HomePanelView.isRestartClicked = false;
        Service.order_num1 = 99;
    }

    // firstScene's AudioController (kept over loads), then TGame3, laid out again on each of its loads.
    void Open()
    {
        // The first build holds what firstScene would leave behind: an AudioController with seven
        // child AudioSources in its sound slots. The Step gives it one frame before the game scene
        // loads.
        FrameDriver.Build(() =>
        {
            Make("Main Camera").AddComponent<AudioSource>();
            GameObject go = Make("AudioController");
            go.AddComponent<AudioSource>();
            audio = go.AddComponent<AudioController>();
            AudioSource[] s = new AudioSource[7];
            // Children Sound0 to Sound6. Their index order matches the slot assignments on the
            // next two lines, so T2's lineIncreaseSound is s[3] and so on.
            for (int i = 0; i < s.Length; i++) s[i] = Make<AudioSource>("Sound" + i, go.transform);
            audio.inGamePlaySound = s[0]; audio.collectableSound = s[1]; audio.menuMusic = s[2];
            audio.lineIncreaseSound = s[3]; audio.playerfall = s[4]; audio.midPointSound = s[5]; audio.game5Bgm = s[6];
        });
        FrameDriver.Step();
        // Other scenes only get the Main Camera that AudioController looks up.
        SceneManager.sceneLoaded += (scene, mode) => FrameDriver.Build(scene.name == "TGame3" ? Layout : () => Make("Main Camera"));
        // The sceneLoaded handler is registered before this load, so this first TGame3 load
        // already runs Layout.
        SceneManager.Open("TGame3");
        FrameDriver.Step();
    }

    void Layout()
    {
        // Runs once per TGame3 load. Every panel except Home is created inactive through Panel.
        loads++;
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<Service>();
        GameObject manager = Make("Manager");
        manager.AddComponent<DelegateManager>();
        manager.AddComponent<DataManager>();
        manager.AddComponent<MyLanguageManager>();
        gm = Make<GameManager>("GameManager", manager.transform);

        mover = Make<Movement>("Parent");
        // The 10 here gives 10/60 = 1/6 of growth per frame, the basis of PerFrame. Changing it
        // would throw off every frame count computed by Hold.
        mover.scalingSpeed = 10;
        mover.playerMovementSpeed = 10;
        mover.player = player = Make("Player", mover.transform).transform;
        player.tag = "Player";
        player.gameObject.layer = 2; // Ignore Raycast: the base check under the hero sees through it
        // The facts treat this as the hero's screen position; T2 checks he is back at it after the
        // scroll.
        player.localPosition = new Vector3(0.7f, -5.2f, 0f);
        mover.playerCollider = player.gameObject.AddComponent<BoxCollider>();
        Rigidbody body = player.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        player.gameObject.AddComponent<PlayerMovement>();
        heroModels = new GameObject[3];
        for (int i = 0; i < 3; i++) (heroModels[i] = Make("Hero" + i, player)).AddComponent<Animator>();
        mover.stick = stick = Make("Stick", mover.transform).transform;
        // The stick's base is at x 1.5, the right edge of Pillar1, which spans -1.5 to 1.5.
        stick.localPosition = new Vector3(1.5f, -5.8f, 0f);
        stick.localEulerAngles = new Vector3(0f, 0f, 180f);
        // A zero y scale means each run starts with no stick. T2 checks it is back at 0 after a
        // crossing.
        stick.localScale = new Vector3(0.1f, 0f, 1f);
        Transform end = mover.stickEndPosition = Make("StickEnd", stick).transform;
        // The marker sits at 0.9 of the stick's length. Per frame that gives 1/6 × 0.9 = 0.15, the
        // PerFrame value, so 70 frames put the end 10.5 past the base, at x 12.
        end.localPosition = new Vector3(0f, -0.9f, 0f);
        end.localEulerAngles = new Vector3(0f, 0f, 180f); // its right points down once the stick lies
        // Pillar1 at x 0 is the stand the hero starts on. Pillar2 at x 12 is the one to reach, so
        // only its zones start active, and lastStandXPosition matches its x.
        a = Pillar("Pillar1", 0f, false);
        b = Pillar("Pillar2", 12f, true);
        gm.pillars.Add(a.transform);
        gm.pillars.Add(b.transform);
        gm.player = player;
        gm.lastStandXPosition = 12f;
        gm.pilar1StartCheryPos = a.transform.Find("CherryPos");
        gm.pilar2StartCheryPos = b.transform.Find("CherryPos");
        gm.pilarOneMidpoint = a.transform.Find("MidPoint").gameObject;
        gm.pilarOneOtherpointL = a.transform.Find("MidPointL").gameObject;
        gm.pilarOneOtherpointR = a.transform.Find("MidPointR").gameObject;
        gm.pilarTwoMidPoint = b.transform.Find("MidPoint").gameObject;
        gm.pilarTwoOtherpointL = b.transform.Find("MidPointL").gameObject;
        gm.pilarTwoOtherpointR = b.transform.Find("MidPointR").gameObject;
        // The prefab's clones show up as "Cherry(Clone)" under a stand in T3 and T4. Being a
        // trigger sphere, it is hit in the facts by sending OnTriggerEnter directly.
        gm.cherry = FrameDriver.Asset(() =>
        {
            GameObject c = new GameObject("Cherry");
            c.tag = "Cherry";
            c.AddComponent<SphereCollider>().isTrigger = true;
            c.AddComponent<Cherry>();
            return c;
        });
        GameObject left = Make("LeftSide");
        left.tag = "LeftSide";
        // At x -14 this trigger lies beyond where a scrolled-off stand ends up (-12 after one
        // scroll). MoveIn feeds it to the stand by message.
        left.transform.position = new Vector3(-14f, -6f, 0f);
        leftSide = left.AddComponent<BoxCollider>();
        leftSide.isTrigger = true;
        background = Make("Background");
        // With speed 0.5, T2 finds the background at x -6 after the parent has scrolled to -12,
        // half as far.
        background.AddComponent<LayerMovement>().speed = 0.5f;

        UIManager1 ui = Make<UIManager1>("UIManager");
        Transform anchor = Make("Anchor", Make("Camera", Make("UI Root").transform).transform).transform;
        GameObject homeGo = Make("Panel - Home", anchor);
        home = homeGo.AddComponent<HomePanelView>();
        home.parentObject = mover;
        home.gameManager = gm;
        home.sound = Make<UISprite>("Sound", homeGo.transform);
        home.hero = Make<UILabel>("Hero", homeGo.transform);
        home.shop = Make<UILabel>("Shop", homeGo.transform);
        // The GeneralFunction apple label is the Home panel's Apples label. T3 and T7 read the
        // apple count from it.
        Make<GeneralFunction>("GeneralFunction").appleLbl = homeApples = Make<UILabel>("Apples", homeGo.transform);

        GameObject ig = Panel("Panel - InGame", anchor);
        inGame = ig.AddComponent<InGameView>();
        inGame.score = Make<UILabel>("Score", Make<UIWidget>("ScoreBox", ig.transform).transform);
        inGame.apple = Make<UILabel>("Apple", Make<UIWidget>("AppleBox", ig.transform).transform);
        inGame.touch = Make<UITexture>("Touch", ig.transform);
        // Two one-pixel textures; T4 expects the touch hint to show index 1 while the stick grows
        // and index 0 afterwards.
        inGame.handPosition = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        inGame.homeButton = Make("Home", ig.transform);
        // Good, Great and Perfect start inactive, each with a 0.5 s upward tween. A landing
        // activates the one matching its score.
        inGame.good = Tween("Good", ig);
        inGame.great = Tween("Great", ig);
        inGame.perfect = Tween("Perfect", ig);

        ui.panelRelive = Panel("Panel - Relive", anchor);
        ui.panelRelive.AddComponent<RelivePanel>();
        GameObject op = Panel("Panel - GameOver", anchor);
        over = op.AddComponent<GameOverPanel>();
        over.score = Make<UILabel>("Score", op.transform);
        over.highScore = Make<UILabel>("Best", op.transform);
        over.ScoreTittle = Make<UILabel>("ScoreTitle", op.transform);
        over.BestTittle = Make<UILabel>("BestTitle", op.transform);
        over.GameOver = Make<UILabel>("Title", op.transform);
        over.Cm = Make("Cm", op.transform);
        over.Video = Make("Video", op.transform);
        GameObject hp = Panel("Panel - Hero", anchor);
        heroes = hp.AddComponent<HeroSelectionView>();
        heroes.players = heroModels;
        // Heroes 0, 1 and 2 cost 0, 100 and 300 apples. T6 can afford hero 1 with 100 apples; the
        // locked-hero fact cannot afford hero 2 with 50.
        heroes.playerPrice = new[] { 0, 100, 300 };
        heroes.leftArrow = Make("Left", hp.transform);
        heroes.rightArrow = Make("Right", hp.transform);
        heroes.lockParent = Make("Lock", hp.transform);
        heroes.playerPriceLabel = Make<UILabel>("Price", hp.transform);
        heroes.buy = Make<UILabel>("Buy", hp.transform);
        heroes.appleLabel = Make<UILabel>("Apples", hp.transform);
        GameObject sp = Panel("Panel - Shop", anchor);
        ui.panelShop = sp.AddComponent<UIPanel>();
        shop = sp.AddComponent<ShopPanel>();
        shop.ShopTittle = Make<UILabel>("Title", sp.transform);
        lang = Panel("Panel - Language", anchor);
        ui.Lang = lang.AddComponent<UIPanel>();
        lang.AddComponent<LanguageViewPanel>();
        // One ItemLanguage per DataManager.Language value, each named by that value, so T8 can
        // find the "ko" item.
        foreach (DataManager.Language l in Enum.GetValues(typeof(DataManager.Language)))
            Make<ItemLanguage>(l.ToString(), lang.transform).myLanguage = l;

        ui.panelHome = homeGo;
        ui.panelInGame = inGame;
        ui.panelGameOver = op;
        ui.panelHeroSelection = heroes;
        ui.parentObject = mover;
    }

    // A stand 3 wide whose top is at y -6, with its scoring zones on top (active on the stand to reach).
    Stand Pillar(string name, float x, bool target)
    {
        GameObject p = Make(name, mover.transform);
        p.tag = "Stand";
        // With a height of 10 centred at y -11, the top is at -6. A width of 3 makes Pillar2 at x
        // 12 span 10.5 to 13.5.
        p.transform.localPosition = new Vector3(x, -11f, 0f);
        p.transform.localScale = new Vector3(3f, 10f, 1f);
        p.AddComponent<BoxCollider>();
        Stand stand = p.AddComponent<Stand>();
        stand.parentObject = mover;
        stand.playerPosition = Make("PlayerPosition", p.transform).transform;
        // Child positions are scaled by the stand. (0.5, 0.52) lands on the right edge, 5.2 above
        // the centre, at world y -5.8 here.
        stand.playerPosition.localPosition = new Vector3(0.5f, 0.52f, 0f);
        Make("CherryPos", p.transform).transform.localPosition = new Vector3(-0.5f, 0.45f, 0f);
        // World widths: MidPoint is 0.3 wide and the MidPoint1 sides are 0.6 wide, centred 0.45 to
        // either side. For Pillar2 that gives 11.25–11.85, 11.85–12.15 and 12.15–12.75. The facts
        // expect 4 for the centre, 2 for a side and 1 for the bare stand.
        Zone(p, "MidPoint", "MidPoint", 0f, 0.1f, target);
        Zone(p, "MidPointL", "MidPoint1", -0.15f, 0.2f, target);
        Zone(p, "MidPointR", "MidPoint1", 0.15f, 0.2f, target);
        return stand;
    }

    static void Zone(GameObject stand, string name, string tag, float x, float width, bool active)
    {
        GameObject z = Make(name, stand.transform);
        z.tag = tag;
        // A local y of 0.505 puts the zone at world y -5.95, just above the stand top at -6, with
        // a height of 0.1.
        z.transform.localPosition = new Vector3(x, 0.505f, 0f);
        z.transform.localScale = new Vector3(width, 0.01f, 1f);
        z.AddComponent<BoxCollider>();
        z.SetActive(active);
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        // Starts inactive, so only the views' own handlers show a panel.
        go.SetActive(false);
        return go;
    }

    static TweenPosition Tween(string name, GameObject parent)
    {
        // Builds the tween on an inactive Panel, so the word stays hidden until a landing switches
        // it on.
        TweenPosition t = Panel(name, parent.transform).AddComponent<TweenPosition>();
        t.to = new Vector3(0f, 100f, 0f);
        t.duration = 0.5f;
        return t;
    }

    void Play()
    {
        home.OnPlay();
        // 0.6 s lets the start of play settle before the facts check the in-game state.
        FrameDriver.Run(0.6f);
    }

    // Holds the touch until the stick's end would reach tipX, then releases it.
    void Hold(float tipX)
    {
        FrameDriver.SetMouse(0, true);
        // Frame count = distance to the tip / 0.15. For Hold(12) from base 1.5, (12 - 1.5) / 0.15
        // = 70 frames. Math.Max keeps at least one held frame when the tip is at or behind the
        // base.
        FrameDriver.Steps(Math.Max(1, Mathf.RoundToInt((tipX - stick.position.x) / PerFrame)));
        FrameDriver.SetMouse(0, false);
        // The release only takes effect on a frame, hence the extra Step.
        FrameDriver.Step();
    }

    /// <summary>
    /// tipX equals the base, so the rounded count is 0 and Math.Max turns it into one held frame.
    /// </summary>
    void Tap() { Hold(stick.position.x); } // a one-frame touch

    // A crossing: the stick is laid, the hero walks over and the view scrolls back to him.
    void Cross(float tipX)
    {
        Hold(tipX);
        // 2.3 s covers the stick falling, the walk and the scroll back. T2 checks those after 0.35
        // s and a further 1.9 s.
        FrameDriver.Run(2.3f);
    }

    // The physics engine's part: the stand that scrolled off meets the LeftSide trigger; then it slides in.
    void MoveIn(Stand stand)
    {
        // Only the collider argument matters here; it is the LeftSide trigger, which the stand
        // would meet when scrolled off. The 1.1 s run then lets the stand slide to its new place.
        stand.SendMessage("OnTriggerEnter", leftSide);
        FrameDriver.Run(1.1f);
    }

    // A short stick: the hero walks to its end and falls.
    void Miss()
    {
        // 0.45 / 0.15 = 3 frames, a stick 0.5 long that ends well short of any next stand.
        Hold(stick.position.x + 0.45f);
        FrameDriver.Run(1.5f);
    }

    /// <summary>
    /// World x of a named child of the stand, such as a scoring zone, used as a Hold target.
    /// </summary>
    float X(Stand stand, string part) { return stand.transform.Find(part).position.x; }

    [Fact]
    public void T1_HomePanelTogglesSoundOpensItsPanelsAndPlays()
    {
        Open();
        // Fresh values: Sound sprite and PlayerPrefs Sound 1, and the menu words set by the
        // localisation code.
        Assert.Equal(("Sound", 1, "Hero", "Shop"), (home.sound.spriteName, PlayerPrefs.GetInt("Sound"), home.hero.text, home.shop.text));
        // One toggle mutes, saves 0 and stops the menu music; the second toggle restores all
        // three.
        home.OnSound();
        Assert.Equal(("mute", 0, false), (home.sound.spriteName, PlayerPrefs.GetInt("Sound"), audio.isSound));
        Assert.False(audio.menuMusic.isPlaying);
        home.OnSound();
        Assert.Equal(("Sound", 1, true), (home.sound.spriteName, PlayerPrefs.GetInt("Sound"), audio.isSound));
        Assert.True(audio.menuMusic.isPlaying);

        home.OnSelectHero();
        Assert.True(heroes.gameObject.activeSelf && !home.gameObject.activeSelf);
        heroes.OnBack();
        Assert.False(heroes.gameObject.activeSelf);
        home.OnInAppPurchase();
        Assert.True(shop.gameObject.activeSelf && !home.gameObject.activeSelf);
        Assert.Equal("Shop", shop.ShopTittle.text);
        shop.OnBack();
        // The language button's NGUI click targets are the two SetActive calls.
        lang.SetActive(true);
        home.gameObject.SetActive(false);
        lang.GetComponent<LanguageViewPanel>().OnBack();
        Assert.True(home.gameObject.activeSelf && !lang.activeSelf && !shop.gameObject.activeSelf);

        // Playing swaps Home for InGame, zeroes both counters and switches from menu music to game
        // sound.
        Play();
        Assert.True(inGame.gameObject.activeSelf && !home.gameObject.activeSelf && !inGame.touch.gameObject.activeSelf);
        Assert.Equal(("0", "0"), (inGame.score.text, inGame.apple.text));
        Assert.False(audio.menuMusic.isPlaying);
        Assert.True(audio.inGamePlaySound.isPlaying && mover.canPlay);
    }

    [Fact]
    public void T2_HeldStickLandsOnTheMidPointThenTheViewScrollsAndAMissFalls()
    {
        Open();
        Play();
        FrameDriver.SetMouse(0, true);
        // Held for exactly the 70 frames that Hold(12) would use, so the tip lands on Pillar2's
        // MidPoint.
        FrameDriver.Steps(70);
        // 70 frames × 1/6 = 11.667 length.
        Assert.True(Mathf.Abs(stick.localScale.y - 70 / 6f) < 1e-3f && audio.lineIncreaseSound.isPlaying);
        FrameDriver.SetMouse(0, false);
        FrameDriver.Run(0.35f);
        // After 0.35 s the stick lies flat, landing on the centre zone for 4 points and Perfect.
        Assert.Equal(90f, stick.eulerAngles.z, 2);
        Assert.Equal(("4", 4), (inGame.score.text, DataManager.score));
        Assert.True(inGame.perfect.gameObject.activeSelf && !inGame.great.gameObject.activeSelf && !inGame.good.gameObject.activeSelf);
        FrameDriver.Run(1.9f);
        // The parent scrolls back by the 12 between stands, so Pillar2 is now where Pillar1 was
        // and the hero is back at x 0.7.
        Assert.Equal(-12f, mover.transform.position.x, 3);
        Assert.True(Vector3.Distance(new Vector3(0.7f, -5.2f, 0f), player.position) < 1e-3f, "the hero is back at his screen place");
        Assert.Equal(-6f, background.transform.position.x, 3);
        Assert.Equal((1.5f, 0f), (stick.position.x, stick.localScale.y));
        // The zones have swapped: the scrolled-off Pillar1 becomes the next target once it moves
        // in.
        Assert.True(a.transform.Find("MidPoint").gameObject.activeSelf && !b.transform.Find("MidPoint").gameObject.activeSelf);

        MoveIn(a);
        // The stand that moves in gets a drawn x between 16 and 19 and a width between 3 and 4,
        // and lastStandXPosition follows it.
        Assert.InRange(gm.lastStandXPosition, 16f, 19f);
        Assert.Equal(gm.lastStandXPosition, a.transform.localPosition.x, 3);
        Assert.InRange(a.transform.localScale.x, 3f, 4f);

        Miss();
        Assert.False(mover.playerCollider.enabled);
        Assert.True(player.position.y < -5.3f, "the hero falls");
        Assert.True(audio.playerfall.isPlaying);
        // A miss lets the stick drop back from 90° to 0°, disables the hero's collider, and ends
        // the run with the score saved and an interstitial ad call.
        Assert.Equal(0f, stick.eulerAngles.z, 2);
        Assert.True(over.gameObject.activeSelf && !inGame.gameObject.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("lastSavedScore"));
        Assert.Contains(AndroidShell.Calls, c => c.Method == "show_Inter_Ad");

        // Each environment draw differs from the one before, and every environment comes up.
        gm.environments = new List<GameObject> { Make("Env0"), Make("Env1"), Make("Env2") };
        // Three bare objects serve as environments. Twelve draws must show every index and never
        // the same index twice in a row.
        int[] shown = new int[12];
        for (int i = 0; i < shown.Length; i++) { gm.SetRandomEnvironment(); shown[i] = gm.environments.FindIndex(e => e.activeSelf); }
        Assert.Equal(new[] { 0, 1, 2 }, shown.Distinct().OrderBy(n => n));
        for (int i = 1; i < shown.Length; i++) Assert.NotEqual(shown[i - 1], shown[i]);
    }

    [Fact]
    public void T3_CherryTakenUnderTheBridgeGivesTwoApples()
    {
        Open();
        Play();
        Cross(12f);
        UnityEngine.Random.InitState(2); // the next stand comes 7 ahead: its gap holds a cherry
        MoveIn(a);
        Transform cherry = a.transform.Find("Cherry(Clone)");
        Assert.NotNull(cherry);
        // The cherry lies in the gap, between the stick base at 1.5 and the new stand's left edge.
        Assert.InRange(cherry.position.x, 1.5f, a.transform.position.x - a.transform.lossyScale.x / 2);

        // Lays a stick to the new stand's centre; the hero then walks until he is past 1.7, onto
        // the stick.
        Hold(X(a, "MidPoint"));
        while (player.position.x < 1.7f) FrameDriver.Step();
        // A tap while walking puts the hero under the bridge at y -5.55, where he can take the
        // cherry.
        Tap();
        Assert.Equal(-5.55f, player.position.y, 3);
        cherry.SendMessage("OnTriggerEnter", mover.playerCollider);
        Assert.False(cherry.gameObject.activeSelf);
        Assert.True(audio.collectableSound.isPlaying);
        // A second tap brings him back on top before he reaches the stand.
        Tap();
        FrameDriver.Run(2f);
        // 8 = two centre landings of 4. The cherry's 2 apples show in the game label, the Home
        // label and GlobalValue.Apple.
        Assert.Equal(("8", "2", "2", 2), (inGame.score.text, inGame.apple.text, homeApples.text, GlobalValue.Apple));
        Assert.True(cherry == null, "the passed cherry is removed");
    }

    [Fact]
    public void T4_TutorialStickGrowsByItselfWithoutAScore()
    {
        Open();
        home.OnTutorial();
        FrameDriver.Run(0.5f);
        // The tutorial shows the touch hint and Home button and hides the score box.
        Assert.True(inGame.gameObject.activeSelf && inGame.touch.gameObject.activeSelf && inGame.homeButton.activeSelf);
        Assert.False(inGame.score.transform.parent.gameObject.activeSelf);
        Assert.Same(inGame.handPosition[1], inGame.touch.mainTexture);
        // With no touch at all, the stick grows to about 6 within 0.5 s and about 12 by 1.1 s.
        Assert.InRange(stick.localScale.y, 5.5f, 6.5f);
        FrameDriver.Run(0.6f);
        Assert.InRange(stick.localScale.y, 11.6f, 12.4f);
        Assert.Same(inGame.handPosition[0], inGame.touch.mainTexture);
        FrameDriver.Run(2f);
        Assert.Equal(-12f, mover.transform.position.x, 3);
        // canPlay stays false, so touches do not drive the tutorial.
        Assert.False(mover.canPlay);

        UnityEngine.Random.InitState(1); // the tutorial draws a cherry
        MoveIn(a);
        // In the tutorial the next stand comes at a fixed x of 24 with width 3, not the drawn
        // values of T2.
        Assert.Equal((24f, 3f), (gm.lastStandXPosition, a.transform.localScale.x));
        Assert.True(stick.localScale.y > 10f, "the next stick grows by itself");
        Transform cherry = a.transform.Find("Cherry(Clone)");
        cherry.SendMessage("OnTriggerEnter", mover.playerCollider);
        FrameDriver.Run(2.5f);
        // The tutorial cherry is taken, but GlobalValue.Apple stays 0.
        Assert.Equal((-24f, false, 0), (mover.transform.position.x, cherry.gameObject.activeSelf, GlobalValue.Apple));

        // Leaving the tutorial reloads TGame3, so loads becomes 2 and the score is 0.
        inGame.OnBack();
        FrameDriver.Step();
        Assert.Equal((2, 0), (loads, DataManager.score));
        Assert.True(home.gameObject.activeSelf);
    }

    [Fact]
    public void T5_GameOverShowsScoreAndBestReliveKeepsTheScoreRestartClearsIt()
    {
        Open();
        Play();
        Cross(12f);
        MoveIn(a);
        Miss();
        // The first run's 4 points become both the score and the best, saved as HighScore.
        Assert.Equal(("4", "4", 4), (over.score.text, over.highScore.text, PlayerPrefs.GetInt("HighScore")));
        Assert.Equal(("Score", "Best", "Game Over"), (over.ScoreTittle.text, over.BestTittle.text, over.GameOver.text));
        Assert.True(over.Video.activeSelf && over.Cm.activeSelf);

        // Relive calls the video ad with argument 17 and reloads the scene, starting the game
        // again with the score kept at 4.
        home.OnRelive();
        FrameDriver.Steps(2);
        Assert.Contains(AndroidShell.Calls, c => c.Method == "show_Inter_Video_Ad" && (int)c.Args[0] == 17);
        Assert.Equal(2, loads);
        Assert.True(inGame.gameObject.activeSelf && !home.gameObject.activeSelf);
        Assert.Equal(("4", 4), (inGame.score.text, DataManager.score));
        FrameDriver.Run(0.6f);
        Miss();
        // A second miss right away adds nothing, so the game-over score is still 4.
        Assert.Equal("4", over.score.text);

        // Restart also reloads (loads becomes 3) but clears the score.
        home.OnRestart();
        FrameDriver.Run(0.6f);
        Assert.Equal((3, "0", 0), (loads, inGame.score.text, DataManager.score));
        Assert.True(inGame.gameObject.activeSelf && mover.canPlay);
    }

    [Fact]
    public void T6_BoughtHeroIsChosenAndWalks()
    {
        // Seeds the apple count saved under "apple" before the scene reads it.
        PlayerPrefs.SetInt("apple", 100);
        Open();
        home.OnSelectHero();
        Assert.Equal(("Buy", "100"), (heroes.buy.text, heroes.appleLabel.text));
        Assert.Equal((false, false, true), (heroes.leftArrow.activeSelf, heroes.lockParent.activeSelf, heroModels[0].activeSelf));
        heroes.OnRightArrow();
        // Hero 1 is shown locked, with the left arrow now available.
        Assert.True(heroModels[1].activeSelf && !heroModels[0].activeSelf && heroes.lockParent.activeSelf && heroes.leftArrow.activeSelf);
        Assert.Equal("100", heroes.playerPriceLabel.text);
        heroes.OnBuyPlyer();
        // Buying spends all 100 apples and writes 0 to Player1. The facts read 0 as unlocked,
        // since Player2 stays 1 while locked.
        Assert.Equal(("0", 0, 0), (heroes.appleLabel.text, GlobalValue.Apple, PlayerPrefs.GetInt("Player1")));
        Assert.False(heroes.lockParent.activeSelf);
        heroes.OnBack();
        // Back saves the shown, now owned hero as Player 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Player"));
        Assert.True(home.gameObject.activeSelf);

        Play();
        Hold(12f);
        Assert.True(heroModels[1].GetComponent<Animator>().GetBool("canWalk"));
        // A reload keeps hero 1 as the one shown.
        SceneManager.LoadScene("TGame3");
        FrameDriver.Steps(2);
        Assert.True(heroModels[1].activeSelf && !heroModels[0].activeSelf);
    }

    [Fact]
    public void T7_ShopItemsAddTheirApples()
    {
        Open();
        home.OnInAppPurchase();
        shop.OnItem1Click();
        Assert.Equal((500, "500"), (GlobalValue.Apple, homeApples.text));
        shop.OnItem2Click();
        shop.OnItem3Click();
        shop.OnItem4Click();
        // The four items add 500, 1100, 3000 and 5000 apples, 9600 in total.
        Assert.Equal(500 + 1100 + 3000 + 5000, GlobalValue.Apple);
        shop.OnBack();
        Assert.True(home.gameObject.activeSelf && !shop.gameObject.activeSelf);
        Assert.Equal("9600", homeApples.text);
    }

    [Fact]
    public void T8_ChosenLanguageChangesTheMenuWordsAndIsSaved()
    {
        Open();
        lang.SetActive(true);
        home.gameObject.SetActive(false);
        // Picks the Korean item the way its NGUI click would.
        lang.transform.Find("ko").GetComponent<ItemLanguage>().OnClick();
        Assert.True(home.gameObject.activeSelf && !lang.activeSelf);
        Assert.Equal(("영웅", "상점"), (home.hero.text, home.shop.text));
        // The static menu words for score, best, game over and buy change along with the labels.
        Assert.Equal(("점수", "최고 기록", "게임 오버", "구매"), (DataManager.scoreTittle, DataManager.best, DataManager.gameOver, DataManager.buy));
        Assert.Equal("ko", PlayerPrefs.GetString("Language"));
        // Clearing the static hero word means the label after the reload must come from the saved
        // language.
        DataManager.hero = null;
        SceneManager.LoadScene("TGame3");
        FrameDriver.Step();
        Assert.Equal(("영웅", "ko"), (home.hero.text, DataManager.currentLanguage));
    }

    [Fact]
    public void StandEdgeScoresOneAndTheMidPointSideTwo()
    {
        Open();
        Play();
        Cross(11f);
        Assert.Equal(("1", true), (inGame.score.text, inGame.good.gameObject.activeSelf));
        MoveIn(a);
        Cross(X(a, "MidPointR"));
        Assert.Equal(("3", true), (inGame.score.text, inGame.great.gameObject.activeSelf));
    }

    [Fact]
    public void StickPastTheStandOrAFlippedHeroRunningIntoItEndsTheRun()
    {
        Open();
        Play();
        // A stick reaching 14 passes the stand's right edge, so the hero walks off it and falls
        // without scoring.
        Cross(14f); // the stand ends at 13.5
        Assert.True(over.gameObject.activeSelf && player.position.x > 13.5f && player.position.y < -5.2f);
        Assert.Equal("0", over.score.text);

        home.OnRestart();
        FrameDriver.Run(0.6f);
        // After a restart, lays a stick to 12. The next steps walk the hero onto it, flip him
        // under with a tap, and walk him to 10.3, near Pillar2's left edge at 10.5.
        Hold(12f);
        while (player.position.x < 1.7f) FrameDriver.Step();
        Tap();
        while (player.position.x < 10.3f) FrameDriver.Step();
        // Sends the contact the physics engine would report when the flipped hero runs into the
        // stand's side: movement stops short of 10.5 and the run ends.
        player.SendMessage("OnTriggerEnter", b.GetComponent<BoxCollider>());
        FrameDriver.Run(1f);
        Assert.True(gm.stopMovement && over.gameObject.activeSelf && player.position.x < 10.5f);
    }

    [Fact]
    public void ReliveWithoutVideoPaysTwoHundredCoinsOrShowsAToast()
    {
        // "0" turns off the video relive, so relive charges coins instead.
        AndroidShell.ShowVideoButton = "0";
        PlayerPrefs.SetInt("Coin", 250);
        Open();
        Play();
        Cross(12f);
        MoveIn(a);
        Miss();
        home.OnRelive();
        FrameDriver.Steps(2);
        // Relive reloads and takes 200 coins: 250 - 200 = 50, with the score of 4 kept.
        Assert.Equal((2, 50, "4"), (loads, PlayerPrefs.GetInt("Coin"), inGame.score.text));
        FrameDriver.Run(0.6f);
        Miss();
        home.OnRelive();
        FrameDriver.Step();
        // With only 50 coins, relive neither reloads nor spends anything; the game-over panel
        // stays and the toast text is shown.
        Assert.Equal((2, 50, true), (loads, PlayerPrefs.GetInt("Coin"), over.gameObject.activeSelf));
        Assert.Contains(AndroidShell.Calls, c => c.Method == "showToast" && (string)c.Args[0] == "金币不足");
    }

    [Fact]
    public void LockedHeroStaysLockedWithoutApplesAndBackReturnsToTheSavedHeroAndItsArrows()
    {
        PlayerPrefs.SetInt("apple", 50);
        Open();
        home.OnSelectHero();
        heroes.OnRightArrow();
        // Two right arrows reach hero 2, the last hero, so the right arrow hides.
        heroes.OnRightArrow();
        Assert.False(heroes.rightArrow.activeSelf);
        // 50 apples are below hero 2's price of 300: a toast is shown, nothing is spent and
        // Player2 stays locked.
        heroes.OnBuyPlyer();
        Assert.Contains(AndroidShell.Calls, c => c.Method == "showToast" && (string)c.Args[0] == "苹果不足！");
        Assert.Equal((50, 1, true), (GlobalValue.Apple, PlayerPrefs.GetInt("Player2"), heroes.lockParent.activeSelf));
        heroes.OnBack();
        // Back goes to the saved hero 0 instead of the locked one shown, and its Animator becomes
        // the mover's.
        Assert.Equal((0, true, false), (PlayerPrefs.GetInt("Player"), heroModels[0].activeSelf, heroModels[2].activeSelf));
        Assert.Same(heroModels[0].GetComponent<Animator>(), mover.playerAnimation);
        home.OnSelectHero(); // reopened on the saved hero, the way right is open again
        Assert.Equal((false, true), (heroes.leftArrow.activeSelf, heroes.rightArrow.activeSelf));
    }

    [Fact]
    public void BackButtonAndEscapeLeaveForTheMainMenuWhereTheMenuMusicStops()
    {
        // With Sound saved as 1, the menu music plays when the scene opens.
        PlayerPrefs.SetInt("Sound", 1);
        Open();
        Assert.True(audio.menuMusic.isPlaying);
        home.OnBack();
        FrameDriver.Steps(2);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // The AudioController outlives the scene change but its menu music has stopped.
        Assert.True(audio != null && !audio.menuMusic.isPlaying);
        SceneManager.LoadScene("TGame3");
        FrameDriver.Steps(2);
        // Escape from a reloaded TGame3 also leads to MainMenu. loads is 2 because the handler
        // counts only TGame3 loads.
        FrameDriver.SetKey(KeyCode.Escape, true);
        FrameDriver.Steps(2);
        Assert.Equal(("MainMenu", 2), (SceneManager.GetActiveScene().name, loads));
    }
}
