/*
 * Loading screen that asks the Service on Main Camera for the UI type in Awake. After 3 seconds it
 * loads MainMenu when GlobalValue.UITpyeAppear is 1, or MainMenu1 when it is 2; any other value
 * stays on this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingUIType1 : MonoBehaviour
{
    private Service service;
    void Awake()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        service.CallUIType();
    }

    private void Start()
    {
        Invoke("GotoNext",3.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void GotoNext()
    {
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("MainMenu1");
        }
    }
    
    
}
