/*
 * Plays game sound effects as one-shots through two AudioSources, the player's and the main
 * camera's, which Start fetches through GameManager.instance. It also keeps a sound on/off flag in
 * PlayerPrefsExtend under the key GameManager supplies. Each Play method pairs one clip with its
 * own volume scale. Because the player object can be swapped, ReloadPlayerAudio has to run after a
 * swap so the sounds come from the new player's source.
 */
using UnityEngine;
using HopIn;

namespace HopIn
{
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager instance = null;

        public AudioClip soundHop;
        public AudioClip soundGameOver;
        public AudioClip soundAcornPickup;
        public AudioClip soundInCircle;
        public AudioClip soundBounce;
        public AudioClip soundNewRecord;
        public float volumeHop = 1f;
        public float volumeGameOver = 1f;
        public float volumeAcornPickup = 1f;
        public float volumeInCircle = 1f;
        public float volumeBounce = 1f;
        public float volumeNewRecord = 1f;

        GameManager gameManager;
        AudioSource playerAudio;
        AudioSource mainCameraAudio;

        void Awake()
        {
            // A second AudioManager keeps running but does not replace the static reference, and
            // nothing is destroyed.
            if (instance == null)
            {
                instance = this;
            }
        }

        // Use this for initialization
        void Start()
        {
            gameManager = GameManager.instance;
            playerAudio = gameManager.Player.GetComponent<AudioSource>();
            mainCameraAudio = gameManager.mainCamera.GetComponent<AudioSource>();

            // Only the player source is set from the saved flag here; the camera source keeps its
            // scene volume until SoundCtrl first toggles it.
            if (PlayerPrefsExtend.GetBool(gameManager.strIsSoundOn))
            {
                playerAudio.volume = 1;
            }
            else
            {
                playerAudio.volume = 0;
            }
        }

        public void NewRecord()
        {
            playerAudio.PlayOneShot(soundNewRecord, volumeNewRecord);
        }

        /// <summary>
        /// Flips the saved flag and sets both sources to 0 or 1 together, so the saved flag and the
        /// volumes stay in step from then on.
        /// </summary>
        public void SoundCtrl()
        {
            if (PlayerPrefsExtend.GetBool(gameManager.strIsSoundOn))
            {
                PlayerPrefsExtend.SetBool(gameManager.strIsSoundOn, false);
                playerAudio.volume = 0;
                mainCameraAudio.volume = 0;
            }
            else
            {
                PlayerPrefsExtend.SetBool(gameManager.strIsSoundOn, true);
                playerAudio.volume = 1;
                mainCameraAudio.volume = 1;
            }
        }

        public void PlayHop()
        {
            playerAudio.PlayOneShot(soundHop, volumeHop);
        }

        public void PlayGameOver()
        {
            playerAudio.PlayOneShot(soundGameOver, volumeGameOver);
        }

        public void PlayInCircle()
        {
            playerAudio.PlayOneShot(soundInCircle, volumeInCircle);
        }

        public void PlayBounce()
        {
            // Bounce is the only sound played from the camera's source, so its loudness follows
            // the camera volume rather than the player's.
            mainCameraAudio.PlayOneShot(soundBounce, volumeBounce);
        }

        public void PlayAcornPickup()
        {
            playerAudio.PlayOneShot(soundAcornPickup, volumeAcornPickup);
        }

        public void ReloadPlayerAudio()
        {
            playerAudio = gameManager.Player.GetComponent<AudioSource>();
        }
    }
}
