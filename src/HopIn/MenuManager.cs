/*
 * Runs the in-game UI of one scene. It caches the label components, switches between the gameplay,
 * end and character panels, and keeps score, best score, acorn totals and unlocked characters in
 * PlayerPrefs under GameManager's key strings. During play, ShowScore updates score and acorns. At
 * game over, ShowGameOverMenu fills the end panel and spends acorns on new characters through
 * Check4NewCharacter, which AfterVideoAd also calls after adding a random reward. Buttons load
 * scenes by name or pass video and comment requests to a Service on the Main Camera.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace HopIn
{
    public class MenuManager : MonoBehaviour
    {
        public static MenuManager instance = null;

        public GameObject panelGamePlay;
        public GameObject panelEnd;
        public GameObject panelCharacters;
        public GameObject tapToJump;
        public GameObject backButton;
        public GameObject ShopVideoBtn;
        public GameObject imgBestScore;
        public List<Sprite> characterSprites = new List<Sprite>();
        public GameObject score, acornQty, acornQtyEnd, bestScoreEnd, bestScoreGame, addedAcorns;
        public GameObject iconSound;
        public GameObject btnNewCharacter;
        public Sprite iconSoundOn;
        public Sprite iconSoundOff;
        public int priceForOneCharacter = 100;
        public Button VideoBtn;
        public Button CommentBtn;
        public int AccornsToAdd { get; private set; }

        public delegate void Action();

        public static event Action OnRestart;

        private List<int> acornsAfterVideoAd = new List<int>();
        private Image imgNewCharacter, imgSound;
        private Text txtScore, txtAcornQty, txtAcornQtyEnd, txtBestScoreEnd, txtBestScoreGame, txtAddedAcorns;
        private GameManager gameManager;
        private Animator animBestScoreEnd;
        private List<GameObject> chidPanelChar = new List<GameObject>();
        private readonly string strBestScoreAnim = "IsNewBest";
        private int lastBestScore, bestScoreTimesHit, gamesCount;
        private Color32 colorBestScoreEnd;
        private CharactersCtrl characterCtrl;

        private Service service;

        void Awake()
        {
            // Only the first instance is stored; a later one is not reachable through instance.
            if (instance == null)
                instance = this;

            txtScore = score.GetComponent<Text>();
            txtAcornQty = acornQty.GetComponent<Text>();
            txtAcornQtyEnd = acornQtyEnd.GetComponent<Text>();
            txtBestScoreEnd = bestScoreEnd.GetComponent<Text>();
            txtBestScoreGame = bestScoreGame.GetComponent<Text>();
            txtAddedAcorns = addedAcorns.GetComponent<Text>();
            imgSound = iconSound.GetComponent<Image>();

            animBestScoreEnd = bestScoreEnd.GetComponent<Animator>();

            // Keeps the label's own colour but with full alpha; it is applied at game over when no
            // new best was set.
            colorBestScoreEnd = txtBestScoreEnd.color;
            colorBestScoreEnd = new Color32(colorBestScoreEnd.r, colorBestScoreEnd.g, colorBestScoreEnd.b, 255);

            characterCtrl = GetComponent<CharactersCtrl>();

            // Children are collected in hierarchy order, and BtnCharacterChoose pairs index i with
            // characterSprites[i], so characterSprites needs at least as many entries.
            foreach (RectTransform child in panelCharacters.GetComponent<RectTransform>().transform)
            {
                if (child.name.Contains("Char"))
                {
                    chidPanelChar.Add(child.gameObject);
                }
            }

            foreach (RectTransform child in btnNewCharacter.GetComponent<RectTransform>().transform)
            {
                if (child.name == "ImgNewCharacter")
                {
                    imgNewCharacter = child.GetComponent<Image>();
                }
            }

            // These are six equally likely amounts, from 20 to 45 in steps of 5.
            acornsAfterVideoAd.Add(20);
            acornsAfterVideoAd.Add(25);
            acornsAfterVideoAd.Add(30);
            acornsAfterVideoAd.Add(35);
            acornsAfterVideoAd.Add(40);
            acornsAfterVideoAd.Add(45);

        }

        void Start()
        {
            // This is read in Start rather than Awake, so GameManager's Awake has already set
            // instance.
            this.gameManager = GameManager.instance;
            bestScoreTimesHit = 0;
            gamesCount = 0;
            imgBestScore.SetActive(false);
            backButton.SetActive(true);
            tapToJump.SetActive(true);
            addedAcorns.SetActive(false);

            // This is the best score as stored at scene start; ShowGameOverMenu compares against
            // it to tell whether this session set a new best.
            lastBestScore = PlayerPrefs.GetInt(gameManager.strBestScore);
            txtBestScoreGame.text = "最高分: " + lastBestScore;

            ShowScore();
            PanelsActivity(true, false, false);

            // Needs an active object named "Main Camera" that has a Service component.
            service = GameObject.Find("Main Camera").GetComponent<Service>();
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

            // Listeners are added in Start, so they are registered once per scene load.
            VideoBtn.onClick.AddListener(() =>
            {
                service.CallVideo(1);
            });

            CommentBtn.onClick.AddListener(() =>
            {
                service.CallComment(1);
            });
        }

        public void BackMain()
        {
            // Scene names must match scenes in the build settings; reloading a scene rebuilds all
            // of this state.
            SceneManager.LoadScene("Mainmenu");
        }

        public void BackGame()
        {
            SceneManager.LoadScene("game3");
        }

        public void OnReStartPlay()
        {
            SceneManager.LoadScene("game3");
        }

        public void BtnSound()
        {
            // The icon is chosen from the stored setting before AudioManager.instance.SoundCtrl
            // runs, so a stored on gives the off icon.
            if (PlayerPrefsExtend.GetBool(gameManager.strIsSoundOn))
            {
                imgSound.sprite = iconSoundOff;
            }
            else
            {
                imgSound.sprite = iconSoundOn;
            }
            AudioManager.instance.SoundCtrl();
        }

        public void AfterVideoAd()
        {
            // The video pays one of the acornsAfterVideoAd amounts, shown in the "+acorns" label.
            AccornsToAdd = acornsAfterVideoAd[Random.Range(0, acornsAfterVideoAd.Count)];
            // The reward goes straight into stored acorns, so Check4NewCharacter can spend it at
            // once. For example, 90 stored plus 25 makes 115, and one 100-acorn unlock leaves 15.
            PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) + AccornsToAdd);
            txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;
            Check4NewCharacter();
            // The "+N" label appears only when no new-character button is showing, so an unlock
            // takes its place.
            if (!btnNewCharacter.activeInHierarchy)
            {
                addedAcorns.SetActive(true);
                txtAddedAcorns.text = "+" + AccornsToAdd;
            }
        }

        public void GetVideoAfter()
        {
            Check4NewCharacter();
        }

        public void BtnCharacterChoose()
        {
            if (GlobalValue.VideoAppear == 1)
            {
                ShopVideoBtn.SetActive(true);
            }
            else
            {
                ShopVideoBtn.SetActive(false);
            }
            PanelsActivity(false, false, true);

            for (int i = 0; i < chidPanelChar.Count; i++)
            {
                // Earned characters get their first child hidden, a white tint and their own
                // sprite; unearned entries stay as set in the scene.
                if (PlayerPrefsExtend.GetBool(gameManager.strIsEarned + characterSprites[i].name))
                {
                    chidPanelChar[i].transform.GetChild(0).gameObject.SetActive(false);
                    Image imgChar = chidPanelChar[i].GetComponent<Image>();
                    imgChar.color = Color.white;
                    imgChar.sprite = characterSprites[i];
                }
            }
        }

        public void BtnInCharacterPanel(GameObject obj)
        {
            addedAcorns.SetActive(false);
            string charName = obj.GetComponent<Image>().sprite.name;
            // A sprite whose name contains "Btn" cannot be selected; otherwise the sprite name is
            // passed on as the character id and the end panel is shown again.
            if (!charName.Contains("Btn"))
            {
                characterCtrl.SetCharacter(charName);
                PanelsActivity(false, true, false);
            }
        }

        public void BtnNewCharacterSelect()
        {
            // The image holds the sprite last assigned by Check4NewCharacter.
            characterCtrl.SetCharacter(imgNewCharacter.sprite.name);
            StartCoroutine(WaitAndBtnPlay(0.1f));
        }

        IEnumerator WaitAndBtnPlay(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
        }

        public void BtnClose()
        {
            PanelsActivity(false, true, false);
        }

        /// <summary>
        /// Show score while playing(after-hit)
        /// </summary>
        public void ShowScore(int addedScore, GameObject obj)
        {
            gameManager.Score += addedScore;
            txtScore.text = string.Empty + gameManager.Score;

            // This check runs on every hit while the score beats the stored best, so several
            // delayed record coroutines can be pending at once.
            if (gameManager.Score > PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                StartCoroutine(WaitAndShowNewRecord(0.4f));
            }

            // Acorns are recognised by the hit object's name, and each one adds one to the stored
            // total directly.
            if (obj.name.Contains("Acorn"))
            {
                PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) + 1);
                txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
            }
        }

        IEnumerator WaitAndShowNewRecord(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            bestScoreTimesHit++;
            // Stores the score as it is when the delay ends, which may be higher than when the
            // coroutine started. The record sound plays only on the first of these per scene load.
            PlayerPrefs.SetInt(gameManager.strBestScore, gameManager.Score);
            imgBestScore.SetActive(true);
            if (bestScoreTimesHit == 1)
            {
                AudioManager.instance.NewRecord();
            }
            bestScoreGame.SetActive(false);
        }

        /// <summary>
        /// Show score after return from pause
        /// </summary>
        public void ShowScore()
        {
            txtScore.text = string.Empty + gameManager.Score;
            txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
        }

        /// <summary>
        /// Game over
        /// </summary>
        public void ShowGameOverMenu()
        {
            gamesCount++;
            PanelsActivity(false, true, false);
            addedAcorns.SetActive(false);

            // A record write can still be pending from the 0.4 s delay, so the current score is
            // shown whenever it is at least the stored value.
            if (gameManager.Score >= PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                txtBestScoreEnd.text = "最高分: " + gameManager.Score;
            }
            else
            {
                txtBestScoreEnd.text = "最高分: " + PlayerPrefs.GetInt(gameManager.strBestScore);
            }

            txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;

            // A stored best above the one read in Start means this session set a record: the
            // animation flag is set and the baseline moves up, so a later game must beat it again.
            // Otherwise the animator is switched off and the label made opaque.
            if (lastBestScore < PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                animBestScoreEnd.SetBool(strBestScoreAnim, true);
                lastBestScore = PlayerPrefs.GetInt(gameManager.strBestScore);
            }
            else if (lastBestScore >= PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                animBestScoreEnd.enabled = false;
                txtBestScoreEnd.color = colorBestScoreEnd;
            }

            Check4NewCharacter();

        }

        /// <summary>
        /// Index 0 is skipped as the starting character. While acorns reach the price, each
        /// unearned character is unlocked in sprite order and the price is deducted per unlock, so one
        /// call can unlock several.
        /// </summary>
        private void Check4NewCharacter()
        {
            int newCharacterCount = 0;
            for (int i = 1; i < characterSprites.Count; i++)
            {
                // For example, with 250 acorns, a price of 100 and characters 1 and 2 unearned,
                // both unlock, 50 acorns remain and the button shows character 2's sprite.
                if (PlayerPrefs.GetInt(gameManager.strAcorn) >= priceForOneCharacter
                && !PlayerPrefsExtend.GetBool(gameManager.strIsEarned + characterSprites[i].name))
                {
                    newCharacterCount++;
                    PlayerPrefsExtend.SetBool(gameManager.strIsEarned + characterSprites[i].name, true);
                    btnNewCharacter.SetActive(true);
                    imgNewCharacter.sprite = characterSprites[i];
                    PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) - priceForOneCharacter);

                }
            }
            // With no unlock in this call, the button is hidden even if an earlier call showed it.
            if (newCharacterCount == 0)
            {
                btnNewCharacter.SetActive(false);
            }
        }

        private void PanelsActivity(bool isPanelGamePlayOn, bool isPanelEndOn, bool isPanelCharactersOn)
        {
            // Each panel is set from its own flag; every call here passes exactly one true flag.
            panelGamePlay.SetActive(isPanelGamePlayOn);
            panelEnd.SetActive(isPanelEndOn);
            panelCharacters.SetActive(isPanelCharactersOn);
        }
    }
}
