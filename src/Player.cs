/*
 * Runs one round of a press-and-release jumping game: holding the mouse button squashes the
 * character and the stage under it, and releasing launches it with an impulse that grows with the
 * hold time. Collisions decide the outcome: a clean top landing on a new stage scores, picks a new
 * direction, spawns the next stage, tints the ground and moves the camera, while touching the
 * ground or a stage side ends the run. Ending the run waits two seconds, then either offers a five
 * second revive panel or shows the rank panel. The flag _enableInput gates input between these
 * phases.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;  
using System;

public class Player : MonoBehaviour {
    public Service service;

    /// <summary>
    /// Upper bound of the random gap used by SpawnStage; the lower bound is fixed at 1.1.
    /// </summary>
    public float MaxDistance = 5f;
	/// <summary>
	/// Multiplies the hold time into the sideways impulse: holding 0.5 s with Factor 4 adds 2 units
	/// along _direction to the fixed upward 6.
	/// </summary>
	public float Factor;
	public GameObject Stage;
	public Text TotalScoreText;
	public GameObject Particle;
	public Transform Head;
	public Transform Body;
	public Text SingleScoreText;
	public GameObject PerfectEffect;
    public GameObject RankPanel;
    public GameObject RelifePanel;
    public GameObject RankScore;
    public GameObject TotalRankScore;
    public Text AwardText;

    /// <summary>
    /// Keeps the score from being added to the saved coins more than once while this component
    /// lives, for example when the rank panel is shown again after a revive.
    /// </summary>
    private bool getedAward;

    public Button VideoBtn;
    public Button CommentBtn;
    public Button BackStartButton;
    public Button ExitButton;
    public Button RestartButton;
    public Button RelifeButton;
    /// <summary>
    /// Index 0 is shown when reviving costs coins, index 1 when it goes through the video call.
    /// </summary>
    public Sprite[] relifeBtnSprite;

    public Text timeOutText;
    /// <summary>
    /// -1 means no countdown; zero or above is counting down; any other negative value means the
    /// countdown just ran out, which Update handles once.
    /// </summary>
    public float relifeTimer;
    public Image adTimerImage;

    private Rigidbody _rigidbody;
	private float _startTime;
	private GameObject _currentStage;
	private GameObject _targetStage;
	/// <summary>
	/// Set only to (1,0,0) or (0,0,1), here and in RandomDirection, so OnJump's two rotation checks
	/// cover every case.
	/// </summary>
	private Vector3 _direction = new Vector3(1f, 0, 0);
	/// <summary>
	/// Offset from the midpoint of the two stages to the camera, captured once in Start and
	/// reapplied by MoveCamera after each landing.
	/// </summary>
	private Vector3 _cameraRelativePosition;
	private int _score;
    private int TheBestScore;
	/// <summary>
	/// Doubles on each centered landing and resets to 1 otherwise, so a perfect streak scores 2, 4,
	/// 8 and so on.
	/// </summary>
	private int _lastReward = 1;
	private bool _isUpdateScoreAnimation;
	private float _scoreAnimationStartTime;
	private bool _enableInput = true;
    /// <summary>
    /// Name of the PlayerPrefs key behind the Status property.
    /// </summary>
    public static string status = "status";
    /// <summary>
    /// Every spawned stage in spawn order; the last is the target, and the one before it is where
    /// the player last landed, which Relife relies on.
    /// </summary>
    List<GameObject> stageList = new List<GameObject>();

    private Material groundMaterial;
	/// <summary>
	/// Red-channel step per landing, in 0 to 255 units.
	/// </summary>
	private float colorFade = 3f;

    private AudioSource CameraAudioSource;
    private AudioController audioController;

    private bool gameOver;

    public Text RankText;
    public float RankPercent;
    /// <summary>
    /// These three tables define score bands for ShowBeyond: scoredPeriod holds the band limits,
    /// periodBasedScore the percent at each band's start, and differences of periodUpLimit times
    /// 100 the percent gained across a band.
    /// </summary>
    float[] periodBasedScore = new float[] { 0, 72, 80, 90, 99.2f };
    float[] periodUpLimit = new float[] { 0, 0.72f, 0.8f, 0.9f, 0.95f };
    float[] scoredPeriod = new float[] { 0, 100, 200, 500, 1000 };

    private int _Coin;
    public Text gameReliveCoin;

    /// <summary>
    /// Creates the key with value 1 when absent; Start resets it to 1 each round, so the tint
    /// always begins by rising.
    /// </summary>
    public static int Status
    {
        get
        {
            if (!PlayerPrefs.HasKey(status))
            {
                PlayerPrefs.SetInt(status, 1);
            }
            return PlayerPrefs.GetInt(status, 1);
        }
        set
        {
            PlayerPrefs.SetInt(status, value);
        }
    }


    private float lastRealTime;
    private float realDeltaTime;

    /// <summary>
    /// _currentStage must be set and SpawnStage called before the camera offset is computed,
    /// because that line reads _targetStage.
    /// </summary>
    private void Start()
    {
        Status = 1;
        _rigidbody = GetComponent<Rigidbody>();
        _rigidbody.centerOfMass = Vector3.zero;

        groundMaterial = GameObject.Find("Ground").GetComponent<MeshRenderer>().material;

        CameraAudioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
        audioController = GameObject.Find("AudioController").GetComponent<AudioController>();
        audioController.PlayStart();

        _currentStage = Stage;
        SpawnStage();

        if (GlobalValue.VideoAppear == 1)
        {
            VideoBtn.gameObject.SetActive(true);
        }
        else
        {
            VideoBtn.gameObject.SetActive(false);
        }
        if (GlobalValue.CommentAppear == 1)
        {
            CommentBtn.gameObject.SetActive(true);
        }
        else
        {
            CommentBtn.gameObject.SetActive(false);
        }

        // Element 1 of this array is read by OnGameOver and written back by ShowRelife and
        // ShowGameOver.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        _Coin = PlayerPrefs.GetInt("Coin", 0);


        _cameraRelativePosition = Camera.main.transform.position - (_currentStage.transform.position + _targetStage.transform.position) / 2;

        BackStartButton.onClick.AddListener(() => {
            SceneManager.LoadScene("StartJump");
            getedAward = false;
        });
        ExitButton.onClick.AddListener(() => {
            SceneManager.LoadScene("StartJump");
            getedAward = false;
        });

        // The coin path costs 200 saved coins, hides the panel and revives; setting relifeTimer to
        // -1 stops the countdown so Update does not also show the rank panel.
        RelifeButton.onClick.AddListener(() =>
        {
            if (GlobalValue.VideoAppear == 1)
            {
                service.CallVideo(15);
            }
            else
            {
                if (_Coin >= 200)
                {
                    _Coin -= 200;
                    PlayerPrefs.SetInt("Coin", _Coin);
                    RelifePanel.SetActive(false);
                    Relife();
                    relifeTimer = -1;
                }
                else
                {
                    service.CallShowToast("金币不足!");
                }
            }
        });

        RestartButton.onClick.AddListener(()=> { SceneManager.LoadScene("JumpJump"); getedAward = false; });
        VideoBtn.onClick.AddListener(() => { service.CallVideo(1); });
        CommentBtn.onClick.AddListener(() => { service.CallComment(1); });
        TotalScoreText.gameObject.SetActive(true);

        this.gameOver = false;

        // Starts with no revive countdown.
        relifeTimer = -1;
    }

    private void Update()
    {
        if (relifeTimer >= 0)
        {
            relifeTimer -= Time.deltaTime;
            // The +1 makes the display round up: 4.3 seconds left shows 5.
            timeOutText.text = "" + (int)(relifeTimer + 1);
        }
        else if (relifeTimer != -1)
        {
            relifeTimer = -1;
            RelifePanel.SetActive(false);
            ShowGameOver();
        }

        if (_enableInput)
        {
            // Resetting the audio timer restarts the click sound sequence, and unfreezing rotation
            // lets the flip tween turn the body.
            if (Input.GetMouseButtonDown(0))
            {
                audioController.timer = 0;
                _startTime = Time.time;
                Particle.SetActive(true);
                _rigidbody.freezeRotation = false;
                gameObject.transform.localEulerAngles = new Vector3(0,0,0);
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Release tweens the body, head and stage back to their resting values while the
                // jump starts, and input stays off until the next landing.
                OnJump(Time.time - _startTime);
                Particle.SetActive(false);
                Body.transform.DOScale(0.2f, 0.2f);
                Head.transform.DOLocalMoveY(0.55f, 0.2f);
                _currentStage.transform.DOLocalMoveY(-0.25f, 0.2f);

                _currentStage.transform.DOScaleY(0.5f, 0.2f);
                CameraAudioSource.Stop();
                _enableInput = false;
            }
            if (Input.GetMouseButton(0))
            {
                PlayClickBox();

                // A spawned stage starts at y-scale 0.5 and shrinks 0.06 per second, so
                // compression stops after about 2.5 s of holding.
                if (_currentStage.transform.localScale.y >= 0.35f) 
                {
                    Body.transform.localScale += new Vector3(1f, -1f, 1f) * 0.01f * Time.deltaTime;
                    Head.transform.localPosition += new Vector3(0f, -1f, 0f) * 0.01f * Time.deltaTime;
                    _currentStage.transform.localScale += new Vector3(0, -1f, 0) * 0.06f * Time.deltaTime;
                    _currentStage.transform.localPosition += new Vector3(0, -1, 0) * 0.06f * Time.deltaTime;
                }
            }
        }
        if (_isUpdateScoreAnimation)
        {
            UpdateScoreAnimation();
        }

    }

    /// <summary>
    /// Applies one impulse of (0, 6, 0) plus _direction times elapse times Factor, and tweens a
    /// full 360 degree flip over 1.2 s around the axis that matches the direction of travel.
    /// </summary>
    private void OnJump(float elapse)
	{
		_rigidbody.AddForce(new Vector3(0f, 6f) + _direction * elapse * Factor, ForceMode.Impulse);
        if (_direction == new Vector3(1f, 0f, 0))
        {
            transform.DOLocalRotate(new Vector3(0f, 0, -360), 1.2f, RotateMode.LocalAxisAdd);
        }
        if (_direction == new Vector3(0, 0f, 1f))
        {
            transform.DOLocalRotate(new Vector3(360f, 0, 0), 1.2f, RotateMode.LocalAxisAdd);
        }
    }

    void SetPlayerInCenter(float elapse)
    {
        Vector3 targetPosition = new Vector3();
        float mass = _rigidbody.mass;
        Vector3 force = new Vector3(0f, 6f) + _direction * elapse * Factor;
        Vector3 accelerateUp = force / mass;
        float gravityY = Physics.gravity.y;
        float jumpTimeUp = accelerateUp.y / Mathf.Abs(gravityY);
        Vector3 offsetValue = _direction * elapse * Factor * jumpTimeUp;
        targetPosition = transform.position + offsetValue;
        Debug.Log("targetPosition == " + targetPosition);

        if (_direction == new Vector3(1f, 0f, 0))
        {
            targetPosition = new Vector3(targetPosition.x, transform.position.y, Stage.transform.position.z);
            Vector3.Lerp(transform.position, targetPosition, 1f / elapse);
        }
        else if(_direction == new Vector3(0f, 0, 1f))
        {
            targetPosition = new Vector3(Stage.transform.position.x, transform.position.y, targetPosition.z);
            Vector3.Lerp(transform.position, targetPosition, 1f / elapse);
        }
    }

    /// <summary>
    /// Clones the prototype stage along the current direction at a random 1.1 to MaxDistance from
    /// the current stage, with a random square footprint of 0.5 to 1 and height scale 0.5, and
    /// makes it the new target.
    /// </summary>
    private void SpawnStage()
	{
		GameObject stage = Instantiate(Stage);
		_targetStage = stage;
		stage.transform.position = _currentStage.transform.position + _direction * UnityEngine.Random.Range(1.1f, MaxDistance);
        var scale = UnityEngine.Random.Range(0.5f, 1f);
        stage.transform.localScale = new Vector3(scale, 0.5f, scale);
        stageList.Add(stage);
	}

    /// <summary>
    /// Moves the ground's red channel by 3/255 per landing, ping-ponging between 0 and 1, so a full
    /// sweep takes about 85 landings each way.
    /// </summary>
    void ChangeGround()
    {
        if (Status == 1)//渐变为红色
        {
            groundMaterial.color = new Color(groundMaterial.color.r + colorFade / 255, groundMaterial.color.g, groundMaterial.color.b, 1f);
            if (groundMaterial.color.r >= 1)
            {
                Status = 2;
                groundMaterial.color = new Color(1f, groundMaterial.color.g, groundMaterial.color.b, 1f);
            }
        }
        else if (Status == 2)
        {
            groundMaterial.color = new Color(groundMaterial.color.r - colorFade / 255, groundMaterial.color.g, groundMaterial.color.b, 1f);
            if (groundMaterial.color.r <= 0)
            {
                Status = 1;
                groundMaterial.color = new Color(0f, groundMaterial.color.g, groundMaterial.color.b, 1f);
            }
        }
    }

    /// <summary>
    /// Leaving any surface speeds the game to 1.8 times and blocks input until a landing re-enables
    /// it.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        Time.timeScale = 1.8f;
        _enableInput = false;
    }

    /// <summary>
    /// A landing counts only with exactly one contact whose normal is exactly up; any other touch,
    /// or touching the ground, ends the run, and the gameOver flag keeps OnGameOver from starting
    /// twice.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        Time.timeScale = 1f;
        if (collision.gameObject.name == "Ground")
        {
            if (!this.gameOver)
            {
                StartCoroutine(OnGameOver());
                this.gameOver = true;
            }
        }
        else if (_currentStage != collision.gameObject)
        {
            // Landing on a new stage: it becomes current before scoring, because AddScore measures
            // distance from its center, and SpawnStage must run before MoveCamera so the camera
            // aims at the new target.
            if (collision.contacts.Length == 1 && collision.contacts[0].normal == Vector3.up)
            {
                _currentStage = collision.gameObject;
                AddScore(collision.contacts);
                RandomDirection();
                SpawnStage();
                ChangeGround();

                MoveCamera();
                _rigidbody.freezeRotation = true;
                _enableInput = true;
                // A press made in the air was ignored, so a hold through the landing counts from here.
                _startTime = Time.time;
            }
            else
            {
                if (!this.gameOver)
                {
                    StartCoroutine(OnGameOver());
                    this.gameOver = true;
                }
            }
        }
        else
        {
            // Landing back on the current stage, as after a revive, restores input without scoring
            // or spawning.
            if (collision.contacts.Length == 1 && collision.contacts[0].normal == Vector3.up)
            {
                _rigidbody.freezeRotation = true;
                _enableInput = true;
                _startTime = Time.time;
            }
            else
            {
                if (!this.gameOver)
                {
                    StartCoroutine(OnGameOver());
                    this.gameOver = true;
                }
            }
        }
    }

    /// <summary>
    /// Scores by the horizontal distance between the first contact point and the stage center;
    /// under 0.1 counts as perfect.
    /// </summary>
    void AddScore(ContactPoint[] contacts)
    {
        if (contacts.Length > 0)
        {
            Vector3 contactsPoint = contacts[0].point;
            contactsPoint.y = 0f;
            Vector3 currentStagePosition = _currentStage.transform.position;
            currentStagePosition.y = 0f;

            var distance = Vector3.Distance(contactsPoint, currentStagePosition);
            if (distance < 0.1)
            {
                _lastReward *= 2;
                Instantiate(PerfectEffect).transform.localPosition = contactsPoint;
            }
            else
            {
                _lastReward = 1;
            }

            _score += _lastReward;
            TotalScoreText.text = _score.ToString();
            ShowScoreAnimation();
            // The combo clip index is _lastReward / 2: reward 1 gives 0, 2 gives 1, 4 gives 2, 8
            // gives 4; an index beyond the clips falls back to the last clip.
            if (_lastReward / 2 < audioController.ComboClip.Length)
            {
                for (int i = 0; i < audioController.ComboClip.Length; i++)
                {
                    if (_lastReward / 2 == i)
                    {
                        audioController.PlayCombo(i);
                    }
                }
            }
            else
            {
                audioController.PlayCombo(audioController.ComboClip.Length - 1);
            }
            
        }
    }

    /// <summary>
    /// The two second wait uses scaled time; afterwards the revive panel is offered only when
    /// element 1 of the record array is 0.
    /// </summary>
    IEnumerator OnGameOver()
    {
        _enableInput = false;
        audioController.PlayFail();
        yield return new WaitForSeconds(2);
        if (GlobalValue.TheRecordNumber[1] == 0)
        {
            ShowRelife();
        }
        else
        {
            ShowGameOver();
        }
    }

    /// <summary>
    /// Starts a one second rise-and-fade of the single-landing score label driven by Update.
    /// </summary>
    void ShowScoreAnimation()
    {
        _isUpdateScoreAnimation = true;
        _scoreAnimationStartTime = Time.time;
        SingleScoreText.text = "+" + _lastReward;
    }

    void UpdateScoreAnimation()
    {
        if (Time.time - _scoreAnimationStartTime > 1)
        {
            _isUpdateScoreAnimation = false;
        }
        Vector2 pos = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
        // The label starts 200 pixels above the player's screen position and rises 400 more over a
        // second; Lerp clamps past one second, so it ends fully transparent.
        SingleScoreText.transform.position = pos + new Vector2(0, 200f) + Vector2.Lerp(Vector2.zero, new Vector2(0, 400), Time.time - _scoreAnimationStartTime);
        SingleScoreText.color = Color.Lerp(Color.black, new Color(0, 0, 0, 0), Time.time - _scoreAnimationStartTime);
    }

	void RandomDirection()
	{
		// Picks x or z with equal odds and turns the body so its right axis faces the new
		// direction.
		_direction = UnityEngine.Random.Range(0, 2) == 0 ? new Vector3(1f, 0, 0) : new Vector3(0, 0, 1f);
		transform.right = _direction;
	}

	void MoveCamera()
	{
		// Tweens over one second to the midpoint of the current and target stages plus the offset
		// saved in Start.
		Camera.main.transform.DOMove((_currentStage.transform.position + _targetStage.transform.position) / 2 + _cameraRelativePosition, 1f);
	}

    void ShowRelife()
    {
        if (TotalScoreText.gameObject.activeSelf)
        {
            TotalScoreText.gameObject.SetActive(false);
        }
        // Time scale is reset so the countdown in Update runs at normal speed.
        Time.timeScale = 1;
        RelifePanel.SetActive(true);

        StartCoroutine(showCountDown());

        if (GlobalValue.VideoAppear == 1)
        {
            RelifeButton.gameObject.GetComponent<Image>().sprite = relifeBtnSprite[1];
        }
        else
        {
            RelifeButton.gameObject.GetComponent<Image>().sprite = relifeBtnSprite[0];
        }

        relifeTimer = 5f;
        gameReliveCoin.text = "" + _Coin;
        // Saving 1 makes the next death skip the revive offer and go straight to ShowGameOver,
        // which clears it again.
        GlobalValue.TheRecordNumber[1] = 1;
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
    }

    /// <summary>
    /// Drains the ring image in about 100 steps of 0.036 s, roughly 3.6 s, while the timer sound
    /// plays.
    /// </summary>
    public IEnumerator showCountDown()
    {
        AudioController.instance.PlayTimerSound();
        for (float i = 1; i > 0; i -= 1f/100)
        {
            adTimerImage.fillAmount = i;
            yield return new WaitForSeconds(0.036f);
        }
        AudioController.instance.StopTimerSound();
    }

    /// <summary>
    /// Adds this run's score to the saved coins once, updates the saved best score, fills the rank
    /// text and clears the revive flag so the next death offers a revive again.
    /// </summary>
    void ShowGameOver()
    {
        service.CallShowAds();
        if (TotalScoreText.gameObject.activeSelf)
        {
            TotalScoreText.gameObject.SetActive(false);
        }
        RankPanel.SetActive(true);
        RankScore.GetComponent<Text>().text = _score.ToString();
        AwardText.text = "获得" + _score + "金币";
        if (!getedAward)
        {
            getedAward = true;
            int curCoin = PlayerPrefs.GetInt("Coin", 0);
            curCoin += _score;
            PlayerPrefs.SetInt("Coin", curCoin);
        }

        // The label shows the best including this run.
        TheBestScore = PlayerPrefs.GetInt("TheBestScore");
        TotalRankScore.GetComponent<Text>().text = "历史最高得分: " + Mathf.Max(_score, TheBestScore).ToString();
        if (_score > TheBestScore)
        {
            TheBestScore = _score;
            PlayerPrefs.SetInt("TheBestScore", TheBestScore);
        }

        ShowBeyond();

        if (GlobalValue.TheRecordNumber[1] > 0)
        {
            GlobalValue.TheRecordNumber[1] = 0;
            PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
        }
    }

    /// <summary>
    /// Maps the score to a percent by linear steps inside its band: 150 lies in (100, 200], the
    /// step is (0.8 - 0.72) * 100 / 100 = 0.08, so the percent is 72 + 50 * 0.08 = 76.
    /// </summary>
    void ShowBeyond()
    {
        for (int i = 0; i < 4; i++)
        {
            if (_score == 0)
            {
                RankPercent = 0;
            }
            if (_score > scoredPeriod[i] && _score <= scoredPeriod[i + 1])
            {
                float unitPercent = (periodUpLimit[i + 1] - periodUpLimit[i]) * 100 / (scoredPeriod[i + 1] - scoredPeriod[i]);
                RankPercent = periodBasedScore[i] + (_score - scoredPeriod[i]) * unitPercent;
            }
            else if (_score > scoredPeriod[4])
            {
                RankPercent = 99.2f;
            }
        }

        RankText.text = "超越了全国" + Math.Round(RankPercent, 1) + "% 的玩家";
    }

    /// <summary>
    /// While the hold is within the first clip's length that clip plays, after that the second; a
    /// clip starts only when the camera's source is idle.
    /// </summary>
    public void PlayClickBox()
    {
        audioController.timer += Time.deltaTime;
        if (!CameraAudioSource.isPlaying)
        {
            if (audioController.timer <= audioController.ClickBoxClip[0].length)
            {
                CameraAudioSource.PlayOneShot(audioController.ClickBoxClip[0]);
            }
            else
            {
                CameraAudioSource.PlayOneShot(audioController.ClickBoxClip[1]);
            }
        }
    }

    /// <summary>
    /// Puts the player back on the second-to-last spawned stage at height 0, or on the prototype
    /// stage when only one stage was spawned.
    /// </summary>
    public void Relife()
    {
        RankPanel.SetActive(false);
        TotalScoreText.gameObject.SetActive(true);

        if (stageList.Count==1)
        {
            gameObject.transform.position = Stage.transform.position;
        }
        else if (stageList.Count > 1)
        {
            gameObject.transform.position = new Vector3
                (stageList[stageList.Count - 2].transform.position.x, 0, stageList[stageList.Count - 2].transform.position.z);
        }

        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        StartCoroutine(RelifeCanIput());
    }

    /// <summary>
    /// Waits 0.1 s before re-enabling input and clearing gameOver.
    /// </summary>
    IEnumerator RelifeCanIput()
    {
        yield return new WaitForSeconds(0.1f);
        _enableInput = true;
        gameOver = false;
    }
}
