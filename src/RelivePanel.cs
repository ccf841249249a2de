/*
 * Offers the relive choice. Comment and video buttons are shown only when their GlobalValue flags
 * equal 1, and their clicks go to the Service on the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RelivePanel : MonoBehaviour
{
    Service service;

    public GameObject Cm;
    public GameObject Video;

    // Start is called before the first frame update
    void Start()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        if (GlobalValue.VideoAppear == 1)
            Video.SetActive(true);
        else Video.SetActive(false);
        if (GlobalValue.CommentAppear == 1)
            Cm.SetActive(true);
        else Cm.SetActive(false);
    }

    // Update is called once per frame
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


    /// <summary>
    /// Declining raises the game-over event, hides the in-game and relive panels if shown, and
    /// opens the game-over panel. It then zeroes element 3 of TheRecordNumber and saves the whole
    /// array under the same key.
    /// </summary>
    public void OnBack()
    {
        DelegateManager.instance.RaiseOnGameOver();
        if (UIManager1.instance.panelInGame.gameObject.activeSelf)
        {
            UIManager1.instance.panelInGame.gameObject.SetActive(false);
        }

        if (UIManager1.instance.panelRelive.activeSelf)
        {
            UIManager1.instance.panelRelive.SetActive(false);
        }

        UIManager1.instance.panelGameOver.SetActive(true);
        GlobalValue.TheRecordNumber[3] = 0;
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
    }
}
