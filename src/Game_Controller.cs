using UnityEngine;

namespace EndlessManager
{
    /// <summary>
    /// Scene Main's controller, on "Game Controller _ Canvas": keeps the game's coins and switches its
    /// [MENU] and [GAMEOVER] panels.
    /// </summary>
    public class Game_Controller : MonoBehaviour
    {
        public GameObject MENU;
        public GameObject GAMEOVER;

        /// <summary>
        /// The saved coin total; a change is written at once, so Service's video reward (+20) stays.
        /// </summary>
        public static int COINS
        {
            get { return PlayerPrefs.GetInt("COINS", 0); }
            set
            {
                PlayerPrefs.SetInt("COINS", value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Leaves the game over screen for the menu (Service's back key while the replay button shows).
        /// </summary>
        public void SetMenuFromPause()
        {
            GAMEOVER.SetActive(false);
            MENU.SetActive(true);
        }
    }
}
