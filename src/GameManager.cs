/*
 * Runs the per-turn board state for the stick-bridge game. Movement raises
 * DelegateManager.onMoveDone after each successful crossing, and MoveDone then swaps which pillar
 * is active. It removes cherries left on the other pillar and pays out any collected cherry.
 * GenrateCherry must run while isPilarOne still holds the previous turn's value, because it reads
 * that flag to pick the spawn pillar. SetRandomEnvironment shows exactly one environment object.
 * The two environment indices are static, so they keep their values when the scene reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public float lastStandXPosition;
    public List<Transform> pillars = new List<Transform>();
    public List<GameObject> environments = new List<GameObject>();
    public bool isGameOver;
    public bool stopMovement;

    public bool canPlay;

     public int score;
    public Transform player;
    public GameObject cherry;

    private static int currentEnvironment;
    private static int previousEnvironment;
    private bool isPilarOne;

    public Transform pilar1StartCheryPos;
    public Transform pilar2StartCheryPos;

    public float oldPos;

    public bool isCheeyCollected;

    public GameObject pilarOneMidpoint;
    public GameObject pilarOneOtherpointL;
    public GameObject pilarOneOtherpointR;
    public GameObject pilarTwoMidPoint;
    public GameObject pilarTwoOtherpointL;
    public GameObject pilarTwoOtherpointR;

    public bool isCherryGenerated;

    private void Awake()
    {
        // Stops the device screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    private void OnEnable()
    {
        // This handler is removed again in OnDisable, so a disabled manager never reacts to a
        // finished move.
        DelegateManager.onMoveDone += MoveDone;
    }

    private void OnDisable()
    {
        DelegateManager.onMoveDone -= MoveDone;
    }

    /// <summary>
    /// Runs once per successful crossing. Each call flips isPilarOne; for example, the first call
    /// turns the initial false into true. The pillar that now becomes active keeps its scoring
    /// points visible. The other pillar's points are hidden and its child objects tagged Cherry are
    /// destroyed.
    /// </summary>
    void MoveDone()
    {
        if (isPilarOne)
        {
            isPilarOne = false;
        }
        else
        {
            isPilarOne = true;
        }
        GameObject destroyCherry;
        if (isPilarOne)
        {
            for (int i = 0; i < pillars[1].childCount; i++)
            {
                if (pillars[1].GetChild(i).CompareTag("Cherry"))
                {
                    destroyCherry = pillars[1].GetChild(i).gameObject;
                    // Detaches the cherry first so it stops counting as a child of the pillar
                    // before the destroy takes effect.
                    pillars[1].GetChild(i).parent = null;
                    Destroy(destroyCherry.gameObject);
                }
            }
            pilarOneMidpoint.SetActive(true);
            pilarOneOtherpointL.SetActive(true);
            pilarOneOtherpointR.SetActive(true);
            pilarTwoMidPoint.SetActive(false);
            pilarTwoOtherpointL.SetActive(false);
            pilarTwoOtherpointR.SetActive(false);
        }
        else
        {
            for (int i = 0; i < pillars[0].childCount; i++)
            {
                if (pillars[0].GetChild(i).CompareTag("Cherry"))
                {
                    destroyCherry = pillars[0].GetChild(i).gameObject;
                    pillars[0].GetChild(i).parent = null;
                    Destroy(destroyCherry.gameObject);
                }
            }
            pilarOneMidpoint.SetActive(false);
            pilarOneOtherpointL.SetActive(false);
            pilarOneOtherpointR.SetActive(false);
            pilarTwoMidPoint.SetActive(true);
            pilarTwoOtherpointL.SetActive(true);
            pilarTwoOtherpointR.SetActive(true);
        }
        // A cherry collected during this walk is worth 2 apples, and the on-screen count is
        // refreshed straight away.
        if (isCheeyCollected)
        {
            isCheeyCollected = false;
            GlobalValue.Apple = GlobalValue.Apple + 2;
            InGameView.instance.apple.text = GlobalValue.Apple.ToString();
        }
    }

    /// <summary>
    /// Picks one environment at random and activates only that one. When there are two or more, the
    /// pick is retried until it differs from the previous one. Because previousEnvironment starts
    /// at 0, the very first pick is never index 0. With an empty list the loop exits at once and
    /// nothing is activated.
    /// </summary>
    public void SetRandomEnvironment()
    {
        do
        {
            currentEnvironment = Random.Range(0, environments.Count);
        }
        while (currentEnvironment == previousEnvironment && environments.Count > 1);
        previousEnvironment = currentEnvironment;

        for(int i = 0; i < environments.Count; i++)
        {
            if(i == currentEnvironment)
            {
                environments[i].SetActive(true);
            }
            else
            {
                environments[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Decides whether to spawn a cherry for the next gap and places it a short random distance
    /// left of a pillar's start marker. Larger values of the argument push it further out.
    /// </summary>
    public void GenrateCherry(float value)
    {
        if (UIManager1.instance.isTutorial)
        {
            // With integer arguments, Range(0, 4) returns 0 to 3, so in the tutorial a cherry
            // appears on about half of the calls.
            float random = Random.Range(0, 4);
            if (random < 2)
            {
                isCherryGenerated = true;
            }
            else
            {
                isCherryGenerated = false;
            }
        }
        else
        {
            isCherryGenerated = true;
        }

        if(isCherryGenerated)
        {
           
            float pos;
            if (isPilarOne)
            {
                pos = pilar2StartCheryPos.localPosition.x;
            }
            else
            {
                pos = pilar1StartCheryPos.localPosition.x;
            }

            float difference = 0f;
            // For example, value 8 gives an offset of 0.4 to 0.6. If pos is 2.0 and the offset is
            // 0.5, newPos is 1.5. Value 6 or below gives 0.2 to 0.4.
            if (value > 6)
            {
                difference = Random.Range(0.4f, 0.6f);
            }
            else
            {
                difference = Random.Range(0.2f, 0.4f);
            }

            float newPos;
            if (UIManager1.instance.isTutorial)
            {
                // The tutorial uses a fixed 0.7 offset, so the scripted walk-and-flip meets the
                // cherry in a predictable place.
                newPos = pos - 0.7f;
            }
            else
            {
                newPos = pos - difference;
            }
            Debug.Log(value);

            GameObject newCherry = Instantiate(cherry, Vector3.zero, Quaternion.identity);

            if (isPilarOne)
            {
                newCherry.transform.parent = pillars[0];
            }
            else
            {
                newCherry.transform.parent = pillars[1];
            }
            // Height and depth always come from pillar one's marker, whichever pillar is the
            // parent; only x changes with the turn.
            newCherry.transform.localPosition = new Vector3(newPos, pilar1StartCheryPos.localPosition.y - 0.1f, pilar1StartCheryPos.localPosition.z);
            newCherry.SetActive(true);

        }
        
    }
}
