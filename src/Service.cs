/*
 * Bridges the Unity scenes to the host Android activity, reached through the static
 * currentActivity of UnityPlayer. Most Call methods invoke one named Java method on that activity.
 * The public methods that take a string parse a result and then grant coins, unlock items, revive
 * a player or store a flag in GlobalValue. Three static slots (order_num, order_num1 and
 * order_num2) hold the code of the last pay, video-ad and review request, so the matching callback
 * knows which reward to give, and it resets its slot to 99 afterwards. Start caches UI objects for
 * the active scene, and GameExit reads them to decide where a back action leads.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EndlessManager;
using HopIn;
using OnefallGames;


/// <summary>
/// Every Call method builds an AndroidJavaClass, so these methods need the Android player to run.
/// Setting UnityEditor to true only stops the calls made from Awake.
/// </summary>
public class Service : MonoBehaviour
{
	public static Service instance;
	/// <summary>
	/// When true, Awake makes none of its Java calls, so the scene can start where no Android
	/// activity exists.
	/// </summary>
	public static bool UnityEditor = false;
	/// <summary>
	/// Code of the pending purchase, set by CallPay1 to CallPay5, CallPay9 or GetBudanCallback. The
	/// value 99 means nothing is pending and matches no branch in GetPayCallback.
	/// </summary>
	private static int order_num = 99;
	/// <summary>
	/// Code of the pending rewarded video, set by CallVideo. GetVideoCallback maps codes 1 to 23 to
	/// rewards in the different games.
	/// </summary>
	public static int order_num1 = 99;
	/// <summary>
	/// Code of the pending review dialog, set by CallComment and read by GetCmCallback.
	/// </summary>
	public static int order_num2 = 99;
	/// <summary>
	/// Value last passed to show_Phone_Vibrator; none of the shown callbacks reads it.
	/// </summary>
	public static int order_num3 = 99;
	/// <summary>
	/// Coin total last written to the PlayerPrefs key Coin, kept so that the MainUI coin text can
	/// show it.
	/// </summary>
	private int _Coin;

	private void Awake()
	{
		// Restores the record flags before any callback can write slot 0 or slot 6 and save the
		// array back.
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
	
	
		if (UnityEditor == false)
		{
			// Only the Mainmenu scene asks Java to check orders again. A nonzero reply in
			// GetBudanCallback is granted like a purchase.
			if (SceneManager.GetActiveScene().name == "Mainmenu")
			{
				CallBudan();
			}
			// Asks whether the video and review buttons should show. GetValueOfVideoCallback and
			// GetValueOfCommentCallback store the 1 or 0 answers.
			CallVideoAppeared();
			CallCommentAppeared();
		}
	}


	/// <summary>
	/// Passes a to the Java method unchanged and returns nothing.
	/// </summary>
	public void CallShowPhoneShake (int a)
	{
		
	
		// Each Java call in this class fetches the current activity anew in this way, from the
		// UnityPlayer static field.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num3 = a;
		jo.Call("show_Phone_Vibrator", order_num3);
	}

	/// <summary>
	/// Gameplay scene UI, looked up in Start. GameExit reads RestartBtn and backBtn from it.
	/// </summary>
	private GameObject GameOverUI;


	private GameObject backBtn;
	private GameObject RestartBtn;



	//----------------------game01-----------------------\\
	private GameObject MENU;

	/// <summary>
	/// Main scene UI under Game Controller _ Canvas. GameExit uses B_Replay and backbtn to choose
	/// between going back to the menu and leaving the scene.
	/// </summary>
	private GameObject GAMEOVER;

	private GameObject B_Replay;
	private GameObject backbtn;



	/// <summary>
	/// Controller of the Main scene. GameExit calls SetMenuFromPause on it when the replay button
	/// is visible.
	/// </summary>
	private EndlessManager.Game_Controller game_Controller;


	//----------------------game02-----------------------\\
	private GameObject backgame;

	/// <summary>
	/// game2 panels. A visible gameOverMenu reloads game2 on exit, and a visible backgame returns
	/// to Mainmenu.
	/// </summary>
	private GameObject gameOverMenu;



	//----------------------game03-----------------------\\
	private HopIn.MenuManager vck;
	//----------------------game04-----------------------\\

	private GameObject Mainmenu;
	/// <summary>
	/// Snake panels. A visible GameOver reloads Snake, and a visible MainMenu returns to Mainmenu.
	/// </summary>
	private GameObject GameOver;
	/// <summary>
	/// Set only in the Snake scene; video code 9 calls _UpdateCoin on it.
	/// </summary>
	private PlayerMovment pmg;

	//--------------------ball------------------\\
	private GameObject PanelGamePLay;
	/// <summary>
	/// game3 back button inside PanelGamePLay. A visible PanelEnd reloads game3 before this button
	/// is checked.
	/// </summary>
	private GameObject BackButton;
	private GameObject PanelEnd;
	/// <summary>
	/// Found only in the Ball scene; video code 12 triggers its one-more-chance button.
	/// </summary>
	private OneMoreChanceGUI oneMoreChanceGUI;


	//-----------------------moregame-----------\\
	GameObject MainMenubackground;
	GameObject Buttongather;
	GameObject toMore;
	GameObject backMainMenu;

	/// <summary>
	/// Set only in the JumpJump scene; video code 15 revives this player.
	/// </summary>
	private Player player;
	private GameObject Home;
	private GameObject MainMenu;
	private GameObject MainMenuGui;


	/// <summary>
	/// Each block runs only when the active scene has that exact name, so the fields that belong to
	/// other scenes stay null. The paths must match the scene hierarchy: if Transform.Find returns
	/// null, the following .gameObject throws.
	/// </summary>
	void Start()
	{
		if (SceneManager.GetActiveScene().name == "Mainmenu")
		{
			
			GameObject canvas = GameObject.Find("Canvas");
			MainMenubackground = canvas.transform.Find("MainMenuBackground").gameObject;
			Buttongather = MainMenubackground.transform.Find("Buttongather").gameObject;
			toMore = Buttongather.transform.Find("toMore").gameObject;
			backMainMenu = Buttongather.transform.Find("backMainMenu").gameObject;


		}



		if (SceneManager.GetActiveScene().name == "Gameplay")
		{
			GameObject canvas = GameObject.Find("Canvas");
			GameOverUI = canvas.transform.Find("GameOverUI").gameObject;
			backBtn = GameOverUI.transform.Find("backBtn").gameObject;
			RestartBtn = GameOverUI.transform.Find("RestartBtn").gameObject;
		}



		if (SceneManager.GetActiveScene().name == "Main")
		{
			GameObject canvas = GameObject.Find("Game Controller _ Canvas");
			MENU = canvas.transform.Find("[MENU]").gameObject;
			GAMEOVER = canvas.transform.Find("[GAMEOVER]").gameObject;
			B_Replay = GAMEOVER.transform.Find("B_Replay").gameObject;
			backbtn = MENU.transform.Find("backbtn").gameObject;

			// Looks up the same canvas object again, this time to take its Game_Controller
			// component.
			game_Controller = GameObject.Find("Game Controller _ Canvas").GetComponent<EndlessManager.Game_Controller>();
		}



		if (SceneManager.GetActiveScene().name == "game2")
		{
			GameObject canvas = GameObject.Find("Canvas");
			backgame = canvas.transform.Find("backgame").gameObject;
			gameOverMenu = canvas.transform.Find("gameOverMenu").gameObject;
		}



		if (SceneManager.GetActiveScene().name == "Snake")
		{
			pmg = GameObject.Find("PlayerManager").GetComponent<PlayerMovment>();

			GameObject canvas = GameObject.Find("Canvas");
			Mainmenu = canvas.transform.Find("MainMenu").gameObject;
			GameOver = canvas.transform.Find("GameOver").gameObject;
		}



		if (SceneManager.GetActiveScene().name == "game3")
		{
			// vck is needed by video code 11, which refreshes the character menu after granting
			// acorns.
			vck = GameObject.Find("_ClassKeeper").GetComponent<HopIn.MenuManager>();
			GameObject canvas = GameObject.Find("Canvas");
			PanelGamePLay = canvas.transform.Find("PanelGamePLay").gameObject;
			PanelEnd = canvas.transform.Find("PanelEnd").gameObject;
			BackButton = PanelGamePLay.transform.Find("BackButton").gameObject;
		}



		if (SceneManager.GetActiveScene().name == "Ball")
		{
			GameObject canvas = GameObject.Find("GUIs");
			oneMoreChanceGUI = canvas.transform.Find("OneMoreChanceGUI").GetComponent<OneMoreChanceGUI>();
		}
		if (SceneManager.GetActiveScene().name == "JumpJump")
		{
			player = GameObject.Find("Player").GetComponent<Player>();
		}

		if (SceneManager.GetActiveScene().name == "TGame3")
		{
			GameObject canvas = GameObject.Find("UI Root");
			// Home sits deeper, under Camera/Anchor inside the UI Root object, so the full path is
			// given.
			Home = canvas.transform.Find("Camera/Anchor/Panel - Home").gameObject;
		}

		if (SceneManager.GetActiveScene().name == "Game5")
		{
			GameObject canvas = GameObject.Find("GUI");
			MainMenuGui = canvas.transform.Find("MainMenuGui").gameObject;

		}
	}

	/// <summary>
	/// The CallPay methods differ only in the order code they store before passing the item index
	/// and that code to SDKPay. For example, CallPay3(index) stores 3, and a true reply then adds
	/// 5000 coins.
	/// </summary>
	public void CallPay1(int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 1;
		jo.Call("SDKPay", index, order_num);
	}

	public void CallPay2(int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 2;
		jo.Call("SDKPay", index, order_num);
	}

	public void CallPay3(int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 3;
		jo.Call("SDKPay", index, order_num);
	}

	public void CallPay4(int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 4;
		jo.Call("SDKPay", index, order_num);
	}

	public void CallPay5(int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 5;
		jo.Call("SDKPay", index, order_num);
	}

	/// <summary>
	/// Code 9 matches no branch in GetPayCallback. A true reply still writes the current _Coin to
	/// the coin text and resets the code.
	/// </summary>
	public void CallPay9(int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 9;
		jo.Call("SDKPay", index, order_num);

	}

	/// <summary>
	/// bool.Parse accepts only true or false, ignoring case, and throws on anything else. A false
	/// reply leaves order_num as it is, so a later true reply still grants that code.
	/// </summary>
	public void GetPayCallback(string str)
	{
		bool pay_result = bool.Parse(str);
		if (pay_result)
		{

			if (order_num == 1)
			{

				// Code 1 adds 500 coins. It also sets record slot 0 and hides the Buy1 button of
				// the first shop item, which must exist in the open shop clone.
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
				PlayerPrefs.SetInt("Coin", _Coin);

				GlobalValue.TheRecordNumber[0] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
				GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
			}
			else if (order_num == 2)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (order_num == 3)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (order_num == 4)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (order_num == 5)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			// Needs a MainUI on this same object. For codes 1 to 5, _Coin holds the new total when
			// this line runs.
			gameObject.GetComponent<MainUI>().CoinShowText.text = _Coin.ToString();


			// With the code reset to 99, a repeated true reply matches no branch and grants
			// nothing.
			order_num = 99;
		}

	}

	/// <summary>
	/// CallInMenu and CallInGame only tell the activity which screen is showing; they send no data.
	/// </summary>
	public void CallInMenu()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("in_Maps_Screen");
	}

	public void CallInGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("in_Game_Screen");
	}

	/// <summary>
	/// num chooses the reward that GetVideoCallback applies. For example, CallVideo(11) followed by
	/// a true reply adds 100 acorns and refreshes the HopIn character menu.
	/// </summary>
	public void CallVideo(int num)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num1 = num;
		jo.Call("show_Inter_Video_Ad", order_num1);
	}

	/// <summary>
	/// Each code serves one scene and relies on what that scene provides: 9 uses pmg from Snake, 11
	/// vck from game3, 12 oneMoreChanceGUI from Ball and 15 player from JumpJump. Codes 2, 4, 6, 7,
	/// 10, 13, 18 and 19 grant nothing but still reset the slot.
	/// </summary>
	public void GetVideoCallback(string str)
	{
		bool ads_result = bool.Parse(str);
		if (ads_result)
		{
			if (order_num1 == 1)
			{
				// Saves the new total but updates no on-screen text, unlike code 9.
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (order_num1 == 2)
			{
			}
			else if (order_num1 == 3)
			{
				OnefallGames.CoinManager.Instance.AddCoins(30);
			}
			else if (order_num1 == 4)
			{
			}
			else if (order_num1 == 5)
			{
				Game_Controller.COINS += 20;
			}
			else if (order_num1 == 6)
			{

			}
			else if (order_num1 == 7)
			{

			}
			else if (order_num1 == 8)
			{
				// Code 8 finds PlayerManager afresh rather than using pmg, then continues play and
				// sets the revive timer to -1.
				PlayerMovment pmg4 = GameObject.Find("PlayerManager").GetComponent<PlayerMovment>();
				pmg4._Continue();
				pmg4.relifeTimer = -1f;
			}
			else if (order_num1 == 9)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
				PlayerPrefs.SetInt("Coin", _Coin);
				pmg._UpdateCoin();
			}
			else if (order_num1 == 10)
			{
			}
			else if (order_num1 == 11)
			{
				PlayerPrefs.SetInt("acorns", PlayerPrefs.GetInt("acorns") + 100);
				vck.GetVideoAfter();
				vck.BtnCharacterChoose();
			}
			else if (order_num1 == 12)
			{
				oneMoreChanceGUI.OnOneMoreChanceButtonClick();
			}
			else if (order_num1 == 13)
			{

			}
			else if (order_num1 == 14)
			{

				ScoreHandler.instance.increaseSpecialPoints(2);
			}
			else if (order_num1 == 15)
			{

				player.relifeTimer = -1;
				player.RelifePanel.SetActive(false);
				player.Relife();
			}
			else if (order_num1 == 16)
			{

				GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ContinuePlay();
			
			}
			else if (order_num1 == 17)
			{

				HomePanelView.isReliveClicked = true;
				// The static flag is set before TGame3 reloads, so the reloaded scene can still
				// read it.
				SceneManager.LoadScene("TGame3");
			}
			else if (order_num1 == 18)
			{

			}
			else if (order_num1 == 19)
			{

			}
			else if (order_num1 == 20)
			{
				GlobalValue.Apple += 50;
				GameObject.Find("GeneralFunction").GetComponent<GeneralFunction>().UpdateApple();
			}
			else if (order_num1 == 21)
			{
				// In the player-mode menus, the current character (CurrentPlayerOne, default 1) is
				// unlocked by setting Char<n> to 1. For example, 3 writes Char3 = 1. Elsewhere
				// character 8 is unlocked.
				if (SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu")
				{
					PlayerPrefs.SetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 1);
					Global Gl = GetComponent<Global>();
					Gl.PadLock.SetActive(false);
					Gl.BuyAndPriceButton.SetActive(false);
				}
				else
				{
					PlayerPrefs.SetInt("Char" + 8, 1);
					// Comparing the built strings amounts to checking that the stored number is 8.
					// The lock UI is hidden only when character 8 is the current one.
					if ("Char" + PlayerPrefs.GetInt("CurrentPlayerOne").ToString() == "Char" + 8)
					{
						Global Gl = GetComponent<Global>();
						Gl.PadLock.SetActive(false);
						Gl.BuyAndPriceButton.SetActive(false);
					}
				}
			}
			else if (order_num1 == 22)
			{
				OnefallGames.CoinManagerN.Instance.AddCoins(10);
			}
			else if (order_num1 == 23)
			{

				// GetInt with no default returns 0 for a missing key, so the first grant stores
				// 30.
				PlayerPrefs.SetInt("SPECIALPOINTS", PlayerPrefs.GetInt("SPECIALPOINTS") + 30);

			}



			order_num1 = 99;
		}
	}

	/// <summary>
	/// num is kept for GetCmCallback: 1 grants 5000 coins, and 2 unlocks Game5 and sets record slot
	/// 6.
	/// </summary>
	public void CallComment(int num)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num2 = num;
		jo.Call("show_Cm_Dialog", order_num2);
	}
	public void CallVideoAppeared()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_Show_Video_Button");
	}

	public void CallCommentAppeared()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_Show_Cm_Button");
	}

	public void CallCdkey()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("show_Ex_Dialog");
	}

	/// <summary>
	/// After a true reply the code is reset, and Java is asked again whether the review button
	/// should still show.
	/// </summary>
	public void GetCmCallback(string str)
	{
		bool CmOrEx_result = bool.Parse(str);
		if (CmOrEx_result)
		{
			if (order_num2 == 1)
			{

				_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (order_num2 == 2)
			{
				// The picture menu (MainScene) asks for the same review without a MainUI on its camera.
				if (gameObject.GetComponent<MainUI>() != null) gameObject.GetComponent<MainUI>().Game5Lock.SetActive(false);
				// Slot 6 is saved right away, so the Game5 unlock survives a restart.
				GlobalValue.TheRecordNumber[6] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
			}
			order_num2 = 99;
			CallCommentAppeared();
		}
	}

	/// <summary>
	/// int.Parse throws on text that is not a number, and the stored flag then stays unchanged.
	/// </summary>
	public void GetValueOfVideoCallback(string str)
	{
		//"1表示视频按钮有 0表示没有
		GlobalValue.VideoAppear = int.Parse(str);
	}

	public void GetValueOfCommentCallback(string str)
	{
		//"1表示评论按钮有 0表示没有
		GlobalValue.CommentAppear = int.Parse(str);
	}

	/// <summary>
	/// GameExit reads this value when leaving Gameplay by the back button.
	/// </summary>
	public void GetUIType(string str)
	{
		//"1表示TwoTypeUI 0表示OneTypeUI"
		GlobalValue.UITpyeAppear = int.Parse(str);
	}

	/// <summary>
	/// Num 1 to 10 adds 500 times Num coins, so 4 adds 2000. Any other Num leaves _Coin at its last
	/// value, which is still written to Coin and shown, so a MainUI must be on this object.
	/// </summary>
	public void GetEx_ID(string str)
	{

		int Num = int.Parse(str);
		if (Num == 1)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
		}
		else if (Num == 2)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
		}
		else if (Num == 3)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
		}
		else if (Num == 4)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
		}
		else if (Num == 5)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
		}
		else if (Num == 6)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
		}
		else if (Num == 7)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
		}
		else if (Num == 8)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
		}
		else if (Num == 9)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
		}
		else if (Num == 10)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
		}
		PlayerPrefs.SetInt("Coin", _Coin);
		gameObject.GetComponent<MainUI>().CoinShowText.text = _Coin.ToString();
	}




	public void CallGetNoTest_BL()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_NoTest_BL");
	}

	public void GetPercentCallback(string str)
	{
		//"1表示不测试用户 0表示测试用户"
		int a = int.Parse(str);
		GlobalValue.GetNoTest_BL = a;
	}

	public void CallBudan()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("check_Budan_Now");
	}

	/// <summary>
	/// A nonzero reply is handled as a finished purchase with that order code. For example, 2 goes
	/// through GetPayCallback("true") and adds 1000 coins; 0 grants nothing.
	/// </summary>
	public void GetBudanCallback(string str)
	{
		int a = int.Parse(str);
		if (a != 0)
		{
			order_num = a;
			GetPayCallback("true");
		}
	}

	public void CallShowAdsLevel()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_Show_Ad_Level");
	}

	/// <summary>
	/// Stores the ad level as an integer in GlobalValue.GetShowAdsLevel for other code to read.
	/// </summary>
	public void GetShowAdsLevel(string str)
	{
		GlobalValue.GetShowAdsLevel = int.Parse(str);
	}

	public void CallShowAds()
	{
		print("ADS");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("show_Inter_Ad");
	}

	public void CallCheckAgain()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("checkSendFlag_Again");
	}
	public void CallShowToast(string str0)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("showToast", str0);
	}

	/// <summary>
	/// Two if chains run one after the other. The first sends level scenes back to their menus; the
	/// second handles the mini-games through the UI cached in Start. Example: a scene named "37"
	/// parses to 37 and loads LevelMenu.
	/// </summary>
	public void GameExit()
	{
		int sceneNumber;
		// TryParse fails for names such as Mainmenu, so the number ranges are checked only for
		// scene names made of digits.
		bool isNumberedScene = int.TryParse(SceneManager.GetActiveScene().name, out sceneNumber);
		if (SceneManager.GetActiveScene().name == "LevelMenu")
		{
			SceneManager.LoadScene("game1MainMenu");
		}
		else if (isNumberedScene && sceneNumber >= 2 && sceneNumber <= 150)
		{
			SceneManager.LoadScene("LevelMenu");
		}
		else if (SceneManager.GetActiveScene().name == "LevelSelection")
		{
			// The AdMob object is destroyed only on the way from LevelSelection to game1MainMenu;
			// the background music object is destroyed only when leaving game1MainMenu.
			Destroy(AdMobManager._AdMobInstance.gameObject);
			SceneManager.LoadScene("game1MainMenu");
		}
		else if (isNumberedScene && sceneNumber >= 1001 && sceneNumber <= 1100)
		{
			SceneManager.LoadScene("LevelSelection");
		}
		else if (SceneManager.GetActiveScene().name == "game1MainMenu")
		{
			Destroy(bgm._bgmInstance.gameObject);
			SceneManager.LoadScene("Mainmenu");
		}

		// Game-over checks come before back-button checks, so in Gameplay a visible RestartBtn
		// wins over a visible backBtn.
		if (SceneManager.GetActiveScene().name == "Snake" && GameOver.activeSelf == true)
		{
			SceneManager.LoadScene("Snake");
		}
		else if (SceneManager.GetActiveScene().name == "Gameplay" && RestartBtn.activeSelf == true)
		{
			GameManager1.isRestart = false;
			SceneManager.LoadScene("Gameplay");
		}
		else if (SceneManager.GetActiveScene().name == "Main" && B_Replay.activeSelf == true)
		{
			// In Main a visible replay button leads back to the game's own menu through
			// SetMenuFromPause; the scene is not reloaded.
			game_Controller.SetMenuFromPause();
		}
		else if (SceneManager.GetActiveScene().name == "game2" && gameOverMenu.activeSelf == true)
		{
			SceneManager.LoadScene("game2");
		}
		else if (SceneManager.GetActiveScene().name == "game3" && PanelEnd.activeSelf == true)
		{
			SceneManager.LoadScene("game3");
		}
		else if (SceneManager.GetActiveScene().name == "Gameplay" && backBtn.activeSelf == true)
		{
			// The branch reads the value GetUIType last stored: 1 loads Mainmenu, and anything
			// else loads Mainmenu1.
			CallUIType();
			if (GlobalValue.UITpyeAppear == 1)
			{
				SceneManager.LoadScene("Mainmenu");
			}
			else
			{
				SceneManager.LoadScene("Mainmenu1");
			}
		}
		else if ((SceneManager.GetActiveScene().name == "Main" && backbtn.activeSelf == true) || (SceneManager.GetActiveScene().name == "game2" && backgame.activeSelf == true) || (SceneManager.GetActiveScene().name == "game3" && BackButton.activeSelf == true) || (SceneManager.GetActiveScene().name == "Snake" && Mainmenu.activeSelf == true))
		{
			SceneManager.LoadScene("Mainmenu");
		}
		else if (SceneManager.GetActiveScene().name == "Mainmenu")
		{
			// Mainmenu and Mainmenu1 both destroy AudioController by name before loading
			// firstScene.
			Destroy(GameObject.Find("AudioController").gameObject);
			SceneManager.LoadScene("firstScene");
		}
		else if (SceneManager.GetActiveScene().name == "Mainmenu1")
		{
			Destroy(GameObject.Find("AudioController").gameObject);
			SceneManager.LoadScene("firstScene");
		}

	}

	public void OpenMoreGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("JD_MoreGame");
	}

	/// <summary>
	/// Transform.Find also reaches inactive children, so the hidden Information panel can be found
	/// and shown.
	/// </summary>
	public void OpenInfo()
	{
		GameObject canvasinfo = GameObject.Find("Canvas");
		GameObject info = canvasinfo.transform.Find("Information").gameObject;
		if (info != null)
		{
			info.SetActive(true);
		}
	}

	/// <summary>
	/// GetUIType is where a 1 or 0 UI type is stored for GameExit.
	/// </summary>
	public void CallUIType()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_UI_Type");
	}

}
