using UnityEngine;
using System.Text;
using System;

/// <summary>
/// Static access to values stored on the device in PlayerPrefs; setters write straight away and
/// rely on PlayerPrefs saving later.
/// </summary>
public class GlobalValue : MonoBehaviour {

	private static string coin = "Coin";
	public static string apple = "apple";
	public static string sevenDayValue = "sevenDayValue";
    
    public static string videoAppear = "videoAppear";
    public static string uiTpyeAppear = "uiTpyeAppear";
    public static string commentAppear = "commentAppear";

    public static int[] TheRecordNumber;
    public static bool allSoundPlay = false;

    public static int Apple
    {
        get
        {
            return PlayerPrefs.GetInt(apple,0);
        }
        set
        {
            PlayerPrefs.SetInt(apple, value);
            // Updates the on-screen apple label only when that object exists, so setting Apple in
            // other scenes just saves the value.
            if (GeneralFunction.instance != null)
            {
                GeneralFunction.instance.appleLbl.text = Apple + string.Empty;
            }
        }
    }

    public static int Coin
    {
        get
        {
            return PlayerPrefs.GetInt(coin,0);
        }
        set
        {
            PlayerPrefs.SetInt(coin, value);
        }
    }

    public static int SevenDayValue
    {
        get
        {
            return PlayerPrefs.GetInt(sevenDayValue, 0);
        }
        set
        {
            PlayerPrefs.SetInt(sevenDayValue,value);
        }
    }


    //广告出现？
    public static int VideoAppear
	{
		get
		{
			// Writing the default on first read makes the key exist from then on.
			if (!PlayerPrefs.HasKey(videoAppear))
			{
				PlayerPrefs.SetInt(videoAppear,0);
			}
			return PlayerPrefs.GetInt(videoAppear,0);
		}
		set
		{
			PlayerPrefs.SetInt(videoAppear,value);
		}
	}

	//UI类型
	public static int UITpyeAppear
	{
		get
		{
			// Defaults to UI type 1 the first time, which gives the first menu style.
			if (!PlayerPrefs.HasKey(uiTpyeAppear))
			{
				PlayerPrefs.SetInt(uiTpyeAppear,1);
			}
			return PlayerPrefs.GetInt(uiTpyeAppear,1);
		}
		set
		{
			PlayerPrefs.SetInt(uiTpyeAppear,value);
		}
	}

	//评论出现
	public static int CommentAppear{
		get{
			if (!PlayerPrefs.HasKey(commentAppear))
			{
				PlayerPrefs.SetInt(commentAppear,0);
			}
			return PlayerPrefs.GetInt(commentAppear,0);
		}
		set{
			PlayerPrefs.SetInt(commentAppear,value);
		}
	}

    public static bool AllSoundPlay
    {
        get
        {
            // Stored as an int: 1 means true and anything else false.
            return (PlayerPrefs.GetInt("allSoundPlay", 0)) == 1 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("allSoundPlay", value ? 1 : 0);
        }
    }


    public static string getNoTest_BL = "getNoTest_BL";


    public static int GetNoTest_BL
    {
        get
        {
            // Defaults to 100 when the key is missing, not 0.
            return PlayerPrefs.GetInt(getNoTest_BL,100);
        }
        set
        {
            PlayerPrefs.SetInt(getNoTest_BL, value);
        }
    }


    public static string budan = "budan";
    public static int Budan
    {
        get
        {
            return PlayerPrefs.GetInt(budan, 0);
        }
        set
        {
            PlayerPrefs.SetInt(budan, value);
        }
    }

    public static string getShowAdsLevel = "getShowAdsLevel";
    public static int GetShowAdsLevel
    {
        get
        {
            return PlayerPrefs.GetInt(getShowAdsLevel, 0);
        }
        set
        {
            PlayerPrefs.SetInt(getShowAdsLevel, value);
        }
    }



    public static DateTime LastChoujiangTime;
    public static DateTime LastAutoOpenChoujiangTime;

    public static void ReadLastChoujiangTime()
    {
        string tempTime = PlayerPrefs.GetString("LastChoujiangTime");
        // An empty string means nothing was saved yet; the time is set to one day ago and saved,
        // so the wheel counts as already available.
        if (tempTime == string.Empty)
        {
            LastChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
        else
        {
            try
            {
                // The time is stored with the device culture's ToString format. If parsing fails,
                // the value stays as it was, which is DateTime.MinValue if nothing set it before.
                LastChoujiangTime = DateTime.Parse(tempTime);
                Debug.Log("读取上次抽奖时间：" + LastChoujiangTime);
            }
            catch (Exception)
            {
                Debug.Log("bug");
            }
        }
    }

    public static void RefreshLastChoujiangTime()
    {
        Debug.Log("保存抽奖时间：" + LastChoujiangTime);
        // Write-back partner of ReadLastChoujiangTime; uses the same culture-dependent format.
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }

    public static void ReadLastAutoOpenChoujiangTime()
    {
        string tempTime = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        if (tempTime == string.Empty)
        {
            // Same first-run rule as the wheel time: one day ago, saved straight away.
            LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastAutoOpenChoujiangTime();
        }
        else
        {
            try
            {
                LastAutoOpenChoujiangTime = DateTime.Parse(tempTime);
                Debug.Log("读取上次自动打开转盘时间：" + LastAutoOpenChoujiangTime);
            }
            catch (Exception)
            {
                Debug.Log("bug");
            }
        }
    }

    public static void RefreshLastAutoOpenChoujiangTime()
    {
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }
};




/// <summary>
/// Stores arrays as single PlayerPrefs strings joined by '|', or by a given separator for strings.
/// </summary>
public static class PlayerPrefsExtend
{

    /// <summary>
    /// Save Vector3 to PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="vector">Vector</param>
    /// <returns>True if the data was stored</returns>
    public static bool SetVector3(string key, Vector3 vector)
    {
        // Saved as "x|y|z" through SetFloatArray.
        return SetFloatArray(key, new[] { vector.x, vector.y, vector.z });
    }

    /// <summary>
    /// Load Vector3 from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <returns>Return Vector3, Vector3.zero if the key is not exist (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static Vector3 GetVector3(string key)
    {
        var data = GetFloatArray(key);
        // A missing key gives an empty array, so this returns Vector3.zero.
        if (data.Length < 3)
        {
            return Vector3.zero;
        }
        else
        {
            return new Vector3(data[0], data[1], data[2]);
        }
    }

    /// <summary>
    /// Save bool to PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="boolArray">Save data</param>
    /// <returns>True if the data was stored</returns>
    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // Empty arrays are not stored and return false, so reading back later gives an empty
        // array, not a stored empty value.
        if (boolArray.Length == 0)
            return false;

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < boolArray.Length - 1; i++)
        {
            // Bools are written as "True" or "False", e.g. {true,false} becomes "True|False".
            sb.Append(boolArray[i]).Append("|");
        }
        sb.Append(boolArray[boolArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Load bool from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <returns>Return bool[0] if the key is not exist (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] datas = PlayerPrefs.GetString(key).Split('|');
            bool[] convData = new bool[datas.Length];
            for (int i = 0; i < datas.Length; i++)
            {
                // A stored element that is not "True" or "False" makes Convert throw; nothing here
                // catches it.
                convData[i] = System.Convert.ToBoolean(datas[i]);
            }
            return convData;
        }
        else
        {
            return new bool[0];
        }
    }

    /// <summary>
    /// Load bool from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="defaultValue">Effective value if Key is invalid</param>
    /// <param name="defaultSize">Array size of defaultValue</param>
    /// <returns>Returns the value in Default Value if the key is invalid (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetBoolArray(key);
        }
        else
        {
            // A missing key gives defaultSize copies of defaultValue; a negative size throws.
            var defaultArray = new bool[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                defaultArray[i] = defaultValue;
            }
            return defaultArray;
        }
    }



    /// <summary>
    /// Save bool to PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="value">Save data</param>
    /// <returns>True if the data was stored</returns>
    public static bool SetBool(string key, bool value)
    {
        // Stored as a one-element bool array: "True" or "False".
        return SetBoolArray(key, value);
    }

    /// <summary>
    /// Load bool from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <returns>False if the key does not exist</returns>
    public static bool GetBool(string key)
    {
        return GetBoolArray(key, false, 1)[0];
    }

    /// <summary>
    /// Save int to PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="intArray">Save data</param>
    /// <returns>True if the data was stored</returns>
    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
            return false;

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < intArray.Length - 1; i++)
        {
            sb.Append(intArray[i]).Append("|");
        }
        sb.Append(intArray[intArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Load int from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <returns>Return int[0] if the key is not exist (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] datas = PlayerPrefs.GetString(key).Split('|');
            int[] convData = new int[datas.Length];
            for (int i = 0; i < datas.Length; i++)
            {
                // An element that is not a valid int, for example an empty string, throws.
                convData[i] = System.Convert.ToInt32(datas[i]);
            }
            return convData;
        }
        else
        {
            return new int[0];
        }
    }
    /// <summary>
    /// Load int from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="defaultValue">Effective value if Key is invalid</param>
    /// <param name="defaultSize">Array size of defaultValue</param>
    /// <returns>Returns the value in Default Value if the key is invalid (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        else
        {
            var defaultArray = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                defaultArray[i] = defaultValue;
            }
            return defaultArray;
        }
    }


    /// <summary>
    /// Save float to PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="floatArray">Save data</param>
    /// <returns>True if the data was stored</returns>
    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
            return false;

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < floatArray.Length - 1; i++)
        {
            // Floats are written in the current culture, so a comma decimal mark would make the
            // value hard to read back, since Convert reads with the same culture but '|' splitting
            // alone does not protect it.
            sb.Append(floatArray[i]).Append("|");
        }
        sb.Append(floatArray[floatArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Load float from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <returns>Return float[0] if the key is not exist (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] datas = PlayerPrefs.GetString(key).Split('|');
            float[] convData = new float[datas.Length];
            for (int i = 0; i < datas.Length; i++)
            {
                // Parsing uses the current culture, so values saved under a different decimal mark
                // may throw or read wrong.
                convData[i] = System.Convert.ToSingle(datas[i]);
            }
            return convData;
        }
        else
        {
            return new float[0];
        }
    }

    /// <summary>
    /// Load float from PlayerPrefs
    /// </summary>
    /// <param name="key">PlayerPrefs key</param>
    /// <param name="defaultValue">Effective value if Key is invalid</param>
    /// <param name="defaultSize">Array size of defaultValue</param>
    /// <returns>Returns the value in Default Value if the key is invalid (Should call PlayerPrefs.HasKey cheack key enable exist)</returns>
    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        else
        {
            var defaultArray = new float[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                defaultArray[i] = defaultValue;
            }
            return defaultArray;
        }
    }


    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
            return false;

        try
        {
            // Elements that contain the separator split into more elements when read back.
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // The default separator is a newline.
        if (!SetStringArray(key, '\n', stringArray))
            return false;

        return true;
    }


    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // A saved empty string still splits into one empty element, not zero elements.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            return new string[0];
        }
    }

    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split('\n');
        }
        else
        {
            return new string[0];
        }
    }

    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            var defaultArray = new string[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                defaultArray[i] = defaultValue;
            }
            return defaultArray;
        }
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }

}
