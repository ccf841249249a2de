/*
 * Shows the canvas's "VideoBtn" only when `GlobalValue.VideoAppear` is 1. In either case it wires
 * the button's click to `service.CallVideo(21)`.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class JYVideoBtn : MonoBehaviour
{
    Button videoBtn;
    Service service;
    private void Start()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        videoBtn = GameObject.Find("Canvas").transform.Find("VideoBtn").GetComponent<Button>();
        if (GlobalValue.VideoAppear == 1)
        {
            videoBtn.gameObject.SetActive(true);
        }
        else
        {
            videoBtn.gameObject.SetActive(false);
            
        }

        videoBtn.onClick.AddListener(delegate
        {
            service.CallVideo(21);
        });
    }
    private void Update()
    {
        
    }
}
