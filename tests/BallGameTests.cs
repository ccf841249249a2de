/*
 * Builds the brick-and-balls scene in code and plays it frame by frame. Open registers the
 * prefabs, opens scene Ball, lets Layout create its objects and steps once; the tests then press
 * and drag the mouse, click buttons through the buttons table, and assert on the game's state,
 * texts, rows and saved PlayerPrefs. The stub physics moves bodies without collisions, so Hit,
 * Touch and Bounce send the contact messages and reflect velocities themselves, and Fly bounces
 * balls off the walls by position. Layout fills the wall, text and button fields that the helpers
 * read, so every test calls Open (or Start) first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.FrameDriver;
using GameState = BGameManager.GameState;

// B1-B7: the brick-and-balls game (scene Ball), laid out as the scene and its prefabs hold it.
public class BallGameTests : World
{
    /// <summary>
    /// Pressing here maps to the camera's own x and y, since ScreenToWorldPoint measures from the
    /// screen centre; B1's TouchPoint check relies on this.
    /// </summary>
    static readonly Vector2 Centre = new Vector2(540, 960);
    /// <summary>
    /// Square goes on every row-object prefab and Dot on the ball and the shop skins; a
    /// SpriteRenderer's bounds take their size from its sprite.
    /// </summary>
    static readonly Sprite Square = Sprite.Create("square", 1.2f, 1.2f), Dot = Sprite.Create("dot", 0.3f, 0.3f);
    /// <summary>
    /// Filled by Button during Layout and read by Click and Shown. Names must differ across panels,
    /// because a repeated name replaces the earlier button.
    /// </summary>
    readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Set by Layout. The walls are the contact targets for Bounce and Fly, and bound is the
    /// game-over trigger that Cross touches.
    /// </summary>
    GameObject upperWall, leftWall, rightWall, bound;
    /// <summary>
    /// Set by Layout: the in-game score, coin and best texts, and the game-over score and best
    /// texts; B5 compares four of them.
    /// </summary>
    Text coinText, scoreText, bestText, overScore, overHigh;
    /// <summary>
    /// The character's ball-count label, such as "x2" while balls are still waiting to be shot
    /// (B1).
    /// </summary>
    TextMesh ballsText;

    /// <summary>
    /// xUnit makes a new instance for each test, but static fields outlive it. The saved score
    /// indexes, Service's fields and the recorded URLs are therefore set again here; B7 expects
    /// OpenedUrls to hold only the Rate link.
    /// </summary>
    public BallGameTests()
    {
        BGameOverGUI.ScoreIndex = BGameOverGUI.HighScoreIndex = 0;
        Service.order_num1 = 99;
        Service.UnityEditor = false;
        Application.OpenedUrls.Clear();
    }

    /// <summary>
    /// Runs the listeners directly, whether or not the button is shown or interactable; use Shown
    /// to check visibility.
    /// </summary>
    void Click(string name) { buttons[name].onClick.Invoke(); }

    // The names of the panels that BGUIManager shows.
    static string Showing()
    {
        // InGameGUI is not one of these five, so the result is the empty string during play. When
        // several panels are shown, they are joined by commas in this fixed order.
        BGUIManager g = BGUIManager.instance;
        return string.Join(",", new[] { g.mainMenuGUI, g.gameOverGUI, g.oneMoreChanceGUI, g.shopGUI, g.pauseGUI }.Where(p => p.activeSelf).Select(p => p.name));
    }

    /// <summary>
    /// Reads activeSelf only, so a button under a hidden panel counts as shown if its own object is
    /// active.
    /// </summary>
    bool Shown(string name) { return buttons[name].gameObject.activeSelf; }

    /// <summary>
    /// Returns the button's object so that Layout can hand it to game fields such as
    /// BShopGUI.unlockButton, whose showing Shown then reads.
    /// </summary>
    GameObject Button(Component parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        buttons[name] = Make<Button>(name, parent.transform);
        buttons[name].onClick.AddListener(onClick);
        return buttons[name].gameObject;
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<RectTransform>();
        // Only the main-menu and in-game panels start active.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The tag is set before parts runs, so the parts callback can read go.tag; Prefabs uses this
    /// to give bricks solid colliders.
    /// </summary>
    static void Prefab(string name, System.Action<GameObject> parts, string tag = "Untagged")
    {
        Resources.Add(name, FrameDriver.Asset(() =>
        {
            GameObject root = new GameObject(name) { tag = tag };
            parts(root);
            return root;
        }));
    }

    // The row objects: sprite, collider (a trigger but for bricks), their part (lasers with their sprite) and RowObject.
    static void Prefabs()
    {
        Prefab("Row", go => go.AddComponent<Row>());
        // Brick and HalfBrick end in "Brick" and get that tag, so only those two have solid
        // colliders; the rest are triggers.
        foreach (string name in new[] { "Brick", "HalfBrick", "PlusBonus", "HorizontalBonus", "VerticalBonus", "BounceBonus", "Coin" })
            Prefab(name, go =>
            {
                go.AddComponent<SpriteRenderer>().sprite = Square;
                go.AddComponent<BoxCollider2D>().isTrigger = go.tag != "Brick";
                // The name test matches HorizontalBonus and VerticalBonus only, and gives each a
                // LaserEffect with a child Laser sprite.
                if (name.EndsWith("alBonus")) go.AddComponent<LaserEffect>().laserSprite = Make<SpriteRenderer>("Laser", go.transform);
                // The component type is looked up by name in the game's assembly with "Half"
                // removed, so HalfBrick also gets a Brick; only bricks take the sprite and
                // life-text wiring.
                if (go.AddComponent(typeof(Brick).Assembly.GetType(name.Replace("Half", ""))) is Brick brick)
                {
                    brick.spriteRenderer = go.GetComponent<SpriteRenderer>();
                    brick.lifeText = Make<TextMesh>("Life", go.transform);
                }
                go.AddComponent<RowObject>();
            }, name.EndsWith("Brick") ? "Brick" : "Untagged");
        Prefab("CoinPlus1", go => { go.AddComponent<TextMesh>(); go.AddComponent<CoinPlus1>().destroyTime = 1; });
        Prefab("BallPlus1", go => { go.AddComponent<TextMesh>(); go.AddComponent<BallPlus1>().destroyTime = 1; });
        Prefab("hitParticle", go => go.AddComponent<HitParticle>().time = 0.5f);
    }

    /// <summary>
    /// Walls are only placed and scaled. Nothing in the stub physics collides with them, so Fly
    /// reflects balls by position.
    /// </summary>
    static GameObject Wall(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(w, h, 1);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    // Opens scene Ball: walls 5.5 wide (seven 0.73 bricks a row), the launcher at y -4, the camera
    // 10 high over 1920 pixels; the shop's three skins cost 0 (the default), 20 and 40 special points.
    void Open()
    {
        Prefabs();
        // SceneManager.Open first destroys the previous scene's root objects; Layout then builds
        // this scene, and one Step runs its first frame.
        SceneManager.Open("Ball");
        FrameDriver.Build(Layout);
        Step();
    }

    void Layout()
    {
        // The camera keeps the default orthographicSize of 5 at the origin, so 10 world units span
        // Screen.height and the screen centre maps to (0, 0).
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Service service = cam.AddComponent<Service>();

        // The shooter updates before the drag readers, so on the release frame it still sees the arrow shown.
        GameObject game = Make("Game");
        game.AddComponent<ShootHandler>();
        game.AddComponent<ScoreHandler>();
        BColorsManager colors = game.AddComponent<BColorsManager>();
        colors.brickColorOnMaxLife = Color.red;
        colors.brickColorOnMinLife = Color.yellow;
        SoundsManager sounds = game.AddComponent<SoundsManager>();
        // Each public AudioSource field of SoundsManager gets its own child source named after it.
        // These have no clip, so a source that was played stays isPlaying until Stop, which B3, B5
        // and B7 rely on.
        foreach (var f in typeof(SoundsManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(sounds, Make<AudioSource>(f.Name, game.transform));
        game.AddComponent<StuckFixer>();
        game.AddComponent<RateManager>().androidAppStoreUrl = "market://details?id=ball";
        BBackManager backManager = game.AddComponent<BBackManager>();

        GameObject bounds = Make("GameBounds");
        bounds.tag = "GameBounds";
        BGameBounds gameBounds = bounds.AddComponent<BGameBounds>();
        // The side walls at x ±3 are 0.5 wide, so their inner faces are at ±2.75, 5.5 apart. The
        // upper wall's inner face is at 4.25 and the bottom's at -4.5; Fly's ±2.6 and 4.1 limits
        // lie just inside them.
        gameBounds.leftBound = leftWall = Wall("Left", bounds.transform, -3, 0, 0.5f, 10);
        gameBounds.rightBound = rightWall = Wall("Right", bounds.transform, 3, 0, 0.5f, 10);
        gameBounds.uppderBound = upperWall = Wall("Upper", bounds.transform, 0, 4.5f, 6, 0.5f);
        (gameBounds.bottomBound = Wall("Bottom", bounds.transform, 0, -4.75f, 6, 0.5f)).AddComponent<BottomBound>();
        // The game-over bound has no parent, so it is a root object of the scene; Cross sends
        // trigger messages to it.
        bound = Wall("GameOverBound", null, 0, -3.4f, 6, 0.1f);
        bound.AddComponent<BGameOverBound>();

        // RowsGenerator and RowsManager share one object. Rows() reads the manager's list, whose
        // last entry B2 shows to be the newest row, at the top.
        Make<RowsGenerator>("Rows").gameObject.AddComponent<RowsManager>();
        Make<BallsContainer>("BallsContainer");
        Make<GraphicEffectsContainer>("GraphicEffectsContainer");

        Make<DragHandler>("DragHandler");
        Transform pointer = Make<Pointer>("Pointer").transform;
        pointer.position = new Vector3(0, -4, 0);
        // The arrow and the help line are children of the pointer, so they turn with the pointer's
        // z rotation that B1 checks; B2 reads the Line sprite's alpha.
        Make<SpriteRenderer>("Arrow", pointer).gameObject.AddComponent<Arrow>();
        Make<SpriteRenderer>("Line", Make<HelpLine>("HelpLine", pointer).transform);
        Make<TouchPoint>("TouchPoint").transform.localScale = new Vector3(0.5f, 0.5f, 1);

        Transform character = Make<Character>("Character").transform;
        // Character and pointer both start at (0, -4); B2 shows both move to the x where the first
        // ball lands.
        character.position = new Vector3(0, -4, 0);
        GameObject ball = Make("Ball", Make<MainBall>("MainBall", character).transform);
        ball.tag = "Ball";
        ball.AddComponent<Ball>();
        GameObject body = Make("Body", ball.transform);
        // A gravityScale of 0 makes the stub's Move add no gravity, so a shot ball flies straight
        // at its launch speed until Bounce changes it.
        body.AddComponent<Rigidbody2D>().gravityScale = 0;
        // The collider and skin sit on Body, the object the rigidbody moves. Hit targets Body, At
        // reads its position, and B6 checks that the skin follows it.
        body.AddComponent<Collider2D>();
        body.AddComponent<BallCollisionListener>();
        Make<BallSprite>("Skin", body.transform).gameObject.AddComponent<SpriteRenderer>().sprite = Dot;
        ballsText = Make<TextMesh>("AvailableBalls", character);
        ballsText.gameObject.AddComponent<AvailableBallsText>();

        Transform shopBalls = Make<ShopBallsContainer>("ShopBallsContainer").transform;
        BShopHandler shopHandler = Make<BShopHandler>("ShopHandler");
        // Select's index names the items Skin1 to Skin3, with prices 0, 20 and 40; only Skin1 is
        // unlocked by default, and it starts in use.
        shopHandler.shopItems = new[] { 0, 20, 40 }.Select((price, i) =>
        {
            BShopItem item = Make<SpriteRenderer>("Skin" + (i + 1), shopBalls).gameObject.AddComponent<BShopItem>();
            item.GetComponent<SpriteRenderer>().sprite = Dot;
            item.gameObject.AddComponent<BallSprite>();
            item.price = price;
            item.unlockedByDefault = i == 0;
            return item;
        }).ToList();
        shopHandler.shopItemToUse = shopHandler.shopItems[0];
        // The shop camera starts disabled; B7 checks that opening the shop enables it and Back
        // disables it again.
        Make<BShopCamera>("ShopCamera").gameObject.AddComponent<Camera>().enabled = false;

        GameObject guis = Make("GUIs");
        BGUIManager gui = guis.AddComponent<BGUIManager>();
        BMainMenuGUI menu = (gui.mainMenuGUI = Panel("MainMenuGUI", guis.transform, true)).AddComponent<BMainMenuGUI>();
        Button(menu, "Play", menu.OnPlayButtonClick);
        Button(menu, "Shop", menu.OnShopButtonClick);
        Button(menu, "Rate", menu.OnRateButtonClick);

        // The in-game panel is not given to BGUIManager, so Showing never lists it.
        BInGameGUI inGameGui = Panel("InGameGUI", guis.transform, true).AddComponent<BInGameGUI>();
        Button(inGameGui, "Pause", inGameGui.OnPauseButtonClick);
        // Back sits on the in-game panel but calls BBackManager, which B7 shows loads scene
        // Mainmenu.
        Button(inGameGui, "Back", backManager.OnBackBtnClick);
        (scoreText = Make<Text>("Score", inGameGui.transform)).gameObject.AddComponent<ScoreText>();
        (coinText = Make<Text>("Coins", inGameGui.transform)).gameObject.AddComponent<CoinText>();
        (bestText = Make<Text>("Best", inGameGui.transform)).gameObject.AddComponent<HighScoreText>();

        OneMoreChanceGUI chance = (gui.oneMoreChanceGUI = Panel("OneMoreChanceGUI", guis.transform, false)).AddComponent<OneMoreChanceGUI>();
        // The video relife reaches the Android shell with 12 as its first argument (asserted in
        // B5); the shop's video button passes 14.
        GameObject videoRelife = Button(chance, "VideoRelife", () => service.CallVideo(12));
        GameObject coinRelife = Button(chance, "CoinRelife", chance.OnOneMoreChanceButtonClick);

        BGameOverGUI over = (gui.gameOverGUI = Panel("GameOverGUI", guis.transform, false)).AddComponent<BGameOverGUI>();
        over.maincamera = service;
        over.scoreText = overScore = Make<Text>("Score", over.transform);
        over.highScoreText = overHigh = Make<Text>("HighScore", over.transform);
        Button(over, "PlayAgain", over.OnPlayButtonClick);

        BShopGUI shopGui = (gui.shopGUI = Panel("ShopGUI", guis.transform, false)).AddComponent<BShopGUI>();
        shopGui.selectedItemPriceText = Make<Text>("Price", shopGui.transform);
        shopHandler.priceText = Make<Text>("Label", shopGui.transform);
        Button(shopGui, "Left", shopHandler.scrollLeft);
        Button(shopGui, "Right", shopHandler.scrollRight);
        // The shop receives the Unlock, ShopPlay and ShopVideo objects themselves; B6 checks
        // through Shown that Unlock and ShopPlay swap after a purchase.
        shopGui.unlockButton = Button(shopGui, "Unlock", shopGui.onUnlockButtonClick);
        shopGui.playButton = Button(shopGui, "ShopPlay", shopGui.onPlayButtonClick);
        shopGui.ShopVideoBtn = Button(shopGui, "ShopVideo", () => service.CallVideo(14));
        Button(shopGui, "ShopBack", shopGui.OnBackButtonClick);
        // The pause panel has no component of its own; Resume calls BGUIManager.ClosePauseGUI.
        gui.pauseGUI = Panel("PauseGUI", guis.transform, false);
        Button(gui.pauseGUI.transform, "Resume", gui.ClosePauseGUI);

        BGameManager gm = Make<BGameManager>("GameManager");
        gm.hideHelpLineAfterXScore = 10;
        gm.maincamera = service;
        // The comment and video objects sit under the game-over panel. Both relife buttons are
        // handed over; the last-but-one test shows only CoinRelife when ShowVideoButton is "0".
        gm.comment = Make("Comment", over.transform);
        gm.video = Make("Video", over.transform);
        gm.VideoRelife = videoRelife;
        gm.CoinRelife = coinRelife;
    }

    static GameState State { get { return BGameManager.instance.gameState; } }

    /// <summary>
    /// The ball waiting on the launcher, not one in flight.
    /// </summary>
    static Ball SceneBall { get { return MainBall.instance.GetComponentInChildren<Ball>(); } }

    /// <summary>
    /// The Body's position, since the rigidbody moves Body rather than the Ball object.
    /// </summary>
    static Vector2 At(Ball ball) { return ball.rigidBody.transform.position; }

    /// <summary>
    /// The shop's currency; B6 shows that the coin text displays it rather than the Coin key.
    /// </summary>
    static int Points { get { return PlayerPrefs.GetInt("SPECIALPOINTS"); } }

    static Ball[] Flying() { return BallsContainer.instance.GetComponentsInChildren<Ball>(); }

    static Row[] Rows() { return RowsManager.instance.rows.ToArray(); }

    static Brick[] Bricks(Row row) { return row.rowObjects.Where(o => o.brickComponent != null).Select(o => o.brickComponent).ToArray(); }

    /// <summary>
    /// Slot 0 is at x -2.3357, and each next slot is 0.7786 further right, so slot 3 is at about 0
    /// and slot 6 at about 2.34. Single throws unless exactly one object lies within 0.01.
    /// </summary>
    static RowObject Slot(Row row, int slot) { return row.rowObjects.Single(o => Mathf.Abs(o.transform.position.x + 2.3357f - 0.7786f * slot) < 0.01f); }

    /// <summary>
    /// The mouse is set before Step, so the game reads it on that frame.
    /// </summary>
    static void Frame(Vector2 mouse, bool held)
    {
        SetMousePosition(mouse);
        SetMouse(0, held);
        Step();
    }

    // Presses at the screen centre, drags by (dx, dy) pixels and releases, a frame each.
    static void Shoot(float dx, float dy = -200)
    {
        Frame(Centre, true);
        Frame(new Vector2(540 + dx, 960 + dy), true);
        Frame(new Vector2(540 + dx, 960 + dy), false);
    }

    // The physics engine's part: the contact messages (the ball's collider sits on its body) and the bounce.
    static void Hit(Component target, Component other) { target.SendMessage("OnCollisionEnter2D", new Collision2D((other is Ball b ? b.rigidBody : other).gameObject)); }

    /// <summary>
    /// Unlike Hit, a ball arrives as its childCollider, and any other component as its own
    /// Collider2D.
    /// </summary>
    static void Touch(Component target, Component other) { target.SendMessage("OnTriggerEnter2D", other is Ball b ? b.childCollider : other.GetComponent<Collider2D>()); }

    // A row object's (or ball's) collider enters the game-over bound's trigger.
    void Cross(Component other) { Touch(bound.transform, other); }

    /// <summary>
    /// The contact message goes first, at the incoming velocity, and normal must be unit length. A
    /// ball at (0.84, 7.96) hitting the upper wall with normal (0, -1) leaves at (0.84, -7.96).
    /// </summary>
    static void Bounce(Ball ball, GameObject other, Vector2 normal)
    {
        Hit(ball.rigidBody, other.transform);
        Vector2 v = ball.rigidBody.velocity;
        ball.rigidBody.velocity = v - 2 * Vector2.Dot(v, normal) * normal;
    }

    // Runs frames until every ball is back, bouncing them off the walls, then lets the new row settle.
    void Fly()
    {
        // Runs at most 600 frames and stops as soon as the container is empty; the assert below
        // fails if a ball is still out.
        for (int i = 0; i < 600 && BallsContainer.instance.childCount() > 0; i++)
        {
            foreach (Ball b in Flying())
            {
                Vector2 p = At(b), v = b.rigidBody.velocity;
                // A ball is reflected only while it moves toward the wall, so one still past a
                // limit after bouncing is not flipped back.
                if (p.y > 4.1f && v.y > 0) Bounce(b, upperWall, Vector2.down);
                if (p.x < -2.6f && v.x < 0) Bounce(b, leftWall, Vector2.right);
                if (p.x > 2.6f && v.x > 0) Bounce(b, rightWall, Vector2.left);
            }
            Step();
        }
        Assert.Equal(0, BallsContainer.instance.childCount());
        Run(1);
    }

    void Turn()
    {
        // Shoot(0) drags straight down, so the balls go straight up, bounce off the upper wall in
        // Fly and come back.
        Shoot(0);
        Fly();
    }

    void Start(int turns = 0)
    {
        Open();
        Click("Play");
        // Run(1) lets the first row appear before any shot; turns then plays that many straight-up
        // turns.
        Run(1);
        for (int i = 0; i < turns; i++) Turn();
    }

    [Fact]
    public void B1_DragDownAimsAndReleaseShootsTheBalls()
    {
        Start();
        // Three balls, so the volley below releases them 0.1 s apart.
        ShootHandler.instance.ammos = 3;
        Frame(Centre, true);
        Frame(new Vector2(520, 760), true);
        Assert.True(Arrow.instance.isShowing);
        Assert.Equal(6f, Pointer.instance.transform.eulerAngles.z, 3);
        // The drag from (540, 960) to (520, 760) is sqrt(20² + 200²) ≈ 201 pixels, so the help
        // line's x scale is about 20.1.
        Assert.Equal(0.1f * Vector2.Distance(Centre, new Vector2(520, 760)), HelpLine.instance.transform.localScale.x, 4);
        // The 20- and 200-pixel offsets times 10/1920 world units per pixel put the touch point at
        // about (-0.104, -1.042).
        Assert.True(Vector2.Distance(new Vector2(-20, -200) * 10f / 1920, TouchPoint.instance.transform.position) < 1e-4f);
        Frame(new Vector2(220, 760), true);
        Assert.Equal(6f, Pointer.instance.transform.eulerAngles.z, 3);
        Run(0.6f);
        Assert.Equal(Vector2.one, (Vector2)Arrow.instance.transform.localScale);

        Frame(new Vector2(220, 760), false);
        // Release sends the first ball at once, and the label counts the two still waiting.
        Assert.Equal((1, "x2"), (Flying().Length, ballsText.text));
        for (int n = 2; n <= 3; n++)
        {
            Run(0.1f);
            Assert.Equal(n, Flying().Length);
            Step();
            Assert.Equal("x" + (3 - n), ballsText.text);
        }
        // Rotating up by 6 degrees and scaling by 8 gives about (-0.84, 7.96), so a drag left of
        // the press aims left.
        Vector2 aim = Quaternion.Euler(0, 0, 6) * Vector2.up * 8;
        Assert.All(Flying(), b => Assert.True(Vector2.Distance(aim, b.rigidBody.velocity) < 1e-3f));
        Run(0.1f);
        // After the last ball leaves, the launcher ball hides and shooting ends.
        Assert.False(MainBall.instance.gameObject.activeSelf || ShootHandler.instance.isShooting);

        // Back while the label is still collapsing: it grows back whole and shows the ammo again.
        foreach (Ball b in Flying()) Bounce(b, upperWall, Vector2.down);
        Run(2);
        Assert.Equal((0, "x3"), (Flying().Length, ballsText.text));
        Assert.Equal(Vector2.one, (Vector2)ballsText.transform.localScale);
    }

    [Fact]
    public void B2_WhenAllBallsAreBackANewRowComesAndTheRowsMoveDown()
    {
        Start();
        Row first = Rows()[0];
        Brick brick = Bricks(first)[0];
        float y = first.transform.position.y;
        SpriteRenderer line = HelpLine.instance.GetComponentInChildren<SpriteRenderer>();
        // At the start the score is 1, and the first row's brick has the max-life colour, red.
        Assert.Equal((1, Color.red), (ScoreHandler.instance.score, brick.spriteRenderer.color));
        // The help line is at alpha 0.9 with score 1, and at 0.8 with score 2 (below).
        Assert.Equal(0.9f, line.color.a, 4);

        Shoot(-20);
        Ball ball = Flying()[0];
        Run(1.2f);
        Bounce(ball, upperWall, Vector2.down);
        // Steps for at most 200 frames, until the ball drops below the launcher's y of -4.
        for (int i = 0; i < 200 && At(ball).y >= -4; i++) Step();
        float landing = At(ball).x;
        Assert.True(landing < -1f, "the ball flew left: " + landing);
        Run(0.5f);
        // The pointer and the character both move to the first ball's landing x; the landed ball
        // is destroyed, and the launcher ball shows again.
        Assert.Equal((landing, landing), (Pointer.instance.transform.position.x, Character.instance.transform.position.x));
        Assert.True(ball == null && MainBall.instance.gameObject.activeSelf);

        Run(1);
        Assert.Equal(2, Rows().Length);
        // The older row moves down by one brick side plus 0.05, and the new row takes its old
        // height.
        Assert.Equal(y - RowsGenerator.instance.brickSideSize() - 0.05f, first.transform.position.y, 4);
        Assert.Equal(y, Rows()[1].transform.position.y, 4);
        // The score rises to 2, and the same brick now shows the min-life colour, yellow.
        Assert.Equal((2, Color.yellow), (ScoreHandler.instance.score, brick.spriteRenderer.color));
        Assert.Equal(0.8f, line.color.a, 4);
    }

    [Fact]
    public void B3_EachHitCostsALifeAndABrokenBrickLeavesItsRow()
    {
        Start(1);
        UnityEngine.Random.InitState(248); // the generator's next row: bricks in slots 1 and 3 only
        Turn();
        // Start(1) and this Turn leave three rows; index 2 is the newest.
        Row row = Rows()[2];
        Brick[] bricks = Bricks(row);
        Assert.Equal(2, row.rowObjects.Count);
        Assert.All(bricks, b => Assert.Equal("3", b.lifeText.text));

        Shoot(0);
        Ball ball = Flying()[0];
        Hit(bricks[0], ball);
        // The Lerp factor is 2/3 - 1/3 = 1/3, a third of the way from yellow to red. The text
        // takes this colour at once, and the sprite takes it after 0.15 s.
        Color target = Color.Lerp(Color.yellow, Color.red, 2f / 3 - 1f / 3);
        Assert.Equal(("2", target), (bricks[0].lifeText.text, bricks[0].lifeText.color));
        Assert.True(SoundsManager.instance.brickHitAudio.isPlaying);
        Run(0.15f);
        Assert.Equal(target, bricks[0].spriteRenderer.color);

        Hit(bricks[0], ball);
        Hit(bricks[0], ball);
        // Three hits on this brick so far give a ScoreIndex of 3.
        Assert.Equal(3, BGameOverGUI.ScoreIndex);
        // Three frames let the broken brick be destroyed and leave one hit particle under the
        // effects container.
        Steps(3);
        Assert.True(bricks[0] == null);
        Assert.Single(row.rowObjects);
        Assert.Single(GraphicEffectsContainer.instance.GetComponentsInChildren<HitParticle>());

        for (int i = 0; i < 3; i++) Hit(bricks[1], ball);
        Steps(3);
        // Breaking the row's last brick destroys the row, leaving two.
        Assert.True(row == null);
        Assert.Equal(2, Rows().Length);
    }

    [Fact]
    public void B4_BonusesAddBallsAndPointsFireLasersBounceAndUnstick()
    {
        Start();
        UnityEngine.Random.InitState(9175); // the next row: bounce, vertical, coin, horizontal, brick, brick, plus
        Turn();
        Row low = Rows()[0], top = Rows()[1];
        Shoot(0);
        Ball ball = Flying()[0];
        // Touching the plus (slot 6) and the coin (slot 2) raises ammo to 2 and points to 1, drops
        // the row from 7 objects to 5, and adds two effects.
        Touch(Slot(top, 6), ball);
        Touch(Slot(top, 2), ball);
        Step();
        Assert.Equal((2, 1, 5, 2), (ShootHandler.instance.ammos, Points, top.rowObjects.Count, GraphicEffectsContainer.instance.transform.childCount));

        HorizontalBonus horizontal = Slot(top, 3).horizontalBonusComponent;
        // The horizontal laser leaves every brick of its own row at life 1.
        Touch(horizontal, ball);
        Assert.All(Bricks(top), b => Assert.Equal(1, b.life));
        Assert.True(horizontal.GetComponent<LaserEffect>().laserSprite.enabled);
        Brick below = Slot(low, 1).brickComponent;
        // The vertical bonus in slot 1 takes the brick below it in the lower row to life 0, while
        // slot 3's brick keeps life 1.
        Touch(Slot(top, 1), ball);
        Assert.Equal((0, 1), (below.life, Slot(low, 3).brickComponent.life));
        // The bounce bonus sends the ball at speed 8 along one of five set directions.
        Touch(Slot(top, 0), ball);
        Vector2[] ways = { Vector2.up, (Vector2.up + Vector2.right) / 1.5f, (Vector2.up + Vector2.left) / 1.5f, Vector2.left + Vector2.down * .1f, Vector2.right + Vector2.down * .1f };
        Assert.Contains(ways, w => Vector2.Distance(w * 8, ball.rigidBody.velocity) < 1e-3f);
        Steps(3);
        Assert.True(below == null);
        // The touched laser and bounce bonuses stay in the row during the turn; after Fly, only
        // the two bricks remain.
        Assert.Equal(5, top.rowObjects.Count);

        // Fifteen wall hits in a row place a bouncer at the ball's height; any other hit starts the count again.
        for (int i = 0; i < 29; i++) Hit(ball.rigidBody, i == 14 ? top.transform : leftWall.transform);
        // Hit 15 (i = 14) is on a row, so the count restarts, and the last 14 wall hits fall one
        // short.
        Assert.Equal(2, Rows().Length);
        // This fifteenth wall hit in a row adds a row holding one bounce bonus at x 0 and the
        // ball's height, and resets the count.
        Hit(ball.rigidBody, upperWall.transform);
        Assert.Equal(0, ball.boundOnlyHits);
        RowObject bouncer = Rows()[2].rowObjects.Single();
        Assert.Equal(RowObject.ObjectType.BOUNCEBONUS, bouncer.objectType);
        Assert.Equal(new Vector3(0, At(ball).y, 0), bouncer.transform.position);

        Fly();
        Assert.Equal(2, top.rowObjects.Count);
        Assert.All(top.rowObjects, o => Assert.Equal(RowObject.ObjectType.BRICK, o.objectType));
    }

    [Fact]
    public void B5_OneMoreChanceOnceThenGameOverShowsTheSavedScores()
    {
        // A saved best of 1, which this game's score of 2 beats.
        PlayerPrefs.SetInt("HighScoreIndex", 1);
        Start(2);
        Shoot(0);
        Brick brick = Bricks(Rows()[2])[0];
        Hit(brick, Flying()[0]);
        Hit(brick, Flying()[0]);
        Fly();
        // Breaking the newest row's brick with two hits and finishing the turn gives four rows.
        Assert.Equal(4, Rows().Length);

        // A brick of the lowest row crossing the bound ends the game, but first offers one more
        // chance.
        Cross(Bricks(Rows()[0])[0]);
        Step();
        Assert.Equal(("OneMoreChanceGUI", GameState.gameover), (Showing(), State));
        Assert.True(SoundsManager.instance.gameOverAudio.isPlaying);
        Click("VideoRelife");
        Assert.Equal(12, AndroidShell.Calls.Last(c => c.Method == "show_Inter_Video_Ad").Args[0]);
        Step();
        // After the video relife, play resumes with one row.
        Assert.Equal(("", GameState.game, 1), (Showing(), State, Rows().Length));

        // The chance is used, so the next crossing goes straight to the game-over panel.
        Turn();
        Cross(Rows().SelectMany(Bricks).First());
        Step();
        Assert.Equal("GameOverGUI", Showing());
        Assert.Contains(AndroidShell.Calls, c => c.Method == "show_Inter_Ad");
        Step();
        // Score 2 beats the saved 1, so the game-over and in-game texts all show 2.
        Assert.Equal(new[] { "2", "2", "2", "2" }, new[] { overScore.text, overHigh.text, scoreText.text, bestText.text });

        Click("PlayAgain");
        Assert.Equal("MainMenuGUI", Showing());
        Click("Play");
        Steps(2);
        // Play Again resets the used chance, the rows, the score and its text.
        Assert.Equal((false, 1, 1, "0"), (BGameManager.instance.oneMoreChanceUsed, Rows().Length, ScoreHandler.instance.score, scoreText.text));
    }

    static string Label() { return BShopHandler.instance.priceText.text; }

    /// <summary>
    /// Clicks and reads the shop label at once, before any Step.
    /// </summary>
    void See(string button, string label)
    {
        Click(button);
        Assert.Equal(label, Label());
    }

    static GameObject Skin(Ball ball) { return ball.GetComponentInChildren<BallSprite>().gameObject; }

    [Fact]
    public void B6_SpecialPointsUnlockASkinThatPlayPutsOnTheBalls()
    {
        PlayerPrefs.SetInt("SPECIALPOINTS", 25);
        PlayerPrefs.SetInt("Coin", 1000); // the hub's coins: the shop does not count them
        Open();
        // Skin1, unlocked by default and in use, shows APPLIED.
        Assert.Equal("APPLIED", Label());
        Click("Shop");
        Step();
        // Left from the first item wraps to Skin3; a locked item the points cannot buy shows the
        // points it lacks, 40 - 25 = 15.
        See("Left", "15");
        Step();
        Assert.True(Shown("Unlock") && !Shown("ShopPlay"));
        Assert.Equal(Color.black, BShopHandler.instance.shopItemToUse.sprite.color);
        // Skin2 costs 20 of the 25 points, so it shows BUY; unlocking leaves 25 - 20 = 5 and turns
        // the label to APPLY.
        See("Left", "BUY");
        Click("Unlock");
        Assert.Equal((5, "APPLY"), (Points, Label()));
        Assert.Equal(new[] { "Skin2" }, PlayerPrefsExtend.GetStringArray("BoughtShopItems"));
        Step();
        Assert.True(Shown("ShopPlay") && !Shown("Unlock"));
        // The coin text shows the 5 special points, not the 1000 saved coins.
        Assert.Equal("5", coinText.text);
        // Right steps to Skin3 (40 - 5 = 35 short), then Skin1 (in use), then back to Skin2
        // (owned).
        foreach (string label in new[] { "35", "APPLIED", "APPLY" }) See("Right", label);

        Click("ShopPlay");
        // Skin2 is index 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBallIndex"));
        Assert.Equal(("MainMenuGUI", false, false), (Showing(), ShopBallsContainer.instance.gameObject.activeSelf, BShopCamera.instance.currentCamera.enabled));
        Click("Shop");
        See("Right", "35"); // the locked skin, browsed and left by Back
        Click("ShopBack");
        Click("Play");
        Step();
        Assert.Equal("Skin2", Skin(SceneBall).name);
        Shoot(0);
        Ball ball = Flying()[0];
        Assert.Equal(("Skin2", Color.white), (Skin(ball).name, Skin(ball).GetComponent<SpriteRenderer>().color));
        Run(0.3f);
        // The skin follows the Body while the ball flies.
        Assert.Equal(At(ball), (Vector2)Skin(ball).transform.position);
    }

    [Fact]
    public void B7_MenusPlayShopRatePauseAndBackToTheHub()
    {
        Open();
        Assert.True(SoundsManager.instance.startGameAudio.isPlaying);
        Click("Rate");
        Assert.Equal(new[] { "market://details?id=ball" }, Application.OpenedUrls);
        Click("Shop");
        // Shop turns on the shop balls and camera; Back turns both off.
        Assert.Equal(("ShopGUI", GameState.shop, true, true), (Showing(), State, ShopBallsContainer.instance.gameObject.activeSelf, BShopCamera.instance.currentCamera.enabled));
        Step();
        Click("ShopBack");
        Assert.Equal(("MainMenuGUI", GameState.menu, false, false), (Showing(), State, ShopBallsContainer.instance.gameObject.activeSelf, BShopCamera.instance.currentCamera.enabled));
        Click("Play");
        Assert.Equal(("", GameState.game), (Showing(), State));
        Run(1);
        Shoot(0);
        Ball ball = Flying()[0];
        Click("Pause");
        // Pause shows its panel, but the state stays game.
        Assert.Equal(("PauseGUI", GameState.game), (Showing(), State));
        Vector2 at = At(ball);
        Run(0.5f);
        // The ball does not move while paused.
        Assert.Equal(at, At(ball));
        Click("Resume");
        Step();
        Assert.Equal(("", GameState.game, true), (Showing(), State, At(ball).y > at.y));

        Click("Pause");
        Click("Back");
        Step();
        // Back loads scene Mainmenu and puts Time.timeScale back to 1.
        Assert.Equal(("Mainmenu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        Open();
        Assert.Equal("Ball", SceneManager.GetActiveScene().name);
        // Escape also leaves for Mainmenu. The load destroys the scene's root objects (see
        // SceneManager.LoadPending), after which the GUI manager's instance is null.
        SetKey(KeyCode.Escape, true);
        Step();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);
        Assert.True(BGUIManager.instance == null);
    }

    [Fact]
    public void InputIsReadOnlyInPlayWithNoBallOutAndAnUpwardDragDoesNotShoot()
    {
        Open();
        // In the menu, a press starts no drag.
        Frame(Centre, true);
        Assert.False(DragHandler.instance.isDragging);
        Frame(Centre, false);
        Click("Play");
        Run(1);
        Frame(Centre, true);
        // A 200-pixel upward drag counts as dragging, but it shows no arrow and a zero-size help
        // line, and its release shoots nothing.
        Frame(new Vector2(540, 1160), true);
        Assert.Equal((true, false, Vector3.zero), (DragHandler.instance.isDragging, Arrow.instance.isShowing, HelpLine.instance.transform.localScale));
        Frame(new Vector2(540, 1160), false);
        Assert.Empty(Flying());
        // With a ball out, a new press starts no drag.
        Shoot(0);
        Frame(Centre, true);
        Assert.False(DragHandler.instance.isDragging);
    }

    [Fact]
    public void ABallBackDuringTheVolleyLeavesThePointerAndOneThatTouchedNothingStays()
    {
        Start();
        ShootHandler.instance.ammos = 3;
        Shoot(0);
        Ball first = Flying()[0];
        Run(0.1f);
        // The first ball is sent down off a brick 0.1 s into the volley.
        Bounce(first, Bricks(Rows()[0])[0].gameObject, Vector2.down);
        Run(0.15f);
        Assert.True(first == null);
        // It comes back while the volley is still shooting, and the pointer is not moved to it.
        Assert.False(BottomBound.instance.firstBallReturnedToPointer);
        Run(0.1f);
        Assert.False(ShootHandler.instance.isShooting);
        Ball second = Flying()[0];
        // The second ball is sent down and to the left.
        second.rigidBody.velocity = new Vector2(-4, -8);
        Run(1);
        // It ends stopped, the pointer's x stays 0, and no row is added.
        Assert.Equal((Vector2.zero, 0f, 1), (second.rigidBody.velocity, Pointer.instance.transform.position.x, Rows().Length));
    }

    [Fact]
    public void TheBoundPassesBallsRemovesBonusesAndAGameOverBelowTheBestKeepsIt()
    {
        // With ShowVideoButton set to "0", only the coin relife shows.
        AndroidShell.ShowVideoButton = "0";
        // A saved best of 7, above anything this game scores.
        PlayerPrefs.SetInt("HighScoreIndex", 7);
        Start(1);
        Assert.True(Shown("CoinRelife") && !Shown("VideoRelife"));
        Row low = Rows()[0];
        // Neither the ball nor the slot-0 object crossing ends the game, and the row drops to four
        // objects.
        Cross(SceneBall);
        Cross(Slot(low, 0));
        Step();
        Assert.Equal((GameState.game, 4), (State, low.rowObjects.Count));
        // A brick crossing offers the chance, and the coin relife clears every row.
        Cross(Bricks(low)[0]);
        Step();
        Click("CoinRelife");
        Assert.Equal(("", GameState.game, 0), (Showing(), State, Rows().Length));

        Turn();
        Turn();
        Cross(Rows().SelectMany(Bricks).First());
        Steps(2);
        // Score 0 is below the saved 7, so ScoreIndex is saved as 0 and the best stays 7.
        Assert.Equal(("GameOverGUI", 0, "0", "7"), (Showing(), PlayerPrefs.GetInt("ScoreIndex"), overScore.text, overHigh.text));
    }

    [Fact]
    public void ASavedPurchaseAndChoiceComeBackAndTooFewPointsUnlockNothing()
    {
        // 10 points, with Skin3 bought and selected (index 2).
        PlayerPrefs.SetInt("SPECIALPOINTS", 10);
        PlayerPrefsExtend.SetStringArray("BoughtShopItems", "Skin3");
        PlayerPrefs.SetInt("SelectedBallIndex", 2);
        Open();
        Step();
        // The saved choice is applied at open: the label reads APPLIED, and the launcher ball
        // wears Skin3.
        Assert.Equal(("APPLIED", "Skin3"), (Label(), Skin(SceneBall).name));
        Click("Shop");
        Step();
        Assert.True(Shown("ShopPlay"));
        See("Right", "APPLY");
        // Right from Skin3 wraps to Skin1 (owned, APPLY), then to Skin2, which is 20 - 10 = 10
        // points short.
        See("Right", "10");
        Click("Unlock");
        // Unlocking with too few points changes neither the points, the item nor the saved
        // purchases.
        Assert.Equal((10, false), (Points, BShopHandler.instance.shopItemToUse.unlocked));
        Assert.Equal(new[] { "Skin3" }, PlayerPrefsExtend.GetStringArray("BoughtShopItems"));
    }
}
