/*
 * Sound hub shared by several mini-games. One instance survives scene loads and plays effects on
 * request. Every frame it sets each source it controls to full or zero volume from the shared
 * GlobalValue.AllSoundPlay flag. Game1 clips play with no check, Game2 calls are gated by
 * Game2Manager.Sound, and the Game3 sources are gated by isSound, which Start reloads from
 * PlayerPrefs in the TGame3 scene. Menu and Game4 music go through the AudioSource on the object
 * named Main Camera, and Update also sets that source's volume.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	/// <summary>
	/// Holds the first controller whose Start runs, and later copies destroy themselves. Destroy
	/// only takes effect at the end of the frame, so the rest of Start still runs for those copies.
	/// </summary>
	public static AudioController instance;
	
	private AudioSource audioSource;

	public AudioClip BackgroundMusic;
	
	[Header("Game1:")]
   public AudioClip[] ComboClip;
   public AudioClip[] ClickBoxClip;
   public AudioClip StartClip;
   public AudioClip IconClip;
   public AudioClip FailClip;
   public float timer;
   
   [Header("Game2:")]
   public AudioClip btnSfx;
   public AudioClip timeSfx;
   public AudioSource inGamePlaySound;
   public AudioSource collectableSound;
   public AudioSource menuMusic;
   public AudioSource footStepLeftSound;
   public AudioSource footStepRightSound;
   public AudioSource lineIncreaseSound;
   public AudioSource playerfall;
   public AudioSource midPointSound;

   [Header("Game4:")]
   public AudioClip bgm4;
   public AudioClip[] _Sound;
   
   [Header("Game5:")]
   public AudioSource dropSound;
   public AudioSource wrongDropSound;
   public AudioSource game5Bgm;
   
   
   [Header("Game3:")]
   public bool isSound = true;


   void Start () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);//跳转场景时不销毁
		} else {
			Destroy (gameObject);
		}
		audioSource = GetComponent<AudioSource> ();
		// Only the kept instance turns sound on, so a duplicate from a reloaded scene leaves the
		// player's mute alone.
		if (instance == this) GlobalValue.AllSoundPlay = true;

		// The PlayerPrefs key IsSound defaults to 1, so a player with no saved choice starts with
		// Game3 sound on.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TGame3")
		{
			if (PlayerPrefs.GetInt("IsSound", 1) == 1)
			{
				isSound = true;
			}
			else
			{
				isSound = false;
			}
		}
	}

	private void Update()
	{
		if (GlobalValue.AllSoundPlay)
		{
			if (GameObject.Find("Main Camera").GetComponent<AudioSource>() != null)
			{
				GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 1.0f;
			}
			
			audioSource.volume = 1.0f;
			// Every child of the controller is expected to carry an AudioSource, and the loop
			// gives each child the same volume as the main source.
			for (int i = 0 ; i < gameObject.transform.childCount; i++)
			{
				gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 1.0f;
			}

			// Menu music and the Game5 track are stopped once their scene is left, but only while
			// sound is on; when muted they keep playing at volume 0.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "TGame3")
			{
				if (menuMusic.isPlaying)
				{
					StopMenuMusic();
				}
			}

			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Game5")
			{
				if (game5Bgm.isPlaying)
				{
					StopBgm5();
				}
			}
		}
		else
		{
			if (GameObject.Find("Main Camera").GetComponent<AudioSource>() != null)
			{
				GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 0.0f;
			}
			audioSource.volume = 0.0f;
			for (int i = 0 ; i < gameObject.transform.childCount; i++)
			{
				gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 0.0f;
			}
		}
		
	}

	/// <summary>
	/// Replaces the clip on the Main Camera's AudioSource and restarts it; Update then keeps that
	/// source's volume in line with the mute flag.
	/// </summary>
	public void PlayBgm() {
		AudioSource mMusicSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		mMusicSource.clip = BackgroundMusic;
		mMusicSource.Play();
	}
   //unity游戏音效管理 - 游戏音效2
   public void PlayCombo(int i) {
       // i indexes ComboClip directly, so it must lie within the array assigned in the inspector.
       audioSource.PlayOneShot(ComboClip[i]);
   }

   public void PlayIcon() {
       audioSource.PlayOneShot(IconClip);
   }

   public void PlayStart()
   {
       audioSource.PlayOneShot(StartClip);
   }
   public void PlayFail()
   {
       audioSource.PlayOneShot(FailClip);
   }
   
   //游戏2
   /// <summary>
   /// 播放一次性音效方法
   /// </summary>
   /// <param name="clip">音频</param>
   /// <param name="vol">音量大小</param>
   public void PlaySingle(AudioClip clip, float vol = 1f)
   { 
       // Needs both the Game2 sound setting and a non-null clip; vol scales only this one shot.
       if (Game2Manager.Sound && clip != null)
       {
           audioSource.PlayOneShot(clip, vol);
       }

   }
   /// <summary>
   /// 游戏结束的时候播放一次倒计时音效
   /// </summary>
   public void PlayTimerSound()
   {
       if (Game2Manager.Sound)
       {
           // Assigning the clip and calling Play, rather than using a one-shot, is what lets
           // StopTimerSound end it with Stop.
           audioSource.clip = timeSfx;
           audioSource.Play();
       }
   }

   /// <summary>
   /// 关闭倒计时音效
   /// </summary>
   public void StopTimerSound()
   {
       audioSource.Stop();
       audioSource.clip = null;
   }

   /// <summary>
   /// 播放按钮音效
   /// </summary>
   public void PlaybtnSfx()
   {
       audioSource.PlayOneShot(btnSfx);
   }

   /// <summary>
   /// 震动
   /// </summary>
   public void playVibrate()
   {
       if (Game2Manager.Vibration)
           Handheld.Vibrate();
   }
   
    //unity游戏音效 - 游戏音效1

    public void PlayInGamePlaySound()
    {
	    // Game3 sources below play only while isSound is true, while the matching Stop methods run
	    // with no check.
	    if(isSound){
       inGamePlaySound.Play();}
    }
    public void PlayMenuMusic()
    {
	    if(isSound){
       menuMusic.Play();}
    }
    
    public void PlayCollectionSound()
    {
	    if(isSound){
       collectableSound.Play();}        
    }


    public void PlayLineIncreaseSound()
    {
	    if(isSound){
       lineIncreaseSound.Play();}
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
	    if(isSound){
       playerfall.Play();}
    }

    public void PlayMidPointSound()
    {
	    if(isSound){
       midPointSound.Play();}
    }

    //游戏4
    public void PlayBgm4()
    {
	    AudioSource mMusicSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
	    mMusicSource.clip = bgm4;
	    mMusicSource.Play();
    }

    //游戏5
    public void PlayBgm5()
    {
	    game5Bgm.Play();
    }
    public void StopBgm5()
    {
	    game5Bgm.Stop();
    }
    
}
