/*
 * Finds the Service on "Main Camera" and calls CallUIType. After 3 seconds it loads HappyMain when
 * GlobalValue.UITpyeAppear is 1, or Main when it is 2. Any other value loads nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    Service service;

    void Start()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        Debug.Log("进入loading");
        StartCoroutine(Load());

    }

    void Update()
    {

    }
    IEnumerator Load()
    {
        service.CallUIType();
        // This wait runs on real time, so Time.timeScale does not stretch it.
        yield return new WaitForSecondsRealtime(3f);
        Debug.Log("检测：" + GlobalValue.UITpyeAppear);
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("HappyMain");
        }
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("Main");
        }
    }
}
