/*
 * Gives other scripts one static access point to play sound effects. Each Play method forwards its
 * Inspector-assigned AudioSource to PlayAudioSource, which calls Play on it.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{

	//Instances

	public static SoundsManager instance;

	//Audio Sources
	public AudioSource bounceAudio;
	public AudioSource brickHitAudio;
	public AudioSource buttonAudio;
	public AudioSource coinAudio;
	public AudioSource gameOverAudio;
	public AudioSource laserAudio;
	public AudioSource plusOneAudio;
	public AudioSource startGameAudio;

	// Use this for initialization
	void Awake()
	{
		// There is no duplicate check or DontDestroyOnLoad, so this reference lasts only as long
		// as this object's scene.
		instance = this;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void PlayStartGameAudio()
	{
		PlayAudioSource(startGameAudio);
	}

	public void PlayAudioSource(AudioSource audioSource)
	{
		// Play restarts a source that is already playing, so rapid calls such as repeated bounces
		// cut off the previous sound rather than layering it.
		audioSource.Play();
	}
	
	public void PlayBounceAudio()
	{
		PlayAudioSource(bounceAudio);
	}

	public void PlayBrickHitAudio()
	{
		PlayAudioSource(brickHitAudio);
	}

	public void PlayButtonAudio()
	{
		PlayAudioSource(buttonAudio);
	}

	public void PlayCoinAudio()
	{
		PlayAudioSource(coinAudio);
	}

	public void PlayGameOverAudio()
	{
		PlayAudioSource(gameOverAudio);
	}



	public void PlayLaserAudio()
	{
		PlayAudioSource(laserAudio);
	}

	public void PlayPlusOneAudio()
	{
		PlayAudioSource(plusOneAudio);
	}
}
