/*
 * Calls CallUIType in Awake. Three seconds after Start, GotoNext loads Mainmenu when UITpyeAppear
 * is 1, and Mainmenu1 for any other value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingUIType : MonoBehaviour
{
    Service service;

    void Awake()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        
        service.CallUIType();
    }

    void Start()
    {
        Invoke("GotoNext", 3f);
    }

    void Update()
    {

    }

    void GotoNext()
    {
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("Mainmenu");
        }
        else
        {
            SceneManager.LoadScene("Mainmenu1");
        }
    }
}
