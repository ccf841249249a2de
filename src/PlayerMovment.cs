/*
 * Runs a snake-style chain of segments and the screens around one run. Each fixed tick, the head
 * moves forward at a speed that grows with play time, each following segment lerps toward the one
 * ahead of it, and a held pointer pulls the head sideways. Each _RemoveFirstIndex call drops the
 * head for a point; when only one segment is left, play stops and FixedUpdate shows either the
 * continue panel (with a 5-second countdown in Update) or the game-over screen, switching on
 * GlobalValue.TheRecordNumber[4]. A skin shop keeps coins, unlocked items and the chosen skin in
 * PlayerPrefs, and CheckPlayerSprite applies the chosen skin to the segments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
public class PlayerMovment : MonoBehaviour
{
    /// <summary>
    /// _StartGame and _Continue each append beginsize-1 segments to whatever BodyPart already
    /// holds, e.g. one head plus beginsize 5 gives a chain of 5.
    /// </summary>
    public int beginsize;
    public GameObject bodayprefab;
    /// <summary>
    /// Scratch value, rewritten in Move for each segment as its distance to the segment ahead.
    /// </summary>
    public float dis;
    public Transform curBodyPart;
    public Transform PrevBodypart;
    /// <summary>
    /// Base for _Distance: Move sets _Distance to _F plus _TimeCountSpeed/240.
    /// </summary>
    public float _F;
    /// <summary>
    /// Index 0 is the head. AddBodyPart appends at the tail and _RemoveFirstIndex removes from the
    /// front; most methods index BodyPart[0], so the list must never be empty.
    /// </summary>
    public List<Transform> BodyPart = new List<Transform>();
    public GameObject _Text;

    public bool _isPlay;

    /// <summary>
    /// Stays true after _isPlay turns false, which is how FixedUpdate tells that a run has ended
    /// and picks the continue or game-over screen.
    /// </summary>
    public bool _isStart;

    public GameObject _StartMainMenu;
    public GameObject _Relife;
    public GameObject _GameOver;

    public Text _ScoreText;
    public Text _ScoreTextOnOver;
    public Text _HighScoreTextOver;

    private int _Score;

    /// <summary>
    /// Grows by 0.2 per second of play and is capped at 40 (after 200 seconds), adding up to 8 to
    /// the head speed in Move.
    /// </summary>
    public float _TimeCountSpeed;

    //======================================================================================
    // Audio.
    [HideInInspector]
    public AudioClip[] _Sound;

    private Vector3 mousePosition;

    public bool _Touch;
    public float _Distance;

    public float _x;
    public float _z;

    /// <summary>
    /// Segments still to be added, set by AddBodyPartByInt and used up one at a time in
    /// FixedUpdate.
    /// </summary>
    private int _increseCount;
    private float _TimeCount;

    public Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the head and the pointer, captured on press so that dragging keeps
    /// the head at the same relative spot.
    /// </summary>
    public Vector3 offset;

    private bool _isClick;

    /// <summary>
    /// Divides the follow rate in Move, so a smaller value makes segments close gaps faster.
    /// </summary>
    public float mindistance = .25f;
    // 移动速度
    public float speed = 1f;
    public float rotationspeed = 100f;

    private GameObject Canvas;
    private GameObject MainMenu;
    private GameObject GamePlay1;

    /// <summary>
    /// Kept so _Continue can stop the countdown fill when the player continues early.
    /// </summary>
    private Coroutine countDownRoutine;
    //======================================================================================    
    // Use this for initialization
    void Start()
    {
        // Objects are looked up by name, so the scene needs a Canvas with MainMenu and Gameplay1
        // children, and later a "Main Camera" with a Service component.
        Canvas = GameObject.Find("Canvas");
        MainMenu = Canvas.transform.Find("MainMenu").gameObject;
        GamePlay1 = Canvas.transform.Find("Gameplay1").gameObject;

        _isStart = false;

        transform.localPosition = new Vector3(0, 1, 0);
        // _LoadData writes to GlobalValue.TheRecordNumber before the reload on the next statement,
        // so that array must already exist at this point.
        _LoadData();

        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);

        // -1 is the idle value that Update ignores; any other negative value means the countdown
        // has just run out.
        relifeTimer = -1f;
        service = GameObject.Find("Main Camera").GetComponent<Service>();
    }

    public void _StartGame()
    {
        _PlaythisSound(0);

        // Resets the head to the start point before the chain is rebuilt behind it.
        transform.localPosition = new Vector3(0, -7.91f, 0f);

        for(int i = 0; i < beginsize-1; ++i)
        {
            AddBodyPart();
        }

        // The camera follows the head, and the count text is parented to it so it travels with the
        // chain.
        _Camera.GetComponent<CameraMove>()._Ball = BodyPart[0].gameObject;
        _Text.transform.SetParent(BodyPart[0].gameObject.transform);
        _Text.transform.localPosition = new Vector3(0,0,1.8f);
        _StartMainMenu.SetActive(false);
        _Relife.SetActive(false);
        _GameOver.SetActive(false);

        // The head is shown by its child sprite, while its mesh stays hidden.
        BodyPart[0].GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        BodyPart[0].gameObject.SetActive(true);
        BodyPart[0].GetComponent<MeshRenderer>().enabled = false;
        _Text.GetComponent<MeshRenderer>().enabled = true;
        _isPlay = true;
        _isStart = true;
        _Score = 0;
        _ScoreText.text = string.Empty + _Score;
        _TimeCountSpeed = 0;
        _Distance = 0f;
        _Camera.GetComponent<CameraMove>()._isStop = false;
    }

    /// <summary>
    /// Works like _StartGame but keeps _Score and the head position and plays no sound. It stops
    /// the countdown coroutine and reactivates the head that _RemoveFirstIndex hid.
    /// </summary>
    public void _Continue()
    {
        for (int i = 0; i < beginsize - 1; ++i)
        {
            AddBodyPart();
        }

        _Camera.GetComponent<CameraMove>()._Ball = BodyPart[0].gameObject;
        _Text.transform.SetParent(BodyPart[0].gameObject.transform);
        _Text.transform.localPosition = new Vector3(0, 0, 1.8f);
        _StartMainMenu.SetActive(false);
        _Relife.SetActive(false);
        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
            countDownRoutine = null;
        }
        _GameOver.SetActive(false);

        BodyPart[0].gameObject.SetActive(true);
        BodyPart[0].GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        _Text.GetComponent<MeshRenderer>().enabled = true;
        _isPlay = true;
        _isStart = true;
        _TimeCountSpeed = 0;
        _Distance = 0f;
        _Camera.GetComponent<CameraMove>()._isStop = false;
    }
    public GameObject _Camera;
    public GameObject _Effect;
    public Text _GetCoin;

    void Update()
    {
        // The countdown display rounds up: a timer of 4.3 shows 5 and 0.2 shows 1. Once the timer
        // drops below zero (e.g. 0.01 minus a 0.02 frame gives -0.01), the next frame takes the
        // else branch.
        if(relifeTimer >= 0)
        {
            relifeTimer -= Time.deltaTime ;
            timeOutText.text = string.Empty + (int)(relifeTimer+1);
        }
        else if(relifeTimer != -1)
        {
            // 倒计时结束后直接显示死亡画面
            relifeTimer = -1;
            // Clearing the flag here means the next run that ends offers the continue panel again.
            GlobalValue.TheRecordNumber[4] = 0;
            PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            ShowGameOver();
        }
    }

    void FixedUpdate()
    {
        if (_isPlay)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            _TimeCountSpeed += Time.deltaTime*0.2f;

            if(_TimeCountSpeed >= 40)
            {
                _TimeCountSpeed = 40;
            }

            if (BodyPart.Count > 0)
            {
                Move();
            }

            // Holding Q adds one segment each fixed tick.
            if (Input.GetKey(KeyCode.Q))
            {
                AddBodyPart();
            }

            // Adds at most one segment per tick, because _TimeCount resets after each add; with a
            // step of 0.01 s or more, that is exactly one per tick.
            if (_increseCount > 0)
            {
                _TimeCount += Time.smoothDeltaTime;

                if(_TimeCount>=0.01f)
                {
                    AddBodyPart();
                    _increseCount--;
                    _TimeCount = 0f;
                }
            }
        }
        else if(_isStart)
        {
            // The flag alternates: 0 shows the continue panel and sets 1, and 1 shows game over
            // and sets 0. The activeSelf checks stop the panels from being reopened on every tick.
            if(GlobalValue.TheRecordNumber[4] == 0)
            {

                if(!_Relife.activeSelf && !_GameOver.activeSelf)
                {
                    ShowRelife();
                    GlobalValue.TheRecordNumber[4] = 1;
                    PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                }
            }
            else
            {
                if (!_Relife.activeSelf && !_GameOver.activeSelf)
                {
                    ShowGameOver();
                    GlobalValue.TheRecordNumber[4] = 0;
                    PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                }
            }
        }
    }

    public void Move()
    {
        // This local hides the field: e.g. speed 1 with _TimeCountSpeed 10 moves at 3 units per
        // second.
        float speed = this.speed + (_TimeCountSpeed/5f);
        _Distance = _F + (_TimeCountSpeed/240f);
        // The head moves along its local forward axis, then its rotation is reset so forward stays
        // world z.
        BodyPart[0].Translate(new Vector3(0, 0, 1) * speed * Time.deltaTime);

        BodyPart[0].transform.rotation = Quaternion.identity;

        // Runs front to back, so each segment chases the position its predecessor already reached
        // this tick.
        for (int i = 1; i< BodyPart.Count; ++i)
        {
            curBodyPart = BodyPart[i];

            PrevBodypart = BodyPart[i-1];

            dis = Vector3.Distance(PrevBodypart.position, curBodyPart.position);

            Vector3 newPos = PrevBodypart.position;
            newPos.y = BodyPart[0].position.y;

            // The rate grows with the gap, so far-behind segments catch up faster: e.g. 0.02 s ×
            // 0.5 / 0.25 × 3 gives 0.12. Lerp clamps anything above 1.
            float T = Time.deltaTime * dis / mindistance *speed;

            // Segments closer than the prefab collider radius stay put, which keeps them from
            // piling onto each other.
            if(dis >= bodayprefab.GetComponent<SphereCollider>().radius)
            {
                curBodyPart.position = Vector3.Lerp(curBodyPart.position, newPos, T);
                curBodyPart.rotation = Quaternion.Lerp(curBodyPart.rotation, PrevBodypart.rotation, T);
            }
        }
        
        if(_Touch)
        {
            // Each tick the head's x moves 90% of the way to the pointer x plus the saved offset;
            // y and z are kept.
            var curScreenPose = (Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset);
            BodyPart[0].transform.position = Vector3.Lerp(BodyPart[0].transform.position, new Vector3(curScreenPose.x, BodyPart[0].transform.position.y, BodyPart[0].transform.position.z), 0.9f);
        }
    }

    public void AddBodyPart()
    {
        // Spawns the new segment at the tail's position and rotation under this transform, so it
        // starts stacked on the tail and trails away as Move runs.
        GameObject Body = Instantiate(bodayprefab, BodyPart[BodyPart.Count - 1].position, BodyPart[BodyPart.Count - 1].rotation);
        Body.transform.SetParent(transform);
        BodyPart.Add(Body.transform);
        _Text.GetComponent<TextMesh>().text = string.Empty + BodyPart.Count;
        CheckPlayerSprite();
    }

    /// <summary>
    /// Only the head keeps its collider enabled. With a single segment the first branch wins, so it
    /// shows as a head, not a tail.
    /// </summary>
    public void CheckPlayerSprite()
    {
        for (int i = 0; i < BodyPart.Count; i++)
        {
            if (i == 0)
            {
                BodyPart[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = _SelectedHeadSprite;
                BodyPart[i].GetComponent<SphereCollider>().enabled = true;
            }
            else if (i == BodyPart.Count - 1)
            {
                BodyPart[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = _SelectedTailSprtie;
                BodyPart[i].GetComponent<SphereCollider>().enabled = false;
            }
            else
            {
                BodyPart[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = _SelectedBodySprtie;
                BodyPart[i].GetComponent<SphereCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Replaces the pending count rather than adding to it.
    /// </summary>
    public void AddBodyPartByInt(int i)
    {
        _increseCount = i;
    }

    public void _MouseUp()
    {
        _Touch = false;
    }

    /// <summary>
    /// Captures the offset once per press; _MouseUp clears _Touch so the next press takes a fresh
    /// offset.
    /// </summary>
    public void _OnMouseDown()
    {
        if(!_Touch)
        {
            screenPoint = Camera.main.WorldToScreenPoint(this.BodyPart[0].transform.position);
            offset = BodyPart[0].transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);

            _Touch = true;
        }
    }

    public void _OnMouseDrag()
    {
    }
    GameObject _TempHead;
    /// <summary>
    /// With more than one segment, the head is destroyed and the next segment becomes the head
    /// (camera target, rotation, count text, sprites). With one segment left, the run ends: score
    /// texts and coins are refreshed, the head is hidden and play and the camera stop, so
    /// FixedUpdate takes over.
    /// </summary>
    public void _RemoveFirstIndex()
    {
        if (BodyPart.Count > 1)
        {
            _TempHead = BodyPart[0].gameObject;
            Destroy(Instantiate(_Effect, BodyPart[0].transform.position, _Effect.transform.rotation),0.3f);
            BodyPart.RemoveAt(0);
            Destroy(_TempHead);
            _Camera.GetComponent<CameraMove>()._Ball = BodyPart[0].gameObject;
            BodyPart[0].transform.rotation = Quaternion.identity;
            _Text.transform.SetParent(BodyPart[0].gameObject.transform);
            _Text.transform.localPosition = new Vector3(0, 0, 1.8f);
            _Text.GetComponent<TextMesh>().text = string.Empty + BodyPart.Count;
            CheckPlayerSprite();

            // CancelInvoke drops any earlier pending call, so quick repeated hits leave a single
            // camera restart 0.1 s after the last one.
            CancelInvoke();
            Invoke("_Move", 0.1f);

            _Score ++;
            _ScoreText.text = string.Empty + _Score;
        }
        else
        {
            _Score ++;
            _ScoreText.text = string.Empty + _Score;
            showRelifeScore.text = string.Empty + _Score;
            _ScoreTextOnOver.text = string.Empty + _Score;
            _UpdateCoin();
            BodyPart[0].gameObject.SetActive(false);
            BodyPart[0].GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            _isPlay = false;
            _Camera.GetComponent<CameraMove>()._isStop = true;
        }
        _PlaythisSound(0);
    }

    private void _Move()
    {
        // Looks the camera up by name on every call.
        GameObject.Find("Main Camera").GetComponent<CameraMove>()._isStop = false;
    }

    public Sprite[] _HeadTexture, _TailTexture, _BodyTexture;

    /// <summary>
    /// One index picks matching entries from the head, body and tail sprite arrays, so all three
    /// need that index. Segments already spawned keep their sprites until the next
    /// CheckPlayerSprite.
    /// </summary>
    public void _SelectedPicture(int _i)
    {
        _SelectedHeadSprite = _HeadTexture[_i];
        _SelectedBodySprtie = _BodyTexture[_i];
        _SelectedTailSprtie = _TailTexture[_i];

        _StartMenuHeadImage.sprite = _SelectedHeadSprite;
        
        for(int i = 0; i < 3; ++i)
        {
            _StartMenuBodyImage[i].sprite = _SelectedBodySprtie;
        }
        _StartMenuTailImage.sprite = _SelectedTailSprtie;

        // Resets every select button to the default label first, so only the chosen one shows the
        // selected label.
        foreach(GameObject Btm in _SelectedBtm)
        {
            Btm.transform.GetChild(0).gameObject.GetComponent<Text>().text = "选择";
        }
        _SelectedBtm[_i].transform.GetChild(0).gameObject.GetComponent<Text>().text = "已选择";

        _SelectedID = _i;

        PlayerPrefs.SetInt("SelectedID", _SelectedID);
    }
    public Sprite _SelectedHeadSprite;
    public Sprite _SelectedBodySprtie;
    public Sprite _SelectedTailSprtie;
    public Image _StartMenuHeadImage;
    public Image[] _StartMenuBodyImage;
    public Image _StartMenuTailImage;

    public int[] _PriceOnShop;
    public int[] _UnlockItem;
    public GameObject[] _BuyBtm;
    public GameObject[] _SelectedBtm;

    public int _SelectedID;
    public GameObject Shop;

    public void OpenShop()
    {
        Shop.SetActive(true);
        // GlobalValue.VideoAppear == 1 shows the video button; any other value hides it.
        if (GlobalValue.VideoAppear == 1)
        {
            ShopVideoBtn.SetActive(true);

        }
        else
        {
            ShopVideoBtn.SetActive(false);

        }
    }
    public void ExitShop()
    {
        Shop.SetActive(false);
    }

    public int _BuyId;
    public GameObject _BuyPanel;
    public GameObject _NotMoreMoney;
    public int _Coin;
    private Service service;


    /// <summary>
    /// With enough coins the purchase goes through at once; otherwise a toast is shown and nothing
    /// changes.
    /// </summary>
    public void _BuyThis(int i)
    {
        _BuyId = i;

        if(_Coin >= _PriceOnShop[_BuyId])
        {
            _ConfirmBuy();
        }
        else
        {
            service.CallShowToast("金币不足！");
        }
    }

    /// <summary>
    /// The coin balance must be saved before _UpdateCoin, because that call reloads _Coin from
    /// PlayerPrefs and would otherwise bring back the old balance.
    /// </summary>
    public void _ConfirmBuy()
    {
        _Coin -= _PriceOnShop[_BuyId];
        _BuyPanel.SetActive(false);
        _UnlockItem[_BuyId]=1;
        _BuyBtm[_BuyId].SetActive(false);
        _SelectedBtm[_BuyId].SetActive(true);
        _SelectedPicture(_BuyId);
        PlayerPrefs.SetInt("Coin", _Coin);
        PlayerPrefsExtend.SetIntArray("_UnlockSave", _UnlockItem);
        _PlaythisSound(2);
        _UpdateCoin();
    }

    public GameObject ShopVideoBtn;

    public Text[] _CoinText;
    public void _UpdateCoin()
    {
        // Overwrites the in-memory balance with the saved one, so every change to _Coin has to be
        // written to "Coin" before this runs.
        _Coin = PlayerPrefs.GetInt("Coin", 0);

        foreach (Text coinText in _CoinText)
        {
            coinText.text = "金币 : " + _Coin;
        }
    }
    public void _LoadData()
    {
        // Item 0 is always unlocked. The loop runs over _UnlockItem.Length, so _BuyBtm and
        // _SelectedBtm need at least that many entries.
        _UnlockItem = PlayerPrefsExtend.GetIntArray("_UnlockSave", 0, 6);
        _UnlockItem[0] = 1;
        GlobalValue.TheRecordNumber[4] = 0;
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
        for (int i = 0; i < _UnlockItem.Length; i++)
        {
            if (_UnlockItem[i] == 0)
            {
                _BuyBtm[i].SetActive(true);
                _SelectedBtm[i].SetActive(false);
            }
            else
            {
                _BuyBtm[i].SetActive(false);
                _SelectedBtm[i].SetActive(true);
            }
        }
        _SelectedID = PlayerPrefs.GetInt("SelectedID", 0);
        _SelectedPicture(_SelectedID);
        _UpdateCoin();
    }

    public void _PlaythisSound(int i)
    {
        // Index 0 is played on start and on each head loss, and 2 on purchase and at countdown
        // start.
        GetComponent<AudioSource>().PlayOneShot(_Sound[i]);
    }

    public void Back()
    {
        SceneManager.LoadScene("Mainmenu");
    }

    public void BackToMap()
    {
        SceneManager.LoadScene("Snake");
    }

    public Button RelifeBtn;
    public Sprite[] relifeBtnSprite;
    public Button RelifeVideoBtn;
    public Button RelifeRateBtn;
    public Text showRelifeCoin;
    public Text showRelifeScore;
    public Text showRelifeHighScore;
    public Text timeOutText;
    public float relifeTimer;
    public Image adTimerImage;

    public Button VideoBtn;
    public Button CommentBtn;

    /// <summary>
    /// Starts a 5-second countdown that Update decrements, plus a fill coroutine. The button sprite
    /// at index 1 is used when videos appear, otherwise index 0.
    /// </summary>
    private void ShowRelife()
    {
        Time.timeScale = 1f;
        _Relife.SetActive(true);
        countDownRoutine = StartCoroutine(showCountDown());

        if (GlobalValue.VideoAppear == 1)
        {
            RelifeBtn.gameObject.GetComponent<Image>().sprite = relifeBtnSprite[1];

        }
        else
        {
            RelifeBtn.gameObject.GetComponent<Image>().sprite = relifeBtnSprite[0];

        }
        relifeTimer = 5f;
        showRelifeHighScore.text = "历史最高分 : " + PlayerPrefs.GetInt("_HighScore", 0);

        showRelifeCoin.text = _Coin+"";

        GlobalValue.TheRecordNumber[4] = 1;

        PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

    }

    /// <summary>
    /// On the coin path, 200 coins are spent and saved, play resumes, and relifeTimer is set to -1
    /// so Update does not open game over.
    /// </summary>
    public void SpendCoinOrWatchAdToContinue()
    {
        if (GlobalValue.VideoAppear == 1)
        {
            // 观看视频继续
            service.CallVideo(8);
        }
        else
        {
            // 使用200金币继续
            if(_Coin >= 200)
            {
                _Coin -= 200;
                PlayerPrefs.SetInt("Coin", _Coin);
                _Continue();
                relifeTimer = -1;
            }
            else
            {
                service.CallShowToast("金币不足!");
            }
        }
    }
    /// <summary>
    /// Steps the fill from 1 down by 0.01 with 0.036 s waits, about 100 steps or 3.6 s, so it
    /// empties before the 5-second timer runs out.
    /// </summary>
    public IEnumerator showCountDown()
    {
        GetComponent<AudioSource>().PlayOneShot(_Sound[2]);
        for(float i = 1; i > 0; i -= 0.01f)
        {
            adTimerImage.fillAmount = i;
            yield return new WaitForSeconds(0.036f);
        }

        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().clip = null;
    }

    /// <summary>
    /// Coins awarded equal the score only above 5: a score of 5 earns 0 and a score of 12 earns 12.
    /// The high score shown is the larger of this score and the saved one, before the saved one is
    /// updated.
    /// </summary>
    public void ShowGameOver()
    {
        _GameOver.SetActive(true);
        if (_Relife.activeSelf)
        {
            _Relife.SetActive(false);
        }
        ShowBeyond();
        int Coin = 0;

        if (_Score <= 5)
        {
            Coin = 0;
            _Coin += Coin;
        }
        else
        {
            Coin = _Score;
            _Coin += Coin;
        }

        _HighScoreTextOver.text = "历史最高分 : " + Mathf.Max(_Score, PlayerPrefs.GetInt("_HighScore", 0));
        _GetCoin.text = "获得金币 : " + Coin;
        PlayerPrefs.SetInt("Coin", _Coin);
        _UpdateCoin();

        if (GlobalValue.VideoAppear == 1)
        {
            VideoBtn.gameObject.SetActive(true);
        }
        else
        {
            VideoBtn.gameObject.SetActive(false);
        }

        if(GlobalValue.CommentAppear == 1)
        {
            CommentBtn.gameObject.SetActive(true);
        }
        else
        {
            CommentBtn.gameObject.SetActive(false);
        }

        if (_Score > PlayerPrefs.GetInt("_HighScore", 0))
        {
            PlayerPrefs.SetInt("_HighScore", _Score);
        }

        // Ads are requested only if the main camera has a Service component.
        if (Camera.main.GetComponent<Service>() != null)
        {
            Camera.main.GetComponent<Service>().CallShowAds();
        }
    }

    public Text RankText;
    public float RankPercent;
    /// <summary>
    /// Parallel tables: score boundaries 0/100/200/500/1000, the percent at the start of each band,
    /// and each band's upper fraction.
    /// </summary>
    private float[] periodBasedScore = new float[5] { 0,72,80,90,99.2f };
    private float[] periodUpLimit = new float[5] { 0,0.72f,0.80f,0.90f,0.95f};
    private float[] scoredPeriod = new float[5] { 0, 100, 200, 500, 1000 };
    /// <summary>
    /// Interpolates inside the band (scoredPeriod[i], scoredPeriod[i+1]]. E.g. a score of 150 is in
    /// band 1, where each point adds (0.80-0.72)*100/100 = 0.08, giving 72 + 50*0.08 = 76. A score
    /// of 50 gives 50*0.72 = 36, and scores above 1000 get 99.2.
    /// </summary>
    private void ShowBeyond()
    {
        for(int i = 0; i < 4; i++)
        {
            if(_Score == 0)
            {
                RankPercent = 0;
            }
            else if (_Score > scoredPeriod[i] && _Score <= scoredPeriod[i + 1])
            {
                float specificPercent = (periodUpLimit[i+1] - periodUpLimit[i])*100/(scoredPeriod[i+1] - scoredPeriod[i]);
                RankPercent = periodBasedScore[i] + (_Score - scoredPeriod[i])*specificPercent;
            }
            else if(_Score > scoredPeriod[4])
            {
                RankPercent = 99.2f;
            }
        }
        // RankPercent is rounded to one decimal place for display.
        RankText.text = "超越了全国" + System.Math.Round(RankPercent, 1) + "% 的玩家";
    }

}
