using UnityEngine;

namespace OnefallGames
{
    /// <summary>
    /// Keeps the second game's coin total in PlayerPrefs, apart from CoinManager's. One instance
    /// persists across scenes.
    /// </summary>
    public class CoinManagerN : MonoBehaviour
    {
        public static CoinManagerN Instance { get; private set; }

        private const string Coins_Key = "ONEFALL_COINS_N";

        private void Awake()
        {
            // A duplicate is destroyed at once in Awake. The first instance persists across scenes.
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

        /// <summary>
        /// Adds to the saved total and saves it.
        /// </summary>
        public void AddCoins(int amount)
        {
            PlayerPrefs.SetInt(Coins_Key, PlayerPrefs.GetInt(Coins_Key, 0) + amount);
            PlayerPrefs.Save();
        }
    }
}
