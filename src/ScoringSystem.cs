/*
 * Keeps score in a two-player party of rounds, where the first to 5 wins. Scores live in
 * `PlayerPrefs` under "PlayerOneScore" and "PlayerTwoScore", so they persist across scene reloads
 * and are redrawn as stars in `Start`. Each round win raises a score and lights the matching star.
 * Reaching 5 shows the winner and calls `GameEnd`; otherwise `NewParty` zooms the camera and
 * starts the next round. In "mode" 1 the player-two button is hidden and a player-one match win
 * pays 100 coins.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScoringSystem : MonoBehaviour
{
    public GameObject ButtonPlayerTwo;
    public List<GameObject> ScoreStarsPlayerOne;
    public List<GameObject> ScoreStarsPlayerTwo;
    public Sprite BlueStars;
    public Sprite RedStars;
    public GameObject P1Won;
    public GameObject P2Won;
    public GameObject ContinueButton;
    public GameObject VideoBtn;
    public GameObject CoinSystemOnParty;

    Service jyservice;

    bool OverWin;
  

    // Start is called before the first frame update
    void Start()
    {
        jyservice = GameObject.Find("Main Camera").GetComponent<Service>();
        // Each star list needs at least as many entries as the stored score, or indexing throws.
        for (int i = 0; i < PlayerPrefs.GetInt("PlayerOneScore", 0); i++)
        {
            ScoreStarsPlayerOne[i].GetComponent<StarsBehaviour>().GrowTrig();
            ScoreStarsPlayerOne[i].GetComponent<Image>().sprite = BlueStars;
        }
        for (int i = 0; i < PlayerPrefs.GetInt("PlayerTwoScore", 0); i++)
        {
            ScoreStarsPlayerTwo[i].GetComponent<StarsBehaviour>().GrowTrig();
            ScoreStarsPlayerTwo[i].GetComponent<Image>().sprite = RedStars;
        }
        if(PlayerPrefs.GetInt("mode", 1) == 1)
        {
            ButtonPlayerTwo.SetActive(false);
           
        }

        VideoBtn.GetComponent<Button>().onClick.AddListener(delegate {
            jyservice.CallVideo(21);
        });
    }

    public void GameEnd()
    {
        // The result child is shown in mode 2, or in mode 1 only when player one won the match.
        if (PlayerPrefs.GetInt("mode", 1) == 2 || (PlayerPrefs.GetInt("mode", 1) == 1 && OverWin) )
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        ContinueButton.SetActive(true);


        jyservice.CallShowAds();

        // The video button appears only if `VideoAppear` is 1 and "GameCourse" is at least 3.
        if (GlobalValue.VideoAppear == 1 && PlayerPrefs.GetInt("GameCourse") >= 3)
        {
            VideoBtn.SetActive(true);
        }
        else
        {
            VideoBtn.SetActive(false);
        }
    }

    public void NP()
    {
        StartCoroutine("NewParty");
        
    }
    IEnumerator NewParty()
    {
        Camera.main.GetComponent<CameraFollow3>().CameraSize = 3f;
        // Uses real time, so the wait still finishes when `timeScale` is slowed or 0.
        yield return new WaitForSecondsRealtime(2f);
        Camera.main.GetComponent<Global>().StartGameButton();
    }
    public void PlayerOneWinRound()
    {
        PlayerPrefs.SetInt("PlayerOneScore", PlayerPrefs.GetInt("PlayerOneScore",0)+1);
        // The star index is the new score minus 1: a score going from 2 to 3 lights star index 2.
        ScoreStarsPlayerOne[PlayerPrefs.GetInt("PlayerOneScore", 0)-1].GetComponent<Image>().sprite = BlueStars;
        ScoreStarsPlayerOne[PlayerPrefs.GetInt("PlayerOneScore", 0)-1].GetComponent<StarsBehaviour>().GrowTrig();
        // Only an exact score of 5 ends the match.
        if (PlayerPrefs.GetInt("PlayerOneScore", 0) == 5)
        {
            if(PlayerPrefs.GetInt("mode", 1) == 1)
            {
                // The coin reward applies only in mode 1, before the coin display starts counting
                // up.
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + 100);
                CoinSystemOnParty.SetActive(true);
                CoinSystemOnParty.transform.GetChild(0).GetComponent<IncreaseToCoinNumber>().StartIncreasing();
            }
            P1Won.SetActive(true);
            OverWin = true;
            GameEnd();
        }
        else
        {
            NP();
        }
    }
    public void PlayerTwoWinRound()
    {
        PlayerPrefs.SetInt("PlayerTwoScore", PlayerPrefs.GetInt("PlayerTwoScore", 0)+1);
        ScoreStarsPlayerTwo[PlayerPrefs.GetInt("PlayerTwoScore", 0)-1].GetComponent<Image>().sprite = RedStars;
        ScoreStarsPlayerTwo[PlayerPrefs.GetInt("PlayerTwoScore", 0)-1].GetComponent<StarsBehaviour>().GrowTrig();
        if (PlayerPrefs.GetInt("PlayerTwoScore", 0) == 5)
        {
            P2Won.SetActive(true);
            GameEnd();
        }
        else
        {
            NP();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
