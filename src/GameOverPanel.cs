/*
 * Fills the game-over screen from DataManager values when it is shown, toggles its comment and
 * video buttons from GlobalValue flags, and forwards their clicks to the Service component found
 * on the main camera. While enabled it listens for ScreenshotManager's save-finished event.
 * ShareAndroid starts a screenshot save, and the handler then passes the saved image to Android's
 * share sheet through a send intent. OnBack stops gameplay audio and reloads the game scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{
    Service service;
    public UILabel score;
    public UILabel highScore;
    public UILabel ScoreTittle;
    public UILabel BestTittle;
    public UILabel GameOver;

    public GameObject Cm;
    public GameObject Video;

    public void OnEnable()
    {
        score.text = DataManager.score.ToString();
        DataManager.hscore = DataManager.score;
        highScore.text = DataManager.hscore.ToString();

        ScoreTittle.text = DataManager.scoreTittle;
        BestTittle.text = DataManager.best;
        GameOver.text = DataManager.gameOver;
        // Subscribed here and removed in OnDisable, so re-enabling the panel never stacks a second
        // handler and a hidden panel does not react to saves.
        ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
    }

    void OnDisable()
    {
        ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The lookup is by object name, so the scene needs an object named "Main Camera" that
        // carries a Service, or this line throws and the button handlers have no service.
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        // Each flag must equal exactly 1 to show its button; any other value hides it.
        if (GlobalValue.VideoAppear == 1)
            Video.SetActive(true);
        else Video.SetActive(false);
        if (GlobalValue.CommentAppear == 1)
            Cm.SetActive(true);
        else Cm.SetActive(false);
    }

    void Update()
    {
    }

    public void OnClickCm()
    {
        service.CallComment(1);
    }

    public void OnClickVideo()
    {
        service.CallVideo(1);
    }

    public void OnBack()
    {
        AudioController.instance.StopInGamePlaySound();
        SceneManager.LoadScene("TGame3");
    }

    void ShareAndroid()
    {
        StartCoroutine(ScreenshotManager.Save("StickHero", "StickHero", true));
    }

    void ScreenshotSaved()
    {
        Debug.Log("screenshot finished saving");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "StickHero");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "StickHero");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"Download From Play Store \nhttps://play.google.com/store/apps/details?id=com.example.game");
        AndroidJavaClass urlObject = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
        // Relies on ScreenshotManager.savedImagePath having been set by the save that raised this
        // event; the exists check below is only logged, so the intent is sent whether or not the
        // file is there.
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", ScreenshotManager.savedImagePath);
        AndroidJavaObject fileURl = urlObject.CallStatic<AndroidJavaObject>("fromFile", fileObject);
        Debug.Log("File exist : " + fileObject.Call<bool>("exists"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"),fileURl);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity",intentObject);
    }
}
