/*
 * Holds per-scene game state as a static singleton that other scripts reach through
 * GameManager.instance: score, acorn count, the Player object, line width, the game-over flag and
 * the PlayerPrefs key strings they share. Awake loads stored values and sets first-launch
 * defaults. Start measures the camera-to-player offset that MoveCamera uses to follow the player.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance = null;

        public GameObject mainCamera;
        public GameObject hurtsEffect;
        public Color32 generalColor;
        public List<string> CharactersEarned { get; set; }
        public GameObject ClassKeeper { get; private set; }
        public CharactersCtrl CharacterCtrlSc { get; private set; }
        public GameObject Player { get; set; }
        public int Score { get; set; }
        public int AcornQty { get; set; }
        public float Delta { get; set; }
        public float LineWidth { get; set; }
        public Color32 HurtRaysColor { get; set; }
        public bool IsGameOver { get; set; }

        public readonly string strIsToTransparent = "IsToTransparent";
        public readonly string strIsScaleDown = "IsScaleDown";
        public readonly string strBestScore = "BestScore";
        public readonly string strIsSoundOn = "IsSoundOn";
        public readonly string strSessionCount = "SessionCount";
        public readonly string strAcorn = "acorns";
        public readonly string strSelectedCharacter = "SelectedCharacter";
        public readonly string strIsEarned = "IsEarned";

        void Awake()
        {
            // Only the first instance becomes the singleton; a later one keeps running but is not
            // reachable through instance.
            if (instance == null)
                instance = this;
            Score = 0;
            ClassKeeper = gameObject;
            CharacterCtrlSc = GetComponent<CharactersCtrl>();
            CharactersEarned = new List<string>();
            AcornQty = PlayerPrefs.GetInt(strAcorn);
            // PlayerPrefs.GetInt returns 0 for a missing key, so this branch runs on a first
            // launch: the count becomes 1 and sound defaults to on.
            if (PlayerPrefs.GetInt(strSessionCount) == 0)
            {
                PlayerPrefs.SetInt(strSessionCount, PlayerPrefs.GetInt(strSessionCount) + 1);
                PlayerPrefsExtend.SetBool(strIsSoundOn, true);
            }
        }

        void Start()
        {
            Application.targetFrameRate = 60;
            IsGameOver = false;
            // Player must be assigned before Start. With the camera at x 3 and the player at 0 the
            // offset is 3, and MoveCamera re-adds it to the player's x each frame.
            Delta = mainCamera.transform.position.x - Player.transform.position.x;
        }
    }
}
