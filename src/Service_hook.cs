/*
 * Bridges the game to methods on the Android activity taken from UnityPlayer.currentActivity.
 * Call* methods invoke a Java method by name, and the public Get* methods parse a string result
 * back. A request's kind is stored in a static order_num field before the call, read when the
 * result comes in, then reset to 99. Rewards are added to the PlayerPrefs "Coin" total or set as
 * flags in GlobalValue.TheRecordNumber, which is saved through PlayerPrefsExtend.
 */
using UnityEngine;

public class Service_hook : MonoBehaviour
{
	public static Service_hook instance;

	public static bool UnityEditor;

	/// <summary>
	/// Holds the new coin total just before it is written to PlayerPrefs.
	/// </summary>
	private int _Coin;

	/// <summary>
	/// Reset to 0 by GameManager_hook's buttons; raised by 50 when a code-34 video succeeds.
	/// </summary>
	public static int reviveCount = 0;

	/// <summary>
	/// Pending purchase code (1–5 or 9); 99 means none is pending.
	/// </summary>
	private static int order_num = 99;

	/// <summary>
	/// Pending video code, 31–34, read by GetVideoCallback.
	/// </summary>
	public static int order_num1 = 99;

	/// <summary>
	/// Pending comment-dialog code, read by GetCmCallback.
	/// </summary>
	public static int order_num2 = 99;

	public static int order_num3 = 99;

	/// <summary>
	/// Loads a 10-int record array that defaults to zeros and sets timeScale back to 1. Unless
	/// UnityEditor is set, it asks the activity whether the video and comment buttons should show.
	/// </summary>
	private void Awake()
	{
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
		Time.timeScale = 1;
		if (!UnityEditor)
		{
			CallVideoAppeared();
			CallCommentAppeared();
		}
	}

	public void CallShowPhoneShake(int vibration)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num3 = vibration;
		androidJavaObject.Call("show_Phone_Vibrator", Service_hook.order_num3);
	}

	/// <summary>
	/// Unlike the other CallPay methods, this one passes index as both arguments rather than its
	/// order code.
	/// </summary>
	public void CallPay1(int index)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num = 1;
		androidJavaObject.Call("SDKPay", index, index);
	}

	public void CallPay2(int index)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num = 2;
		androidJavaObject.Call("SDKPay", index, Service_hook.order_num);
	}

	public void CallPay3(int index)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num = 3;
		androidJavaObject.Call("SDKPay", index, Service_hook.order_num);
	}

	public void CallPay4(int index)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num = 4;
		androidJavaObject.Call("SDKPay", index, Service_hook.order_num);
	}

	public void CallPay5(int index)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num = 5;
		androidJavaObject.Call("SDKPay", index, Service_hook.order_num);
	}

	public void CallPay9(int index)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num = 9;
		androidJavaObject.Call("SDKPay", index, Service_hook.order_num);
	}

	/// <summary>
	/// bool.Parse accepts only "true"/"false". On success the reward depends on order_num: code 1
	/// gives 500 coins, sets record[0] and hides the shop's Buy1 button. Codes 2–5 give 1000, 5000,
	/// 10000 and 20000 coins; any other code only clears the pending value. On "false" the code
	/// stays pending.
	/// </summary>
	public void GetPayCallback(string str)
	{
		bool flag = bool.Parse(str);
		if (flag)
		{
			if (Service_hook.order_num == 1)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
				PlayerPrefs.SetInt("Coin", _Coin);
				GlobalValue.TheRecordNumber[0] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
				GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
			}
			else if (Service_hook.order_num == 2)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (Service_hook.order_num == 3)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (Service_hook.order_num == 4)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (Service_hook.order_num == 5)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			Service_hook.order_num = 99;
		}
	}

	/// <summary>
	/// These wrappers each call a single Java method by name with no arguments and no value
	/// returned to C#.
	/// </summary>
	public void CallInMenu()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("in_Maps_Screen");
	}

	public void CallInGame()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("in_Game_Screen");
	}

	/// <summary>
	/// The code is stored before the request so that GetVideoCallback can tell which reward to
	/// give.
	/// </summary>
	public void CallVideo(int num)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num1 = num;
		androidJavaObject.Call("show_Inter_Video_Ad", Service_hook.order_num1);
	}

	public void GetOpenCallback(string str)
	{
		if (bool.Parse(str) && GameObject.Find("ADS"))
		{
			GameObject.Find("ADS").SendMessage("ShowRewarded", "500coins");
		}
	}

	/// <summary>
	/// 31 and 32 ask the ADS object's ads_go for "300coins" or "X3coins". 33 stores RewardHook =
	/// 120 and reloads the game. 34 hides extraTime, adds 60 s to gameTimer and 50 to reviveCount.
	/// The code resets only on success.
	/// </summary>
	public void GetVideoCallback(string str)
	{
		if (bool.Parse(str))
		{
			if (Service_hook.order_num1 == 31)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").GetComponent<ads_go>().ShowRewarded("300coins");
				}
			}
			else if (Service_hook.order_num1 == 32)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").GetComponent<ads_go>().ShowRewarded("X3coins");
				}
			}
			else if (Service_hook.order_num1 == 33)
			{
				PlayerPrefs.SetInt("RewardHook", 120);
				Application.LoadLevel("game");
				// Application.LoadLevel finishes at the end of the frame, so this Find still sees
				// the current scene.
				GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
			}
			else if (Service_hook.order_num1 == 34)
			{
				GameObject.Find("extraTime").transform.Translate(Vector3.up * 9999f);
				GameObject.Find("extraTime").SetActive(false);
				SceneManager_hook._instance.gameTimer += 60f;
				reviveCount += 50;
			}
			Service_hook.order_num1 = 99;
		}
	}

	/// <summary>
	/// Code 1 adds 5000 coins and code 2 sets record[6]; then the code is cleared and the
	/// comment-button query runs again.
	/// </summary>
	public void GetCmCallback(string str)
	{
		if (bool.Parse(str))
		{
			if (Service_hook.order_num2 == 1)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (Service_hook.order_num2 == 2)
			{
				GlobalValue.TheRecordNumber[6] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
			}
			Service_hook.order_num2 = 99;
			CallCommentAppeared();
		}
	}

	public void CallComment(int num)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		Service_hook.order_num2 = num;
		androidJavaObject.Call("show_Cm_Dialog", Service_hook.order_num2);
	}

	public void CallVideoAppeared()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("get_Show_Video_Button");
	}

	/// <summary>
	/// int.Parse throws on text that isn't a number; the same holds for the other integer callbacks
	/// below.
	/// </summary>
	public void GetValueOfVideoCallback(string str)
	{
		GlobalValue.VideoAppear = int.Parse(str);
	}

	public void CallCommentAppeared()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("get_Show_Cm_Button");
	}

	public void GetValueOfCommentCallback(string str)
	{
		GlobalValue.CommentAppear = int.Parse(str);
	}

	public void CallCdkey()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("show_Ex_Dialog");
	}

	/// <summary>
	/// Codes 1–10 add 500 × code coins; for example, 4 adds 2000.
	/// </summary>
	public void GetEx_ID(string str)
	{
		int num = int.Parse(str);
		if (num == 1)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
		}
		else if (num == 2)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
		}
		else if (num == 3)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
		}
		else if (num == 4)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
		}
		else if (num == 5)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
		}
		else if (num == 6)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
		}
		else if (num == 7)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
		}
		else if (num == 8)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
		}
		else if (num == 9)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
		}
		else if (num == 10)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
		}
		PlayerPrefs.SetInt("Coin", _Coin);
	}

	public void CallGetNoTest_BL()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("get_NoTest_BL");
	}

	public void GetPercentCallback(string str)
	{
		int getNoTest_BL = int.Parse(str);
		GlobalValue.GetNoTest_BL = getNoTest_BL;
	}

	public void CallBudan()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("check_Budan_Now");
	}

	/// <summary>
	/// A non-zero result is replayed through GetPayCallback as a successful purchase with that
	/// order code; 0 does nothing.
	/// </summary>
	public void GetBudanCallback(string str)
	{
		int num = int.Parse(str);
		if (num != 0)
		{
			Service_hook.order_num = num;
			GetPayCallback("true");
		}
	}

	public void CallShowAdsLevel()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("get_Show_Ad_Level");
	}

	public void GetShowAdsLevel(string str)
	{
		GlobalValue.GetShowAdsLevel = int.Parse(str);
	}

	public void CallShowAds()
	{
		print("ADS");
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("show_Inter_Ad");
	}

	public void CallCheckAgain()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("checkSendFlag_Again");
	}

	public void CallShowToast(string str0)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("showToast", str0);
	}

	/// <summary>
	/// Makes the exit call only from the menu scene.
	/// </summary>
	public void GameExit()
	{
		if (Application.loadedLevelName == "menu")
		{
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			androidJavaObject.Call("gameExit");
		}
	}

	public void OpenMoreGame()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("JD_MoreGame");
	}

	public void CallUIType()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject.Call("get_UI_Type");
	}

	public void GetUIType(string str)
	{
		GlobalValue.UITpyeAppear = int.Parse(str);
	}

	public void OpenInfo()
	{
		GameObject information = GameObject.Find("Canvas").transform.Find("Information").gameObject;
		if (information != null)
		{
			information.SetActive(true);
		}
	}
}
