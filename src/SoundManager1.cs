/*
 * Central audio player reached through the static Instance, set in Awake. Each Play method starts
 * its AudioSource only when isSound is true, while the Stop methods run regardless, so music can
 * still be stopped after sound is turned off.
 */
using UnityEngine;

public class SoundManager1 : MonoBehaviour
{
    /// <summary>
    /// Only the most recent SoundManager1 to awaken is kept here.
    /// </summary>
    public static SoundManager1 Instance;


    public AudioSource inGamePlaySound;
    public AudioSource collectableSound;
    public AudioSource menuMusic;
    public AudioSource footStepLeftSound;
    public AudioSource footStepRightSound;
    public AudioSource lineIncreaseSound;
    public AudioSource playerfall;
    public AudioSource midPointSound;

    public bool isSound = true;
    void Awake()
    {
        Instance = this;

        // The flag is read from PlayerPrefs key "IsSound"; with no saved key the default 1
        // applies, so sound starts on.
        if (PlayerPrefs.GetInt("IsSound", 1) == 1)
        {
            isSound = true;
        }
        else
        {
            isSound = false;
        }
    }

    void Start()
    {
    }


    void Update()
    {

    }

    public void PlayInGamePlaySound()
    {
        if (isSound)
        {
            inGamePlaySound.Play();
        }
    }
    public void PlayMenuMusic()
    {
        if (isSound)
        {
            menuMusic.Play();
        }
    }
    public void PlayCollectionSound()
    {
        if (isSound)
        {
            collectableSound.Play();
        }
    }
    public void PlayLineIncreaseSound()
    {
        if(isSound)
        {
            lineIncreaseSound.Play();
        }
    }



    public void StopInGamePlaySound()
    {
        inGamePlaySound.Stop();
    }
    public void StopMenuMusic()
    {
        menuMusic.Stop();
    }
    public void StopLineIncreaseSound()
    {
        lineIncreaseSound.Stop();
    }
    public void PlayPlayerFallDown()
    {
        if(isSound)
        {
            playerfall.Play();
        }
    }

    public void PlayMidPointSound()
    {
        if(isSound)
        {
            midPointSound.Play();
        }
    }
}
