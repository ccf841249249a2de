/*
 * Runs the main menu. Start loads saved records and coins, wires each button to a scene load or a
 * Service call, builds the shop page inside ShopPanel and starts the background music. Update
 * quits on Escape and shows the Game3 lock while comments are enabled and record 6 is 0. PlayGame3
 * applies the same rule and requests a comment instead of loading TGame3. The two music buttons
 * mirror GlobalValue.AllSoundPlay, with only one visible at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
	public GameObject MenuPanel;

   	private Service service;
   	
	public Button Game1Btn;
	public Button Game2Btn;
	public Button Game3Btn;
	public Button Game4Btn;
	public Button Game5Btn;
	public GameObject Game3Lock;

	public Button CdkeyBtn;

	public Button MusicBtn;
	public Button MusicBtn0;

	//shop
	public GameObject ShopPanel;
	public GameObject MainMenuShop;
	public Text CoinShowText;
	public Button CoinAddBtn;

	private int _Coin;
   	
	// Start is called before the first frame update
	void Start()
	{
		// TheRecordNumber must hold at least 7 entries, since Update reads index 6 every frame.
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber",0,10);
		MenuPanel.SetActive(true);
       	service = GameObject.Find("Main Camera").GetComponent<Service>();
       	
		Game1Btn.onClick.AddListener(() =>
		{
			PlayGame1();
		});

		Game2Btn.onClick.AddListener(() =>
		{
			PlayGame2();
		});
		Game3Btn.onClick.AddListener(() =>
		{
			PlayGame3();
		});
		Game4Btn.onClick.AddListener(() =>
		{
			PlayGame4();
		});
		Game5Btn.onClick.AddListener(() =>
		{
			PlayGame5();
		});
		CdkeyBtn.onClick.AddListener(() =>
		{
			service.CallCdkey();
		});

		MusicBtn.onClick.AddListener(() =>
		{
			MusicClick();
		});
		MusicBtn0.onClick.AddListener(() =>
		{
			MusicClick();
		});
		
		GameObject shopPage = GameObject.Instantiate(this.MainMenuShop);
		// Setting parent keeps the world transform, so local position and scale are reset to place
		// the page at the panel's origin at unit size.
		shopPage.transform.parent = this.ShopPanel.transform;
		shopPage.transform.localPosition = Vector3.zero;
		shopPage.transform.localScale = Vector3.one;
		this.ShopPanel.SetActive(false);
		// Coins are read once here, and nothing else in this class updates the text.
		_Coin = PlayerPrefs.GetInt("Coin", 0);
		CoinShowText.text = _Coin.ToString();
		CoinAddBtn.onClick.AddListener(() =>
		{
			OpenShop();
		});
		
		if (GlobalValue.AllSoundPlay)
		{
			MusicBtn.gameObject.SetActive(true);
			MusicBtn0.gameObject.SetActive(false);
		}
		else
		{
			MusicBtn.gameObject.SetActive(false);
			MusicBtn0.gameObject.SetActive(true);
		}

		// AudioController.instance must already be set before this Start runs.
		AudioController.instance.PlayBgm();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (GlobalValue.CommentAppear == 1)
		{
			if (GlobalValue.TheRecordNumber[6] == 0)
			{
				Game3Lock.SetActive(true);
			}
			else
			{
				Game3Lock.SetActive(false);
			}
		}
		else
		{
			Game3Lock.SetActive(false);
		}
	}

	public void PlayGame1()
	{
		service.CallUIType();
		SceneManager.LoadScene("StartJump");
	}
	public void PlayGame2()
    {
	    SceneManager.LoadScene("Home2");
    }
    public void PlayGame3()
    {
	    if (GlobalValue.CommentAppear == 1)
	    {
		    if (GlobalValue.TheRecordNumber[6] == 0)
		    {
			    service.CallComment(2);
		    }
		    else
		    {
			    SceneManager.LoadScene("TGame3");
		    }
	    }
	    else
	    {
		    SceneManager.LoadScene("TGame3");
	    }
    }
    public void PlayGame4()
    {
	    SceneManager.LoadScene("Game4");
    }
    public void PlayGame5()
    {
	    SceneManager.LoadScene("Game5");
    }

    public void OpenShop()
    {
	    MenuPanel.SetActive(false);
	    this.ShopPanel.SetActive(true);
    }

    public void ExitShop()
    {
	    MenuPanel.SetActive(true);
	    this.ShopPanel.SetActive(false);
    }

    /// <summary>
    /// Only flips the shared flag and swaps which button shows; AudioController.Update applies the
    /// new volume on its next frame.
    /// </summary>
    public void MusicClick()
    {
	    if (GlobalValue.AllSoundPlay)
	    {
		    GlobalValue.AllSoundPlay = false;
		    MusicBtn.gameObject.SetActive(false);
		    MusicBtn0.gameObject.SetActive(true);
	    }
	    else
	    {
		    GlobalValue.AllSoundPlay = true;
		    MusicBtn.gameObject.SetActive(true);
		    MusicBtn0.gameObject.SetActive(false);
	    }
    }
}
