/*
 * Runs the main menu. It seeds saved progress in PlayerPrefs and shows the level number, gold and
 * nickname, and it lets the player browse, buy and select skins. Start must run first, because it
 * looks up by name the scene objects that every button handler uses. The previewed skin index is
 * shared by the preview in skinPlace and the BUY/SELECT toggle, and it is saved as CurSkin only by
 * ButtonHome or a purchase. Each frame, Update picks which of the gold and more buttons to show
 * and eases the camera toward the pose for menuStep.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager_hook : MonoBehaviour
{
    /// <summary>
    /// 奖励面板
    /// </summary>
    public GameObject rewardPanle;

    /// <summary>
    /// 金币按钮
    /// </summary>
    public GameObject goldBtn;

    /// <summary>
    /// 更多按钮
    /// </summary>
    public GameObject moreBtn;
    
    /// <summary>
    /// 0 for the main menu and 1 for the skin menu; Update moves the camera to a different spot for
    /// each.
    /// </summary>
    private int menuStep;
    private GameObject skinPlace, t_gold;
    private GameObject MainMenu, SkinMenu;
    private GameManager_hook GM;
    private GameObject BUY, SELECT;
    /// <summary>
    /// Index into GM.Skins of the skin being previewed, which may be neither owned nor saved yet.
    /// </summary>
    private int skinNum;

    public Text levelShow;
    
    void Start()
    {
        if(!PlayerPrefs.HasKey("LevelIndex"))
        {
            PlayerPrefs.SetInt("LevelIndex",1);
        }

        if(!PlayerPrefs.HasKey("RewardHook"))
        {
            PlayerPrefs.SetInt("RewardHook",0);
        }

        Time.timeScale = 1;
        levelShow.text = "第 "+ PlayerPrefs.GetInt("LevelIndex") + " 关";
        
        // firstStart reads 0 when it is unset, so this runs on the first launch only: skin 0
        // becomes owned and the player starts with 100 gold.
        if(PlayerPrefs.GetInt("firstStart") == 0)
        {
            PlayerPrefs.SetInt("firstStart", 1);
            PlayerPrefs.SetInt("Skin0", 1);
            PlayerPrefs.SetInt("Gold", 100);
            PlayerPrefs.SetString("Nickname", "魔法小王子");
        }
        GameObject.Find("InputField").GetComponent<InputField>().text = PlayerPrefs.GetString("Nickname");

        t_gold = GameObject.Find("t_gold");
        MainMenu = GameObject.Find("MainMenu");
        SkinMenu = GameObject.Find("SkinMenu");
        skinPlace = GameObject.Find("skinPlace");
        BUY = GameObject.Find("BUY");
        SELECT = GameObject.Find("SELECT");
        GM = GameObject.Find("GameManager").GetComponent<GameManager_hook>();

        SkinMenu.active = false;
        // Adding zero only refreshes the gold label from the saved value.
        SetGold(0);
        // CurSkin reads 0 when it was never saved, so the first preview is the free skin 0.
        skinNum = PlayerPrefs.GetInt("CurSkin");
        ShowSkin(skinNum);

    }
    public void ChangeNickname()
    {
    }
    public void GetInputName()
    {
        // Picks a random nickname from this list, saves it and writes it into the input field.
        string[] randNames = new string[] {"不想长大", "春田花花", "我自豪", "笨蛋", "天使之翼",
            "小猪猪","彩虹独角兽","秀秀","该死的温柔","吴一饭","强迫症患者","小怪兽","初夏听雪",
            "皮皮虾我们走","雪花姐姐","果酱吖","张紫妍","天使的初吻","新手上路","柠檬少女","狂踩大神",
            "隐世少年","漂亮兰兰","掠夺你的心","妖精的仆人","拇指姑娘","青春不朽","大学舍友","冰雪","天然萌",
            "独秀","蚂蚁吃象","在校学生","一天一个样","怪咖","迪迦奥特曼","西瓜太郎","乡镇小青年","老村长",
            "一口茅台酒","低情商男人","你，是我的人","可爱污女的萌大叔","起司猫君","東方可爱`≧-≦","呆萌迷糊",
            "嗨-龙猫","笨小蛋〞","≧高冷萌杀手≦","從未唄超越℡","竹溪独逸","Devil邪少","风随心动","哥哥很拽",
            "霸气春哥","饥渴网恋狗","该用户已经成仙","天网恢恢肥而不腻","鼻涕大佬","肥趴","首席养猪执行官",
            "国际辣条协会会长","悦悦大哥","思苦","江月","执笔江山","醉态萌生","阳光正好只欠拥抱","迷失了自我",
            "爱恨都随风","用余生告别","小哥哥","娇软的酷","另类导师","宿凌倾","残影风","沐云枫","傲辰夜","月离沧",
            "泽千天","绅士的刺客","你奈我何","坦然面对","深情失套路","青春不终场","南境野鬼","往事干杯","旧情复燃",
            "枕边旧宠","风姿傲骨","魔法小王子","酷到一无所有","撩梦首席官","小野马","稳场学长","笙歌歇尽","口不择言",
            "深爱醉人","孤傲像匹狼","饮尽忌酒","又酷又帅","独占尤物","不用留退路","手提另类笔","痴情男痞","拥友如狗",
            "请叫我英雄","樱野猫少女","贝兰萌雪","无暇阿萌","半傻半疯半纯洁","草莓味甜唇","甜宠软妹","几味少女","调小鱼的小花猫",
            "澡澡猫会发光","吱吱兔","萌萌乖喵兔兔唔","柠檬味妹纸","软软可可爱了","甜度超标","懒灬猫","喵咕酱","软草莓","初雪未央",
            "七姑娘","仙气女孩","仙女小可爱","粉红酸果酱","脚踩棉花糖","幼龄少女","幼稚园萌小疯","喝露水的仙女","清晨的小鹿","海风少女",
            "月光里","倒影","橘子味的香蕉","萌兔公主"
            ,"苩衣慕膤","茶笺油灯","西窗过雨","挽风入耳","辞半夏","一笑动君心","黛尽青丝","雾影飘渺","清墨悲秋","北巷南猫","花香和花","彼岸星光ぐ","清晓花浅笑","苍行衣","薄荷初夏╮","夜雨微澜","凡尘如梦","萌雪甜心"
            ,"指尖凝香","一袭可爱风","南风与猫","恰似半夏风","初遇未遇","搅碎一池星月","树上猫","萌动莼喵","薰衣草得香","雨歇梧桐泪","细雨无眠",
         "哥对爱情过敏","小瓶盖","小肥宅","长的省流量","美少女壮士","拯救胡萝卜","飞吧皮卡丘","猩猩点灯","越王够贱","我胸小随我爸"
         ,"萌得无药可救","心已空梦已醒","帅的不敢出门","囧囧有神","清白路人","软嘟嘟","神经侠侣","无情的泡面","标准衰哥" };

        // The int overload of Random.Range excludes the upper bound, so r is always a valid index.
        int r = Random.Range(0, randNames.Length);
        PlayerPrefs.SetString("Nickname", randNames[r]);

        GameObject.Find("InputField").GetComponent<InputField>().text = PlayerPrefs.GetString("Nickname");
    }
    public void SetGold(int n)
    {
        // n is negative when spending; the total is saved before the label reads it back.
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + n);
        t_gold.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("Gold");
    }
    void ShowSkin(int num)
    {
        // Clears the previous preview so that only one skin model sits under skinPlace.
        foreach(Transform child in skinPlace.transform)
        {
            Destroy(child.gameObject);
        }

        GameObject skn = Instantiate(GM.Skins[num], skinPlace.transform);
        skn.transform.localScale = skn.transform.localScale * 1.5f;
    }

    void Update()
    {
        // UITpyeAppear takes priority over VideoAppear. When it is 1, only the more button shows;
        // otherwise the gold button shows only when VideoAppear is 1.
        if(GlobalValue.UITpyeAppear==1)
        {
            goldBtn.SetActive(false);
            moreBtn.SetActive(true);
        }else
        {
            if(GlobalValue.VideoAppear==1)
            {
                goldBtn.SetActive(true);
                moreBtn.SetActive(false);
            }else
            {
                moreBtn.SetActive(false);
                goldBtn.SetActive(false);
            }
        }
        // A Lerp by Time.deltaTime * 4 eases the camera: at 60 fps it closes about 6.7% of the
        // remaining gap each frame instead of snapping.
        if (menuStep == 0) Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(0f, 50f, -47f), Time.deltaTime * 4f);
        if (menuStep == 1) Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(0f, 40f, -25f), Time.deltaTime * 4f);
    }
    public void ButtonMore()
    {
        // Both named objects have to be in the scene, because GameObject.Find returns null for a
        // missing one.
        Destroy(GameObject.Find("ADS").gameObject);
        Destroy(GameObject.Find("AppMetrica").gameObject);
        Application.LoadLevel("Mainmenu");
    }
    public void ButtonPlay()
    {
        Camera.main.GetComponent<Service_hook>().CallUIType();
        // When rewarded video is available, the reward panel is offered first; otherwise the game
        // starts at once with RewardHook cleared.
        if (GlobalValue.VideoAppear == 1)
        {
            rewardPanle.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("RewardHook", 0);
            GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
            Application.LoadLevel("game");
        }       
        // This is reset on either branch, so each new run starts with no revives used.
        Service_hook.reviveCount = 0;   
    }

    public void ButtonYes()
    {
        // Passes the code 33 to Service_hook; this method itself neither loads the game nor
        // changes RewardHook.
        Camera.main.GetComponent<Service_hook>().CallVideo(33);
    }

    public void ButtonNo()
    {
        PlayerPrefs.SetInt("RewardHook", 0);
        GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        Application.LoadLevel("game");
    }

    public void ButtonSkins()
    {
        menuStep = 1;
        SkinMenu.active = true;
        MainMenu.active = false;
        // Sliding by 0 refreshes the preview and the BUY/SELECT buttons for the current skinNum.
        ButtonSlide(0);
        GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
    }
    public void ButtonSlide(int n)
    {
        GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        skinNum += n;
        // The index wraps both ways: with 5 skins, index 5 becomes 0 and -1 becomes 4.
        if (skinNum >= GM.Skins.Length) skinNum = 0;
        if (skinNum < 0) skinNum = GM.Skins.Length - 1;
        ShowSkin(skinNum);

        // A SkinN value of 0, or no key at all, means the skin is not owned, so BUY is shown.
        if (PlayerPrefs.GetInt("Skin" + skinNum) == 0)
        {
            BUY.active = true;
            SELECT.active = false;
        }
        else
        {
            BUY.active = false;
            SELECT.active = true;
        }
    }
    public void TryBuySkin()
    {
        GameObject.Find("GameManager").GetComponent<AudioSource>().Play();

        // Every skin costs 300 gold; with less, nothing happens and no message is shown.
        if (PlayerPrefs.GetInt("Gold") >= 300)
        {
            SetGold(-300);
            PlayerPrefs.SetInt("Skin" + skinNum, 1);
            PlayerPrefs.SetInt("CurSkin", skinNum);
            BUY.active = false; SELECT.active = true;
            GameObject.Find("AppMetrica").GetComponent<Metrica>().skin_unlock("hero", "" + skinNum, "common", "specific_currency");
        }
    }

    public void ButtonHome()
    {
        GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        menuStep = 0;
        SkinMenu.active = false;
        MainMenu.active = true;
        // Saves whatever skin is on display as CurSkin.
        PlayerPrefs.SetInt("CurSkin", skinNum);
    }

    public void ButtonBack()
    {
        GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        menuStep = 0;
        SkinMenu.active = false;
        MainMenu.active = true;
        // Discards the browsing and restores the preview to the last saved CurSkin.
        skinNum = PlayerPrefs.GetInt("CurSkin");
        ShowSkin(skinNum);
    }
}
