/*
 * Runs a scene-selection menu. Start finds six buttons under the Canvas by name and wires each one
 * to load a scene; one of them is gated by a lock overlay. Whether that lock applies depends on
 * GlobalValue.CommentAppear and slot 6 of GlobalValue.TheRecordNumber. Update redraws the coin
 * count from PlayerPrefs every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class MainScene : MonoBehaviour
{
    private Button Jump_Img;
    private Button Sausage_Img;
    private Button Pen_Img;
    private Button Roer_Img;
    private Button Party_Img;
    private Button Snowball_Img;
    
    public GameObject Game5Lock;
    private Text gold_txt;
    private Service service;
    void Start()
    {
        // Service is looked up on an object that must be named exactly "Main Camera".
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        Jump_Img = GameObject.Find("Canvas").transform.Find("Jump_Img").GetComponent<Button>();
        Jump_Img.onClick.AddListener(()=> {
           
            service.CallUIType();
        });
         // Both listeners run in order on a single click: the service call first, then the scene
         // load.
         Jump_Img.onClick.AddListener(()=> {
            SceneManager.LoadScene("YSMainMenu");
        });
        Sausage_Img = GameObject.Find("Canvas").transform.Find("Sausage_Img").GetComponent<Button>();
        Sausage_Img.onClick.AddListener(() => {
            SceneManager.LoadScene("BuddyMainMenu");
        });
        Pen_Img = GameObject.Find("Canvas").transform.Find("Pen_Img").GetComponent<Button>();
        Pen_Img.onClick.AddListener(() => {
            SceneManager.LoadScene("PreLoad");
        });
        Roer_Img = GameObject.Find("Canvas").transform.Find("Roer_Img").GetComponent<Button>();
        Roer_Img.onClick.AddListener(() => {
            SceneManager.LoadScene("Chiji");
        });
        Party_Img = GameObject.Find("Canvas").transform.Find("Party_Img").GetComponent<Button>();
        Party_Img.onClick.AddListener(() => {
            IsLock();
        });
        Snowball_Img = GameObject.Find("Canvas").transform.Find("Snowball_Img").GetComponent<Button>();
        Snowball_Img.onClick.AddListener(() => {
            SceneManager.LoadScene("EnterName");
        });
        
        gold_txt = GameObject.Find("Gold_txt").GetComponent<Text>();
        // The lock shows only when CommentAppear is 1 and slot 6 is not 1; for any other
        // CommentAppear value it is hidden.
        if (GlobalValue.CommentAppear==1)
        {
            if (GlobalValue.TheRecordNumber[6]==1)
            {
                Game5Lock.SetActive(false);
            }
            else
            {
                Game5Lock.SetActive(true);
            }
        }
        else
        {
            Game5Lock.SetActive(false);
        }
        

    }

    // Update is called once per frame
    void Update()
    {
        // Reads the saved int "Coin" every frame, which gives 0 when the key is unset.
        gold_txt.text = PlayerPrefs.GetInt("Coin").ToString();
    }
    /// <summary>
    /// When CommentAppear is 1 and slot 6 is 0, this shows the lock and calls the service with
    /// argument 2 instead of loading the scene. In every other case it loads LXZZ.
    /// </summary>
    public void IsLock()
    {
        if (GlobalValue.CommentAppear == 1)
        {
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                Game5Lock.SetActive(true);
                service.CallComment(2);
            }
            else
            {
                Game5Lock.SetActive(false);
                SceneManager.LoadScene("LXZZ");
            }
        }
        else
        {
            Game5Lock.SetActive(false);
            SceneManager.LoadScene("LXZZ");
        }
    }
}
