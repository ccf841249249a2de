/*
 * Shows the in-play HUD. In normal play that is the score and apple counts; in tutorial mode it is
 * a touch hint and a home button, chosen from UIManager1.isTutorial each time the panel is
 * enabled. It also plays and resets the good, great and perfect tween popups, and exposes itself
 * through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameView : MonoBehaviour
{
    public static InGameView instance;

    public UILabel score;
    public UILabel apple;

    public UITexture touch;
    public Texture[] handPosition;

    public GameObject homeButton;
    
    public TweenPosition good;
    public TweenPosition great;
    public TweenPosition perfect;

    private void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // isTutorial must be set before this panel is activated, as HomePanelView.OnTutorial and
        // OnPlay do.
        if (UIManager1.instance.isTutorial)
        {
            score.transform.parent.gameObject.SetActive(false);
            apple.transform.parent.gameObject.SetActive(false);
            touch.gameObject.SetActive(true);
            homeButton.SetActive(true);
        }
        else
        {
            score.parent.gameObject.SetActive(true);
            apple.parent.gameObject.SetActive(true);
            // Every non-tutorial activation resets the score label to "0".
            score.text = "0";
            apple.text = GlobalValue.Apple.ToString();
            touch.gameObject.SetActive(false);
            homeButton.SetActive(false);
        }
    }

    void Update()
    {
    }

    public void GoodPointAnimation()
    {
        good.gameObject.SetActive(true);
        good.PlayForward();
    }

    public void GreatPointAnimation()
    {
        great.gameObject.SetActive(true);
        great.PlayForward();
    }

    public void PerfectPointAnimation()
    {
        perfect.gameObject.SetActive(true);
        perfect.PlayForward();
    }

    /// <summary>
    /// Only the first active popup, checked in the order good, great, perfect, is hidden and
    /// rewound; if two are active, a second call is needed for the other.
    /// </summary>
    public void ResetAnimation()
    {
        if (good.gameObject.activeSelf)
        {
            good.gameObject.SetActive(false);
            good.ResetToBeginning();
        }
        else if (great.gameObject.activeSelf)
        {
            great.gameObject.SetActive(false);
            great.ResetToBeginning();
        }
        else if (perfect.gameObject.activeSelf)
        {
            perfect.gameObject.SetActive(false);
            perfect.ResetToBeginning();
        }
    }

    public void OnBack()
    {
        SceneManager.LoadScene("TGame3");
    }
}
