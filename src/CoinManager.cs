using UnityEngine;

namespace OnefallGames
{
    /// <summary>
    /// Keeps the game's coin total in PlayerPrefs. One instance persists across scenes.
    /// </summary>
    public class CoinManager : MonoBehaviour
    {
        public static CoinManager Instance { get; private set; }

        private const string Coins_Key = "ONEFALL_COINS";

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
