/*
 * Connects the static events raised by MovePlayer and MenuManager to handlers on sibling
 * components and on the camera's MoveCamera. Handlers are added in OnEnable and removed in
 * OnDisable. Awake fetches every target first, so this object must carry Looper, MenuManager,
 * GameManager, AudioManager and CharactersCtrl. Handlers run in the order they were added, so on
 * game over the menu reacts before the looper and the camera.
 */
using UnityEngine;

namespace HopIn
{
    public class EventManager : MonoBehaviour
    {
        Looper looper;
        MenuManager menuManeger;
        GameManager gameManager;
        MoveCamera moveCamera;
        CharactersCtrl charCtrl;
        AudioManager audioManager;

        void Awake()
        {
            looper = GetComponent<Looper>();
            menuManeger = GetComponent<MenuManager>();
            gameManager = GetComponent<GameManager>();
            audioManager = GetComponent<AudioManager>();
            moveCamera = gameManager.mainCamera.GetComponent<MoveCamera>();
            charCtrl = GetComponent<CharactersCtrl>();
        }

        /// <summary>
        /// The events are static and outlive this component, so every handler added here has a
        /// matching removal in OnDisable.
        /// </summary>
        void OnEnable()
        {
            MovePlayer.OnLoopItemps += looper.NewLoopObjPos;
            MovePlayer.OnScoreUp += menuManeger.ShowScore;
            MovePlayer.OnGameOver += menuManeger.ShowGameOverMenu;
            MovePlayer.OnGameOver += looper.GameOver;
            MovePlayer.OnGameOver += moveCamera.ShakeCamera;
            MovePlayer.OnHop += charCtrl.Hop;
            // On restart, the player's components are fetched again before objects are
            // repositioned and the audio source is reloaded.
            MenuManager.OnRestart += charCtrl.MoveBallReload;
            MenuManager.OnRestart += looper.GameObjInitPos;
            MenuManager.OnRestart += audioManager.ReloadPlayerAudio;

            // for MovedEye comes to effect
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
                // These handlers are added only when the saved character contains MovedEye,
                // because CharactersCtrl caches an Eye only for that character.
                MovePlayer.OnGameOver += charCtrl.EyeDeactive;
                MovePlayer.OnEyeInCircle += charCtrl.EyeInCenter;
                MenuManager.OnRestart += charCtrl.EyeSetUpInitProperties;
            }
        }

        void OnDisable()
        {
            MovePlayer.OnLoopItemps -= looper.NewLoopObjPos;
            MovePlayer.OnScoreUp -= menuManeger.ShowScore;
            MovePlayer.OnHop -= charCtrl.Hop;
            MovePlayer.OnGameOver -= menuManeger.ShowGameOverMenu;
            MovePlayer.OnGameOver -= looper.GameOver;
            MovePlayer.OnGameOver -= moveCamera.ShakeCamera;
            MenuManager.OnRestart -= charCtrl.MoveBallReload;
            MenuManager.OnRestart -= looper.GameObjInitPos;
            MenuManager.OnRestart -= audioManager.ReloadPlayerAudio;

            // Removed whatever the character is now: it may have changed since OnEnable.
            MovePlayer.OnGameOver -= charCtrl.EyeDeactive;
            MovePlayer.OnEyeInCircle -= charCtrl.EyeInCenter;
            MenuManager.OnRestart -= charCtrl.EyeSetUpInitProperties;
        }
    }
}
