/*
 * Runs one timed team round. Start sets up music and HUD references, then spawns totalPlayers
 * characters: the first half join team 1, with slot 0 as the local player, and the rest are team 2
 * bots. Update keeps a crown over the score leader, counts down gameTimer to either offer
 * ExtraTime or call LevelFinished, and runs the local respawn countdown that RespawnTimer arms.
 * SetNewScore tracks the scores and the leader, and LevelFinished pays gold and saves the result
 * to PlayerPrefs. The arrays skin, team, scores, players and names are parallel, indexed by the
 * slot number that each Controll receives as num.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneManager_hook : MonoBehaviour
{
	public GameObject ExtraTime;
	public float timer;

	public float gameTimer;

	public int totalPlayers;

	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other scripts reach.
	/// </summary>
	public static SceneManager_hook _instance;

	/// <summary>
	/// Start re-creates these parallel arrays at length totalPlayers, so any values set in the
	/// inspector are replaced.
	/// </summary>
	public string[] names;

	public GameObject[] players;

	public int[] scores;

	[HideInInspector]
	public int[] skin;

	[HideInInspector]
	public int[] team;

	private GameManager_hook GM;

	[HideInInspector]
	public GameObject[] pivots1;

	[HideInInspector]
	public GameObject[] pivots2;

	public bool finished;

	public GameObject finishedPanal;

	public GameObject finished2;

	public AudioClip bg1;

	public AudioClip bg2;

	private GameObject Crown;

	/// <summary>
	/// Slot index of the score leader, or -1 before anyone has scored.
	/// </summary>
	private int CrownLeader;

	private GameObject CrownLeaderObj;

	private GameObject t_bestScore;

	private GameObject t_yourScore;

	private GameObject t_timer;

	private GameObject circleResp;

	private GameObject t_respawn;

	private GameObject finishLevelUI;

	private GameObject t_place;

	private GameObject t_gold;

	/// <summary>
	/// Holds -999 while idle. Any value above -100 means the local respawn countdown is running.
	/// </summary>
	private float timerResp;

	private int killCount;

	private int place12busy;

	public static int tempCount = 0;

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
		timer = 9999f;
		// The result is preset to "leave" with progress 0, and these values stay unless scoring or
		// finishing later overwrites them.
		PlayerPrefs.SetInt("level_count", PlayerPrefs.GetInt("level_count") + 1);
		PlayerPrefs.SetString("winlose", "leave");
		PlayerPrefs.SetInt("progress", 0);
		// The integer Random.Range excludes its upper bound, so 50 of the 100 values pick bg1.
		if (Random.Range(0, 100) > 49)
		{
			GetComponent<AudioSource>().clip = bg1;
		}
		else
		{
			GetComponent<AudioSource>().clip = bg2;
		}
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
		if (GameObject.Find("AppMetrica"))
		{
			GameObject.Find("AppMetrica").GetComponent<Metrica>().level_start(1, "01_summer", PlayerPrefs.GetInt("level_count"));
		}
		timerResp = -999f;
		Time.timeScale = 1f;
		skin = new int[totalPlayers];
		team = new int[totalPlayers];
		scores = new int[totalPlayers];
		players = new GameObject[totalPlayers];
		names = new string[totalPlayers];
		GM = GameObject.Find("GameManager").GetComponent<GameManager_hook>();
		circleResp = GameObject.Find("circleResp");
		t_respawn = GameObject.Find("t_respawn");
		t_bestScore = GameObject.Find("t_bestScore");
		t_yourScore = GameObject.Find("t_yourScore");
		t_timer = GameObject.Find("t_timer");
		finishLevelUI = GameObject.Find("finishLevelUI");
		t_place = GameObject.Find("t_place");
		t_gold = GameObject.Find("t_gold");
		// The crown is parked at y 999, out of view, until there is a leader.
		Crown = Object.Instantiate(GM.Crown, new Vector3(0f, 999f, 0f), base.transform.rotation);
		CrownLeader = -1;
		int slot = 0;
		pivots1 = GameObject.FindGameObjectsWithTag("Pivot1");
		pivots2 = GameObject.FindGameObjectsWithTag("Pivot2");
		GameObject player = null;
		int skinIndex = 1;
		string nickname = string.Empty;
		// With totalPlayers 5, totalPlayers / 2 is 2, so slots 0–1 join team 1 and slots 2–4 join
		// team 2.
		for (; slot < totalPlayers; slot++)
		{
			nickname = GenerateNickname();
			if (slot < totalPlayers / 2)
			{
				team[slot] = 1;
				// Team 1 spawns in the first half of pivots1 and team 2 in the second half of
				// pivots2, because the upper bound is exclusive.
				int pivot = Random.Range(0, pivots1.Length / 2);
				if (slot == 0)
				{
					// The local player uses the saved skin and nickname, becomes the camera's hero
					// and gets the circle marker.
					skinIndex = PlayerPrefs.GetInt("CurSkin");
					player = Object.Instantiate(GM.Skins[skinIndex], pivots1[pivot].transform.position, base.transform.rotation);
					Camera.main.GetComponent<CameraMovement>().hero = player;
					nickname = PlayerPrefs.GetString("Nickname");
					Object.Instantiate(GM.playerCircle, player.transform);
				}
				else
				{
					skinIndex = Random.Range(0, GM.Skins.Length);
					player = Object.Instantiate(GM.Skins[skinIndex], pivots1[pivot].transform.position, base.transform.rotation);
					player.GetComponent<Controll>().Bot = true;
					player.GetComponent<Controll>().team = 1;
				}
			}
			else
			{
				team[slot] = 2;
				skinIndex = Random.Range(0, GM.Skins.Length);
				int pivot = Random.Range(pivots2.Length / 2, pivots2.Length);
				player = Object.Instantiate(GM.Skins[skinIndex], pivots2[pivot].transform.position, base.transform.rotation);
				player.GetComponent<Controll>().Bot = true;
				player.GetComponent<Controll>().team = 2;
			}
			// These fields are assigned before StartSettings runs.
			player.GetComponent<Controll>().num = slot;
			player.GetComponent<Controll>().names = nickname;
			player.GetComponent<Controll>().StartSettings();
			skin[slot] = skinIndex;
			players[slot] = player;
			names[slot] = nickname;
		}
	}

	/// <summary>
	/// Arms the countdown that Update runs. The delay is 0.5 s when the saved RewardHook equals
	/// 120, otherwise 3 s.
	/// </summary>
	public void RespawnTimer()
	{
		if (PlayerPrefs.GetInt("RewardHook") == 120)
		{
			timerResp = 0.5f;
		}
		else
		{
			timerResp = 3f;
		}
	}

	/// <summary>
	/// Does nothing once the round has finished. It rebuilds the slot with its stored skin, team
	/// and name at pivot x, y 0, and z -18 for team 1 or z 40 for team 2. It then replaces
	/// players[vNum], which lets Update reattach the crown.
	/// </summary>
	public void RespawnPlayer(int vNum)
	{
		if (!finished)
		{
			GameObject player = Object.Instantiate(GM.Skins[skin[vNum]], base.transform.position, base.transform.rotation);
			if (team[vNum] == 1)
			{
				int pivot = Random.Range(0, pivots1.Length / 2);
				player.transform.position = new Vector3(pivots1[pivot].transform.position.x, 0f, -18f);
			}
			if (team[vNum] == 2)
			{
				int pivot = Random.Range(pivots2.Length / 2, pivots2.Length);
				player.transform.position = new Vector3(pivots2[pivot].transform.position.x, 0f, 40f);
			}
			players[vNum] = player;
			if (vNum == 0)
			{
				Object.Instantiate(GM.playerCircle, player.transform);
				GameObject.Find("textRespawn").GetComponent<textRespawn>().show = false;
				Camera.main.GetComponent<CameraMovement>().hero = player;
			}
			else
			{
				player.GetComponent<Controll>().Bot = true;
				player.GetComponent<Controll>().team = team[vNum];
			}
			player.GetComponent<Controll>().names = names[vNum];
			player.GetComponent<Controll>().num = vNum;
			player.GetComponent<Controll>().StartSettings();
		}
	}

	public void ClickTime()
	{
		Camera.main.GetComponent<Service_hook>().CallVideo(34);
	}

	/// <summary>
	/// Ends the round at once and restores normal time scale.
	/// </summary>
	public void ClickOver()
	{
		Time.timeScale = 1f;
		timer = 9999f;
		t_timer.GetComponent<Text>().text = "0";
		finished = true;
		LevelFinished();
	}

	private void Update()
	{
		// CrownLeaderObj tests false once the leader's object is destroyed, so the crown hides
		// until that slot's respawned object is picked up again.
		if (CrownLeaderObj)
		{
			Crown.transform.position = CrownLeaderObj.transform.position;
		}
		else
		{
			Crown.transform.position = new Vector3(0f, 999f, 0f);
			// The -1 check keeps the lookup from indexing before any leader exists.
			if (CrownLeader > -1 && players[CrownLeader])
			{
				CrownLeaderObj = players[CrownLeader];
			}
		}
		if (gameTimer <= 0f && !finished)
		{
			// In this branch finished stays false, so the panel is reactivated every frame while
			// gameTimer is at or below zero.
			if (GlobalValue.VideoAppear == 1 && Service_hook.reviveCount < 49)
			{
				ExtraTime.SetActive(true);
				ExtraTime.transform.localPosition = Vector3.zero;
			}
			else
			{
				t_timer.GetComponent<Text>().text = "0";
				finished = true;
				LevelFinished();
			}
		}
		else if (gameTimer > 0f)
		{
			gameTimer -= Time.deltaTime;
			// Truncated for display, so 12.7 shows as 12.
			t_timer.GetComponent<Text>().text = (int)gameTimer + string.Empty;
		}
		if (timerResp > -100f)
		{
			timerResp -= Time.deltaTime;
			if (timerResp <= 0f && timerResp > -100f)
			{
				timerResp = -999f;
				RespawnPlayer(0);
			}
			// With the 3 s delay, timerResp 1.5 gives a fill of 0.5 and the text 2.
			circleResp.GetComponent<Image>().fillAmount = 1f - timerResp / 3f;
			t_respawn.GetComponent<Text>().text = ((int)timerResp + 1) + string.Empty;
		}
	}

	/// <summary>
	/// A draw that matches the local nickname is re-rolled once, and the second draw can still
	/// match.
	/// </summary>
	public string GenerateNickname()
	{
		string nickname = string.Empty;
		string[] nicknames = new string[]
		{
			"不想长大", "春田花花", "我自豪", "笨蛋", "天使之翼", "小猪猪", "彩虹独角兽", "秀秀", "该死的温柔", "吴一饭",
			"强迫症患者", "小怪兽", "初夏听雪", "皮皮虾我们走", "雪花姐姐", "果酱吖", "张紫妍", "天使的初吻", "新手上路", "柠檬少女",
			"狂踩大神", "隐世少年", "漂亮兰兰", "掠夺你的心", "妖精的仆人", "拇指姑娘", "青春不朽", "大学舍友", "冰雪", "天然萌",
			"独秀", "蚂蚁吃象", "在校学生", "一天一个样", "怪咖", "迪迦奥特曼", "西瓜太郎", "乡镇小青年", "老村长", "一口茅台酒",
			"低情商男人", "你，是我的人", "可爱污女的大叔", "起司猫君", "東方可爱`≧-≦", "呆萌迷糊", "嗨-龙猫", "笨小蛋〞", "≧高冷萌杀手≦", "從未唄超越℡",
			"竹溪独逸", "Devil邪少", "风随心动", "哥哥很拽", "霸气春哥", "饥渴网恋狗", "该用户已经成仙", "天网恢恢肥而不腻", "鼻涕大佬", "肥趴",
			"首席养猪执行官", "国际辣条协会会长", "悦悦大哥", "思苦", "江月", "执笔江山", "醉态萌生", "阳光正好只欠拥抱", "迷失了自我", "爱恨都随风",
			"用余生告别", "小哥哥", "娇软的酷", "另类导师", "宿凌倾", "残影风", "沐云枫", "傲辰夜", "月离沧", "泽千天",
			"绅士的刺客", "你奈我何", "坦然面对", "深情失套路", "青春不终场", "南境野鬼", "往事干杯", "旧情复燃", "枕边旧宠", "风姿傲骨",
			"魔法小王子", "酷到一无所有", "撩梦首席官", "小野马", "稳场学长", "笙歌歇尽", "口不择言", "深爱醉人", "孤傲像匹狼", "饮尽忌酒",
			"又酷又帅", "独占尤物", "不用留退路", "手提另类笔", "痴情男痞", "拥友如狗", "请叫我英雄", "樱野猫少女", "贝兰萌雪", "无暇阿萌",
			"半傻半疯半纯洁", "草莓味甜唇", "甜宠软妹", "几味少女", "调小鱼的小花猫", "澡澡猫会发光", "吱吱兔", "萌萌乖喵兔兔唔", "柠檬味妹纸", "软软可可爱了",
			"甜度超标", "懒灬猫", "喵咕酱", "软草莓", "初雪未央", "七姑娘", "仙气女孩", "仙女味的小可爱", "粉红酸果酱", "脚踩棉花糖",
			"幼龄少女", "幼稚园萌小疯", "喝露水的仙女", "清晨的小鹿", "海风少女", "月光里", "倒影", "橘子味的香蕉", "萌兔公主", "苩衣慕膤",
			"茶笺油灯", "西窗过雨", "挽风入耳", "辞半夏", "一笑动君心", "黛尽青丝", "雾影飘渺", "清墨悲秋", "北巷南猫", "花香和花",
			"彼岸星光ぐ", "清晓花浅笑", "苍行衣", "薄荷初夏╮", "夜雨微澜", "凡尘如梦", "萌雪甜心", "指尖凝香", "一袭可爱风", "南风与猫",
			"恰似半夏风", "初遇未遇", "搅碎一池星月", "树上猫", "萌动莼喵", "薰衣草得香", "雨歇梧桐泪", "细雨无眠", "哥对爱情过敏", "小瓶盖",
			"小肥宅", "长的省流量", "美少女壮士", "拯救胡萝卜", "飞吧皮卡丘", "猩猩点灯", "越王够贱", "我胸小随我爸", "萌得无药可救", "心已空梦已醒",
			"帅的不敢出门", "囧囧有神", "清白路人", "软嘟嘟", "神经侠侣", "无情的泡面", "标准衰哥"
		};
		nickname = nicknames[Random.Range(0, nicknames.Length)];
		if (nickname == PlayerPrefs.GetString("Nickname"))
		{
			nickname = nicknames[Random.Range(0, nicknames.Length)];
		}
		return nickname;
	}

	public void SetNewScore(int n, GameObject pl, bool bot)
	{
		scores[n]++;
		string text = pl.GetComponent<Controll>().nameText.transform.Find("nam2").GetComponent<TextMesh>().text;
		int best = 0;
		// The strict comparison keeps the lowest index among equal maxima. For example, scores
		// [1,3,3] give leader 1 and best 3.
		for (int i = 0; i < scores.Length; i++)
		{
			if (scores[i] > best)
			{
				best = scores[i];
				CrownLeader = i;
				CrownLeaderObj = players[CrownLeader];
			}
		}
		// A tie at the top hands the crown to the local player. For example, [3,3,1] gives leader
		// 0.
		if (scores[0] == best && best > 0)
		{
			CrownLeader = 0;
			CrownLeaderObj = players[0];
		}
		if (n == 0)
		{
			t_yourScore.GetComponent<Text>().text = scores[0] + string.Empty;
		}
		t_bestScore.GetComponent<Text>().text = best + string.Empty;
		if (CrownLeader == 0)
		{
			// While the local player leads, one random other slot is set to the leader's score
			// minus 0 or 1, so a rival stays close. The leader only changes on the next call.
			scores[Random.Range(1, scores.Length)] = scores[CrownLeader] - Random.Range(0, 2);
		}
		// For the local player only: place 1 shows 120 gold and progress 100; otherwise place is
		// 2-5 and shows 120 - 10 × place, so place 3 gives 90 gold and progress 80. LevelFinished
		// pays the round's gold once.
		if (!bot)
		{
			int gold = 1;
			if (CrownLeader == 0)
			{
				t_place.GetComponent<Text>().text = "1";
				gold = 120;
				PlayerPrefs.SetString("winlose", "win");
				PlayerPrefs.SetInt("progress", 100);
			}
			else
			{
				int place = Random.Range(2, 6);
				t_place.GetComponent<Text>().text = place + string.Empty;
				gold = 120 - place * 10;
				PlayerPrefs.SetString("winlose", "lose");
				PlayerPrefs.SetInt("progress", 110 - place * 10);
			}
			t_gold.GetComponent<Text>().text = gold + string.Empty;
			// The kill count is read back from the displayed score text.
			killCount = int.Parse(t_yourScore.GetComponent<Text>().text);
			GameObject.Find("t_killsMax").GetComponent<Text>().text = killCount + string.Empty;
		}
	}

	/// <summary>
	/// Previews the local player's place, gold and result from the current crown leader, using the
	/// same rule as SetNewScore. The place is redrawn on every call.
	/// </summary>
	public void SetPlayerPlace(int num, GameObject pl, bool bot)
	{
		if (!bot)
		{
			int gold = 1;
			if (CrownLeader == 0)
			{
				t_place.GetComponent<Text>().text = "1";
				gold = 120;
				PlayerPrefs.SetString("winlose", "win");
				PlayerPrefs.SetInt("progress", 100);
			}
			else
			{
				int place = Random.Range(2, 6);
				t_place.GetComponent<Text>().text = place + string.Empty;
				gold = 120 - place * 10;
				PlayerPrefs.SetString("winlose", "lose");
				PlayerPrefs.SetInt("progress", 110 - place * 10);
			}
			t_gold.GetComponent<Text>().text = gold + string.Empty;
			killCount = int.Parse(t_yourScore.GetComponent<Text>().text);
			GameObject.Find("t_killsMax").GetComponent<Text>().text = killCount + string.Empty;
		}
	}

	private void LevelFinished()
	{
		// Ads are requested first. Extra-time objects are then removed under both spellings, and
		// the results panel is moved to centre.
		Camera.main.GetComponent<Service_hook>().CallShowAds();
		if (GameObject.Find("extraTime"))
		{
			Object.Destroy(GameObject.Find("extraTime"));
		}
		if (GameObject.Find("ExtraTime"))
		{
			Object.Destroy(GameObject.Find("ExtraTime"));
		}
		finishedPanal.transform.localPosition = Vector3.zero;
		finished2.SetActive(false);
		killCount = int.Parse(t_yourScore.GetComponent<Text>().text);
		GameObject.Find("t_killsMax").GetComponent<Text>().text = killCount + string.Empty;
		int gold = 1;
		// Only a win advances LevelIndex. The gold shown here is added to the saved total.
		if (CrownLeader == 0)
		{
			t_place.GetComponent<Text>().text = "1";
			gold = 120;
			PlayerPrefs.SetInt("LevelIndex", PlayerPrefs.GetInt("LevelIndex") + 1);
			PlayerPrefs.SetString("winlose", "win");
			PlayerPrefs.SetInt("progress", 100);
		}
		else
		{
			int place = Random.Range(2, 6);
			t_place.GetComponent<Text>().text = place + string.Empty;
			gold = 120 - place * 10;
			PlayerPrefs.SetString("winlose", "lose");
			PlayerPrefs.SetInt("progress", 110 - place * 10);
		}
		GameObject.Find("t_goldEarn").GetComponent<Text>().text = gold + string.Empty;
		t_gold.GetComponent<Text>().text = gold + string.Empty;
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + gold);
		Debug.Log("glod: " + gold);
		// Each surviving player is untagged and loses its Controll, so no character keeps acting
		// after the round.
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i])
			{
				players[i].tag = "Untagged";
				Object.Destroy(players[i].GetComponent<Controll>());
			}
		}
	}

	/// <summary>
	/// Only works while the countdown is positive. The value -1 stays above -100, so the next
	/// Update drops it below zero and respawns slot 0.
	/// </summary>
	public void ButtonReviveNow()
	{
		if (timerResp > 0f)
		{
			timerResp = -1f;
		}
	}
}
