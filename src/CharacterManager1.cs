/*
 * Keeps one persistent character list and the chosen index. The index is stored in PlayerPrefs
 * under Selected_Character_Key, defaults to 0 and is saved on every set. Awake keeps the first
 * instance and destroys later copies at once.
 */
using UnityEngine;

public class CharacterManager1 : MonoBehaviour
{
    public static CharacterManager1 Instance { get; private set; }

    public GameObject[] characters;
    
    public static readonly string Selected_Character_Key = "ONEFALL_CURRENT_CHARACTER";

    public int SelectedIndex
    {
        get { return PlayerPrefs.GetInt(Selected_Character_Key, 0);}
        set
        {
            PlayerPrefs.SetInt(Selected_Character_Key, value);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    
} 
