/*
 * Spawns the playable characters from prefabs under Resources, keeps one of them active as
 * GameManager.Player, and stores that choice in PlayerPrefs. Awake instantiates the prefabs that
 * match the configured names, sets a default selection when none is saved, and calls SetCharacter.
 * Start then caches components from the chosen player. The Eye forwarding methods depend on the
 * eye being cached, which only happens for the "MovedEye" character. Hop plays a one-frame
 * animator pulse, and MoveBallReload fetches the player's components again after a restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class CharactersCtrl : MonoBehaviour
    {
        public string[] charactersNames;

        [HideInInspector]
        public List<GameObject> characters = new List<GameObject>();

        public GameObject charactersContainer;
        GameManager gameManager;
        Animator animPlayer;
        MovePlayer movePlayerScript;
        Eye eye;


        void Awake()
        {
            gameManager = GameManager.instance;

            GameObject[] gobjs = Resources.LoadAll<GameObject>("Prefab/Characters/");

            // Matching uses substrings, so a prefab whose name contains two configured names is
            // spawned once for each match; the list order follows charactersNames.
            for (int i = 0; i < charactersNames.Length; i++)
            {
                for (int j = 0; j < gobjs.Length; j++)
                {

                    if (gobjs[j].name.Contains(charactersNames[i]))
                    {
                        // The name is saved before Instantiate and written back afterwards. This
                        // drops the "(Clone)" suffix Unity appends, so later Contains lookups
                        // still match the prefab names.
                        string tempName = string.Empty + gobjs[j].name;
                        // Each character is spawned one unit left of the camera, at a fixed height
                        // and depth.
                        float cameraX = gameManager.mainCamera.transform.position.x - 1;

                        gobjs[j] = Instantiate(gobjs[j], new Vector3(cameraX, 1f, -0.43f), Quaternion.identity);
                        gobjs[j].transform.parent = charactersContainer.transform;
                        gobjs[j].name = string.Empty + tempName;
                        characters.Add(gobjs[j]);
                    }
                }
            }

            // in case of beggining of one of build at start character must be a one
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter) == string.Empty)
            {
                PlayerPrefs.SetString(gameManager.strSelectedCharacter, "MovedEye");
                PlayerPrefsExtend.SetBool(gameManager.strIsEarned + gameManager.strSelectedCharacter, true);
            }
            SetCharacter(PlayerPrefs.GetString(gameManager.strSelectedCharacter));
        }


        void Start()
        {
            animPlayer = gameManager.Player.GetComponent<Animator>();
            movePlayerScript = gameManager.Player.GetComponent<MovePlayer>();
            // Only this character gets an eye cached, and EventManager subscribes the Eye methods
            // below only for it.
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter) == "MovedEye")
            {
                eye = gameManager.Player.GetComponent<Eye>();
            }
        }

        public void MoveBallReload()
        {

            // get eye ball back if MovedEye character is chosen
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter) == "MovedEye")
            {
                eye = null;
                eye = gameManager.Player.GetComponent<Eye>();
            }

            movePlayerScript = gameManager.Player.GetComponent<MovePlayer>();
            movePlayerScript.SetUpInitProperties();
            // Clears the flag that Eye.WaitAndRotate and Circle read to decide whether play has
            // ended.
            GameManager.instance.IsGameOver = false;
        }
        //if MovedEye character is chosen
        public void EyeDeactive()
        {
            eye.DeActive();
        }

        public void EyeInCenter()
        {
            eye.EyeInCenter();
        }

        public void EyeSetUpInitProperties()
        {
            eye.SetUpInitProperties();
        }

        void Update()
        {

        }

        /// <summary>
        /// The first substring match wins. With characters named "Eye" and "MovedEye",
        /// SetCharacter("Eye") returns whichever comes first in the list.
        /// </summary>
        public void SetCharacter(string name)
        {

            gameManager.Player = CharacterSelect(name);

            for (int i = 0; i < characters.Count; i++)
            {
                // The selection is saved and marked earned only when some spawned character's name
                // contains the given name.
                if (characters[i].name.Contains(name))
                {
                    PlayerPrefs.SetString(gameManager.strSelectedCharacter, name);
                    PlayerPrefsExtend.SetBool(gameManager.strIsEarned + name, true);
                }
            }

            // The chosen object is activated and every other character is deactivated.
            DisableCharacters(gameManager.Player);

            // For MovedEye, Player is redirected to the child named "Body", so positions and
            // components are read from that child while its parent stays the active root.
            if (gameManager.Player.name.Contains("MovedEye"))
            {
                foreach (Transform child in gameManager.Player.transform)
                {
                    if (child.name == "Body")
                    {
                        gameManager.Player = child.gameObject;
                    }
                }

                gameManager.Player.GetComponent<Eye>().enabled = true;
            }
        }

        GameObject CharacterSelect(string name)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                if (characters[i].name.Contains(name))
                {
                    return characters[i];
                }
            }
            return null;
        }

        void DisableCharacters(GameObject obj)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                if (characters[i] == obj)
                {
                    characters[i].SetActive(true);
                }
                else
                {
                    characters[i].SetActive(false);
                }
            }
        }

        public void Hop()
        {
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
                gameManager.Player.GetComponent<Eye>().BlinkThenRotate();
            }

            // This uses Unity's object-to-bool conversion, so a character without an Animator
            // skips the hop animation.
            if (gameManager.Player.GetComponent<Animator>() == true)
            {
                animPlayer = gameManager.Player.GetComponent<Animator>();
                StartCoroutine(AnimationPlay("IsHop"));
            }
        }

        /// <summary>
        /// Sets the bool, waits one frame so the Animator sees it, then clears it. This turns a
        /// bool parameter into a one-shot trigger.
        /// </summary>
        IEnumerator AnimationPlay(string name)
        {
            animPlayer.SetBool(name, true);
            yield return null;
            animPlayer.SetBool(name, false);
        }
    }
}
