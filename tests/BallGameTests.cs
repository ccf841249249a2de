using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// B1-B7: the brick-and-balls game (scene Ball), laid out as the scene and its prefabs hold it.
public class BallGameTests : World
{
    static readonly Sprite Square = Sprite.Create("square", 1.2f, 1.2f), Dot = Sprite.Create("dot", 0.3f, 0.3f);
    GameObject upperWall, leftWall, bound, mainMenu, gameOver, oneMore, shop, pause;
    Button play, shopButton, rate, pauseButton, back, videoRelife, coinRelife, overPlay, left, right, unlock, shopPlay;
    Text coinText, scoreText, overScore, overHigh;
    TextMesh ballsText;

    public BallGameTests()
    {
        BGameOverGUI.ScoreIndex = BGameOverGUI.HighScoreIndex = 0;
        Service.order_num1 = 99;
        Service.UnityEditor = false;
        Application.OpenedUrls.Clear();
    }

    static Button Click(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        Button b = Make<Button>(name, parent.transform);
        b.onClick.AddListener(onClick);
        return b;
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<RectTransform>();
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string name, string tag, System.Action<GameObject> parts)
    {
        GameObject go = FrameDriver.Asset(() =>
        {
            GameObject root = new GameObject(name) { tag = tag };
            parts(root);
            return root;
        });
        Resources.Add(name, go);
        return go;
    }

    static void RowObjectPrefab<T>(string name, string tag = "Untagged") where T : MonoBehaviour
    {
        Prefab(name, tag, go =>
        {
            go.AddComponent<SpriteRenderer>().sprite = Square;
            go.AddComponent<BoxCollider2D>().isTrigger = tag != "Brick";
            if (typeof(T) == typeof(HorizontalBonus) || typeof(T) == typeof(VerticalBonus))
            {
                GameObject laser = Make("Laser", go.transform);
                laser.transform.localScale = new Vector3(8, 0.2f, 1);
                go.AddComponent<LaserEffect>().laserSprite = laser.AddComponent<SpriteRenderer>();
            }
            T part = go.AddComponent<T>();
            if (part is Brick brick)
            {
                brick.spriteRenderer = go.GetComponent<SpriteRenderer>();
                brick.lifeText = Make<TextMesh>("Life", go.transform);
            }
            go.AddComponent<RowObject>();
        });
    }

    static void Prefabs()
    {
        Prefab("Row", "Untagged", go => go.AddComponent<Row>());
        RowObjectPrefab<Brick>("Brick", "Brick");
        RowObjectPrefab<Brick>("HalfBrick", "Brick");
        RowObjectPrefab<PlusBonus>("PlusBonus");
        RowObjectPrefab<HorizontalBonus>("HorizontalBonus");
        RowObjectPrefab<VerticalBonus>("VerticalBonus");
        RowObjectPrefab<BounceBonus>("BounceBonus");
        RowObjectPrefab<Coin>("Coin");
        Prefab("CoinPlus1", "Untagged", go => go.AddComponent<CoinPlus1>().destroyTime = 1);
        Prefab("BallPlus1", "Untagged", go => go.AddComponent<BallPlus1>().destroyTime = 1);
        Prefab("hitParticle", "Untagged", go => go.AddComponent<HitParticle>().time = 0.5f);
    }

    static GameObject Wall(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(w, h, 1);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    // Opens scene Ball; the shop's three skins cost 0 (the default), 20 and 40 special points.
    void Open()
    {
        Prefabs();
        SceneManager.Open("Ball");
        FrameDriver.Build(Layout);
        FrameDriver.Step();
    }

    void Layout()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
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
        foreach (var f in typeof(SoundsManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(sounds, Make<AudioSource>(f.Name, game.transform));
        game.AddComponent<StuckFixer>();
        game.AddComponent<RateManager>().androidAppStoreUrl = "market://details?id=ball";
        game.AddComponent<BShareManager>();
        BBackManager backManager = game.AddComponent<BBackManager>();

        GameObject bounds = Make("GameBounds");
        bounds.tag = "GameBounds";
        BGameBounds gameBounds = bounds.AddComponent<BGameBounds>();
        gameBounds.leftBound = leftWall = Wall("Left", bounds.transform, -3, 0, 0.5f, 10);
        gameBounds.rightBound = Wall("Right", bounds.transform, 3, 0, 0.5f, 10);
        gameBounds.uppderBound = upperWall = Wall("Upper", bounds.transform, 0, 4.5f, 6, 0.5f);
        gameBounds.bottomBound = Wall("Bottom", bounds.transform, 0, -4.75f, 6, 0.5f);
        gameBounds.bottomBound.AddComponent<BottomBound>();
        bound = Wall("GameOverBound", null, 0, -3.4f, 6, 0.1f);
        bound.AddComponent<BGameOverBound>();

        GameObject rows = Make("Rows");
        rows.AddComponent<RowsGenerator>();
        rows.AddComponent<RowsManager>();
        Make<BallsContainer>("BallsContainer");
        Make<GraphicEffectsContainer>("GraphicEffectsContainer");

        GameObject drag = Make("DragHandler");
        drag.AddComponent<DragHandler>();
        GameObject pointer = Make("Pointer");
        pointer.transform.position = new Vector3(0, -4, 0);
        pointer.AddComponent<Pointer>();
        GameObject arrow = Make("Arrow", pointer.transform);
        arrow.AddComponent<SpriteRenderer>();
        arrow.AddComponent<Arrow>();
        GameObject help = Make("HelpLine", pointer.transform);
        Make<SpriteRenderer>("Line", help.transform);
        help.AddComponent<HelpLine>();
        Make<TouchPoint>("TouchPoint").transform.localScale = new Vector3(0.5f, 0.5f, 1);

        GameObject character = Make("Character");
        character.transform.position = new Vector3(0, -4, 0);
        character.AddComponent<Character>();
        GameObject mainBall = Make("MainBall", character.transform);
        mainBall.AddComponent<MainBall>();
        GameObject ball = Make("Ball", mainBall.transform);
        ball.tag = "Ball";
        ball.AddComponent<Ball>();
        GameObject body = Make("Body", ball.transform);
        body.AddComponent<Rigidbody2D>().gravityScale = 0;
        body.AddComponent<Collider2D>();
        body.AddComponent<BallCollisionListener>();
        Make<BallSprite>("Skin", body.transform).gameObject.AddComponent<SpriteRenderer>().sprite = Dot;
        ballsText = Make<TextMesh>("AvailableBalls", character.transform);
        ballsText.gameObject.AddComponent<AvailableBallsText>();

        GameObject shopBalls = Make("ShopBallsContainer");
        shopBalls.AddComponent<ShopBallsContainer>();
        BShopHandler shopHandler = Make<BShopHandler>("ShopHandler");
        int[] prices = { 0, 20, 40 };
        shopHandler.shopItems = prices.Select((price, i) =>
        {
            BShopItem item = Make<SpriteRenderer>("Skin" + (i + 1), shopBalls.transform).gameObject.AddComponent<BShopItem>();
            item.GetComponent<SpriteRenderer>().sprite = Dot;
            item.gameObject.AddComponent<BallSprite>();
            item.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            item.price = price;
            item.unlockedByDefault = i == 0;
            return item;
        }).ToList();
        shopHandler.shopItemToUse = shopHandler.shopItems[0];
        GameObject shopCam = Make("ShopCamera");
        shopCam.AddComponent<Camera>().enabled = false;
        shopCam.AddComponent<BShopCamera>();

        GameObject guis = Make("GUIs");
        BGUIManager gui = guis.AddComponent<BGUIManager>();
        gui.mainMenuGUI = mainMenu = Panel("MainMenuGUI", guis.transform, true);
        BMainMenuGUI menu = mainMenu.AddComponent<BMainMenuGUI>();
        play = Click(mainMenu, "Play", menu.OnPlayButtonClick);
        shopButton = Click(mainMenu, "Shop", menu.OnShopButtonClick);
        rate = Click(mainMenu, "Rate", menu.OnRateButtonClick);

        GameObject inGame = Panel("InGameGUI", guis.transform, true);
        BInGameGUI inGameGui = inGame.AddComponent<BInGameGUI>();
        pauseButton = Click(inGame, "Pause", inGameGui.OnPauseButtonClick);
        back = Click(inGame, "Back", backManager.OnBackBtnClick);
        (scoreText = Make<Text>("Score", inGame.transform)).gameObject.AddComponent<ScoreText>();
        (coinText = Make<Text>("Coins", inGame.transform)).gameObject.AddComponent<CoinText>();
        Make<Text>("Best", inGame.transform).gameObject.AddComponent<HighScoreText>();

        gui.oneMoreChanceGUI = oneMore = Panel("OneMoreChanceGUI", guis.transform, false);
        OneMoreChanceGUI chance = oneMore.AddComponent<OneMoreChanceGUI>();
        videoRelife = Click(oneMore, "VideoRelife", () => service.CallVideo(12));
        coinRelife = Click(oneMore, "CoinRelife", chance.OnOneMoreChanceButtonClick);

        gui.gameOverGUI = gameOver = Panel("GameOverGUI", guis.transform, false);
        BGameOverGUI over = gameOver.AddComponent<BGameOverGUI>();
        over.maincamera = service;
        over.scoreText = overScore = Make<Text>("Score", gameOver.transform);
        over.highScoreText = overHigh = Make<Text>("HighScore", gameOver.transform);
        over.GetCoinButton = Make<Button>("GetCoin", gameOver.transform);
        overPlay = Click(gameOver, "Play", over.OnPlayButtonClick);

        gui.shopGUI = shop = Panel("ShopGUI", guis.transform, false);
        BShopGUI shopGui = shop.AddComponent<BShopGUI>();
        shopGui.selectedItemText = Make<Text>("Name", shop.transform);
        shopGui.selectedItemPriceText = Make<Text>("Price", shop.transform);
        shopHandler.priceText = Make<Text>("Label", shop.transform);
        left = Click(shop, "Left", shopHandler.scrollLeft);
        right = Click(shop, "Right", shopHandler.scrollRight);
        shopGui.unlockButton = (unlock = Click(shop, "Unlock", shopGui.onUnlockButtonClick)).gameObject;
        shopGui.playButton = (shopPlay = Click(shop, "PlayShop", shopGui.onPlayButtonClick)).gameObject;
        shopGui.ShopVideoBtn = Click(shop, "Video", () => service.CallVideo(14)).gameObject;

        gui.pauseGUI = pause = Panel("PauseGUI", guis.transform, false);

        BGameManager gm = Make<BGameManager>("GameManager");
        gm.hideHelpLineAfterXScore = 10;
        gm.maincamera = service;
        gm.comment = Make("Comment", gameOver.transform);
        gm.video = Make("Video", gameOver.transform);
        gm.VideoRelife = videoRelife.gameObject;
        gm.CoinRelife = coinRelife.gameObject;
    }

    static Rigidbody2D Body(Ball ball) { return ball.rigidBody; }
    static Ball[] Flying() { return BallsContainer.instance.GetComponentsInChildren<Ball>(); }

    static void Frame(Vector2 mouse, bool held)
    {
        FrameDriver.SetMousePosition(mouse);
        FrameDriver.SetMouse(0, held);
        FrameDriver.Step();
    }

    // Presses at the screen centre, drags by (dx, dy) pixels and releases, a frame each.
    static void Shoot(float dx, float dy = -200)
    {
        Frame(new Vector2(540, 960), true);
        Frame(new Vector2(540 + dx, 960 + dy), true);
        Frame(new Vector2(540 + dx, 960 + dy), false);
    }

    // The physics engine's part: a contact message to the ball's collider and the bounce off the surface.
    static void Bounce(Ball ball, GameObject other, Vector2 normal)
    {
        ball.rigidBody.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Vector2 v = ball.rigidBody.velocity;
        ball.rigidBody.velocity = v - 2 * Vector2.Dot(v, normal) * normal;
    }

    // Runs frames until every ball is back, bouncing each off the upper wall.
    void Fly()
    {
        for (int i = 0; i < 600 && BallsContainer.instance.childCount() > 0; i++)
        {
            foreach (Ball b in Flying())
                if (b.rigidBody.transform.position.y > 4.1f && b.rigidBody.velocity.y > 0) Bounce(b, upperWall, Vector2.down);
            FrameDriver.Step();
        }
        Assert.Equal(0, BallsContainer.instance.childCount());
        FrameDriver.Run(1);
    }

    void Turn(float dx = 0)
    {
        Shoot(dx);
        Fly();
    }

    static Row[] Rows() { return RowsManager.instance.rows.ToArray(); }

    [Fact]
    public void B1_DragDownAimsAndReleaseShootsTheBalls()
    {
        Open();
        play.onClick.Invoke();
        FrameDriver.Step();
        ShootHandler.instance.ammos = 3;
        Frame(new Vector2(540, 960), true);
        Assert.Equal(Vector3.zero, Arrow.instance.transform.localScale);
        Frame(new Vector2(520, 760), true);
        Assert.True(Arrow.instance.isShowing);
        Assert.Equal(6f, Pointer.instance.transform.eulerAngles.z, 3);
        Assert.Equal(0.1f * Vector2.Distance(new Vector2(540, 960), new Vector2(520, 760)), HelpLine.instance.transform.localScale.x, 4);
        Assert.True(Vector3.Distance(new Vector3(-20 * 10f / 1920, -200 * 10f / 1920, 0), TouchPoint.instance.transform.position) < 1e-4f);
        Frame(new Vector2(220, 760), true);
        Assert.Equal(6f, Pointer.instance.transform.eulerAngles.z, 3);
        FrameDriver.Run(0.6f);
        Assert.Equal(Vector2.one, (Vector2)Arrow.instance.transform.localScale);
        Assert.Equal(new Vector2(0.5f, 0.5f), (Vector2)TouchPoint.instance.transform.localScale);

        Frame(new Vector2(220, 760), false);
        Assert.Equal(Vector3.zero, Arrow.instance.transform.localScale);
        Assert.Single(Flying());
        Assert.Equal("x2", ballsText.text);
        Vector2 aim = Quaternion.Euler(0, 0, 6) * Vector2.up * 8;
        Assert.True(Vector2.Distance(aim, Flying()[0].rigidBody.velocity) < 1e-3f);
        FrameDriver.Run(0.1f);
        Assert.Equal(2, Flying().Length);
        Assert.Equal("x1", ballsText.text);
        FrameDriver.Run(0.1f);
        Assert.Equal(3, Flying().Length);
        Assert.Equal("x0", ballsText.text);
        Assert.All(Flying(), b => Assert.True(Vector2.Distance(aim, b.rigidBody.velocity) < 1e-3f));
        FrameDriver.Run(0.1f);
        Assert.False(MainBall.instance.gameObject.activeSelf);
        Assert.False(ShootHandler.instance.isShooting);
    }

    [Fact]
    public void B2_WhenAllBallsAreBackANewRowComesAndTheRowsMoveDown()
    {
        Open();
        play.onClick.Invoke();
        FrameDriver.Run(1);
        Row first = Rows()[0];
        Brick brick = first.rowObjects.First(o => o.brickComponent != null).brickComponent;
        float y = first.transform.position.y;
        Assert.Equal(1, ScoreHandler.instance.score);
        Assert.Equal(Color.red, brick.spriteRenderer.color);
        Assert.Equal(0.9f, HelpLine.instance.GetComponentInChildren<SpriteRenderer>().color.a, 4);

        Shoot(-20);
        Ball ball = Flying()[0];
        FrameDriver.Run(1.2f);
        Bounce(ball, upperWall, Vector2.down);
        for (int i = 0; i < 200 && ball.rigidBody.transform.position.y >= -4; i++) FrameDriver.Step();
        float landing = ball.rigidBody.transform.position.x;
        Assert.True(landing < -1f, "the ball flew left: " + landing);
        Assert.Equal(1, Rows().Length);
        FrameDriver.Run(0.5f);
        Assert.Equal(landing, Pointer.instance.transform.position.x);
        Assert.Equal(landing, Character.instance.transform.position.x);
        Assert.True(ball == null);
        Assert.True(MainBall.instance.gameObject.activeSelf);

        FrameDriver.Run(1);
        Assert.Equal(2, Rows().Length);
        Assert.Equal(y - RowsGenerator.instance.brickSideSize() - 0.05f, first.transform.position.y, 4);
        Assert.Equal(Rows()[1].transform.position.y - first.transform.position.y, RowsGenerator.instance.brickSideSize() + 0.05f, 4);
        Assert.Equal(2, ScoreHandler.instance.score);
        Assert.Equal(Color.yellow, brick.spriteRenderer.color);
        Assert.Equal(0.8f, HelpLine.instance.GetComponentInChildren<SpriteRenderer>().color.a, 4);
    }

    [Fact]
    public void Search()
    {
        string T(int r) => r > 97 ? "C" : r > 94 ? "O" : r > 92 ? "V" : r > 87 ? "H" : r > 79 ? "P" : r > 65 ? "h" : r > 35 ? "B" : ".";
        int found = 0;
        for (int seed = 0; seed < 3000000 && found < 10; seed++)
        {
            UnityEngine.Random.InitState(seed);
            string row = "";
            for (int k = 0; k < 7; k++) row += T(UnityEngine.Random.Range(0, 100));
            if (row.Count(c => c == 'B') == 2 && row.Count(c => c == '.') == 5)
            { System.Console.WriteLine(seed + " " + row); found++; }
        }
    }

    [Fact]
    public void Probe()
    {
        Open();
        play.onClick.Invoke();
        FrameDriver.Steps(3);
        Turn(); Turn(); Turn();
        foreach (Row r in RowsManager.instance.rows)
            System.Console.WriteLine(r.transform.position + ": " + string.Join(",", r.rowObjects.Select(o => o.name + "@" + o.transform.position.x)));
        System.Console.WriteLine(ScoreHandler.instance.score);
    }
}
