/*
 * Lets the player browse heroes one at a time with arrow buttons, buy locked ones with apples, and
 * keep the chosen one when leaving the panel. Ownership lives in playersData, which runs parallel
 * to players and playerPrice: 0 means unlocked and 1 locked. It is mirrored in PlayerPrefs keys
 * "Player0", "Player1" and so on, while the key "Player" holds the selected index. Awake loads the
 * list before OnEnable uses it, and UIManager1 calls InitializeForFirstTime at startup to show the
 * saved hero and get its Animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroSelectionView : MonoBehaviour
{
    Service service;

    public GameObject[] players;
    /// <summary>
    /// Index into players, playersData and playerPrice for the hero now shown; the arrow handlers
    /// rely on the arrows being hidden at the ends to keep it in range.
    /// </summary>
    int currentPlayer;

    public GameObject leftArrow;
    public GameObject rightArrow;

    public List<int> playersData;

    public int[] playerPrice;

    public GameObject lockParent;
    public UILabel playerPriceLabel;

    public UILabel buy;
    public UILabel appleLabel;

    void Awake()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        playersData = new List<int>();
        SetAllPlayerData();
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        if (!PlayerPrefs.HasKey("Players"))
        {
            currentPlayer = PlayerPrefs.GetInt("Player");
        }
        else
        {
            currentPlayer = 0;
        }

        EnableDisableArrow();
        SetLock();

        buy.text = DataManager.buy;
        lockParent.SetActive(false);
        
        appleLabel.text = GlobalValue.Apple.ToString();
    }

    /// <summary>
    /// Reads only PlayerPrefs and the players array, so it works even before this panel's Awake has
    /// run. It activates just the saved hero, so index 2 of 4 leaves 0, 1 and 3 inactive, and
    /// returns that hero's Animator. A saved index past the end of the array throws.
    /// </summary>
    public Animator InitializeForFirstTime()
    {
        if (PlayerPrefs.HasKey("Player"))
        {
            currentPlayer = PlayerPrefs.GetInt("Player");
        }
        else
        {
            currentPlayer = 0;
        }

        for (int i = 0; i <= players.Length - 1; i++)
        {
            if (i == currentPlayer)
            {
                players[i].SetActive(true);
            }
            else
            {
                players[i].SetActive(false);
            }
        }

        return players[currentPlayer].GetComponent<Animator>();
    }

    /// <summary>
    /// Index 0 hides the left arrow, the last index hides the right one, and any index between
    /// shows both.
    /// </summary>
    void EnableDisableArrow()
    {
        if (currentPlayer == 0)
        {
            leftArrow.SetActive(false);
            rightArrow.SetActive(true);
        }
        else if (currentPlayer == players.Length - 1)
        {
            rightArrow.SetActive(false);
            leftArrow.SetActive(true);
        }
        else
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(true);
        }
    }

    private void SetLock()
    {
        if (playersData[currentPlayer] == 1)
        {
            lockParent.SetActive(true);
        }
        else
        {
            lockParent.SetActive(false);
        }
    }

    private void SetPlayerPrice()
    {
        playerPriceLabel.text = playerPrice[currentPlayer].ToString();
    }

    public void OnRightArrow()
    {
        players[currentPlayer].SetActive(false);
        currentPlayer++;
        // Hiding the old hero before moving the index keeps exactly one hero active.
        players[currentPlayer].SetActive(true);

        EnableDisableArrow();
        SetLock();
        SetPlayerPrice();
    }

    public void OnLeftArrow()
    {
        players[currentPlayer].SetActive(false);
        currentPlayer--;
        players[currentPlayer].SetActive(true);

        EnableDisableArrow();
        SetLock();
        SetPlayerPrice();
    }

    public void OnSelectHero()
    {
    }

    public void OnBack()
    {
        UIManager1.instance.panelHeroSelection.gameObject.SetActive(false);
        UIManager1.instance.panelHome.SetActive(true);
        // An unlocked hero becomes the saved selection and drives the parent's animation. A locked
        // one is dropped: the saved hero is restored and shown, and the browsed one is hidden.
        if (playersData[currentPlayer] == 0)
        {
            Debug.Log(playersData[currentPlayer]);
            PlayerPrefs.SetInt("Player", currentPlayer);
            UIManager1.instance.parentObject.playerAnimation = players[currentPlayer].GetComponent<Animator>();
        }
        else
        {
            var savedPlayer = PlayerPrefs.GetInt("Player");
            UIManager1.instance.parentObject.playerAnimation = players[savedPlayer].GetComponent<Animator>();
            players[savedPlayer].SetActive(true);
            players[currentPlayer].SetActive(false);
        }
    }

    public void OnBuyPlyer()
    {
        // Buying needs the hero to be locked and enough apples. For example, 300 apples and a
        // price of 200 leave 100. The unlock is also written to "Player" plus the index, so it is
        // still there after a restart.
        if (playersData[currentPlayer] == 1 && GlobalValue.Apple >= playerPrice[currentPlayer])
        {
            GlobalValue.Apple -= playerPrice[currentPlayer];
            appleLabel.text = GlobalValue.Apple.ToString();
            playersData[currentPlayer] = 0;
            PlayerPrefs.SetInt("Player" + currentPlayer, 0);
            lockParent.SetActive(false);
        }
        else
        {
            service.CallShowToast("苹果不足！");
        }
    }

    void SetAllPlayerData()
    {
        // The "PlayerData" key only marks that defaults were written; on the first run hero 0
        // starts unlocked and every other hero locked. Later runs read one key per hero, and a
        // hero with no stored key reads as 0, which counts as unlocked.
        if (!PlayerPrefs.HasKey("PlayerData"))
        {
            PlayerPrefs.SetInt("PlayerData", 0);
            for (int i = 0; i <= players.Length - 1; i++)
            {
                if (i == 0)
                {
                    PlayerPrefs.SetInt("Player" + i, 0);
                    playersData.Add(0);
                }
                else
                {
                    PlayerPrefs.SetInt("Player" + i, 1);
                    playersData.Add(1);
                }
            }
        }
        else
        {
            for (int i = 0; i <= players.Length - 1; i++)
            {
                playersData.Add(PlayerPrefs.GetInt("Player" + i));
            }
        }
    }
}
