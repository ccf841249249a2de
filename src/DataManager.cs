/*
 * Holds the game's shared state in static fields: the current score, the high score saved in
 * PlayerPrefs under "HighScore", the chosen language code saved under "Language", and six UI
 * strings that MyLanguageManager fills when the language changes. Awake resets the score to zero
 * and loads or seeds both saved values, so the statics hold usable values once a DataManager has
 * awoken.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Codes start at en = 0 and count up by one, so hi is 10.
    /// </summary>
    public enum Language
    {
        en = 0,
        ko,
        tr,
        ru,
        de,
        es,
        ar,
        fr,
        pt,
        th,
        hi
    }

    //----------------------------------------Score 

    private static int _score;

    public static int score
    {
        set => _score = value;
        get => _score;
    }

    //----------------------------------------HighScore

    private static int _hscore;

    public static int hscore
    {
        get => _hscore;
        set
        {
            // The check compares the current score, not the new value: with score 12 and a stored
            // best of 10, an assignment is kept and saved; with score 8 it is ignored.
            if(score>_hscore)
            {
                _hscore = value;
                PlayerPrefs.SetInt("HighScore", _hscore);
            }
            
        }
    }


    //---------------------------------------Language_Data

    private static string _hero;
    private static string _shop;
    private static string _scoreTittle;
    private static string _best;
    private static string _gameOver;
    private static string _buy;
    private static string _currentLanguage;

    public static string hero {
        set => _hero = value;
        get => _hero;
    }
    public static string shop
    {
        set => _shop = value;
        get => _shop;
    }
    public static string scoreTittle
    {

        set => _scoreTittle = value;
        get => _scoreTittle;
    }
    public static string best {
        set => _best = value;
        get => _best;
    }
        
    public static string gameOver {
        set => _gameOver = value;

        get => _gameOver;
    }
    public static string buy {
        set => _buy = value;
        get => _buy;
    }
    public static string currentLanguage
    {
        set
        {
            _currentLanguage = value;
            PlayerPrefs.SetString("Language", value);
        }
        get => _currentLanguage;
    }


    void Awake()
    {
        _score = 0;
        if (PlayerPrefs.HasKey("HighScore"))
        {
            _hscore = PlayerPrefs.GetInt("HighScore");
        }
        else
        {
            _hscore = 0;
            PlayerPrefs.SetInt("HighScore", _hscore);
        }




        // A first run stores "en" so later reads of the key find a value.
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetString("Language", "en");
            _currentLanguage = "en";
        }
        else
        {
            _currentLanguage= PlayerPrefs.GetString("Language");
        }
    }
    
}
