/*
 * Fills one leaderboard row's place, name and kill labels, found by child name, and then moves the
 * row vertically by comparing its kill count with a descending-sorted copy of the shared scores.
 * SetPlayerText has to run before ReFresh, because ReFresh reads the kill count back from the
 * t_playerKills label text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using DG.Tweening;
using SmartLocalization;

public class placePlaneMenu : MonoBehaviour {

    public void SetPlayerText(int place, string nickname, int kills, bool bot)
    {
        foreach (Transform child in transform)
        {
            if (child.name == "t_num")
            {
                child.GetComponent<Text>().text = place.ToString();
            }
            if (child.name == "t_playerName")
            {
                child.GetComponent<Text>().text = nickname;
            }
            if (child.name == "t_playerKills")
            {
                child.GetComponent<Text>().text = kills.ToString();
            }
        }
    }

    public void ReFresh()
    {
        int kills = int.Parse(transform.Find("t_playerKills").GetComponent<Text>().text);

        // A copy is sorted, so the shared per-player scores keep their order for every reader.
        int[] arrayPlayers = (int[])SceneManager_hook._instance.scores.Clone();

        // Bubble sort into descending order, where each pass settles the smallest remaining value
        // at the end, so {3, 7, 5} becomes {7, 5, 3}.
        for (int write = 1; write < arrayPlayers.Length; write++)
        {
            for (int sort = 0; sort < arrayPlayers.Length - write; sort++)
            {
                if (arrayPlayers[sort + 1] > arrayPlayers[sort])
                {
                    int temp_n = arrayPlayers[sort];
                    arrayPlayers[sort] = arrayPlayers[sort + 1];
                    arrayPlayers[sort + 1] = temp_n;
                }
            }
        }
        // Only the first ten sorted scores are checked, and a tie doesn't match; if no score is
        // exceeded, the row keeps its current position.
        for(int i = 0; i < 10; i++)
        {
            if (kills > arrayPlayers[i])
            {
                // Each slot is 40 units lower; slot 3 gives y = 120. The first matching slot
                // decides the position.
                transform.localPosition = new Vector3(0, 240 - (i * 40), 0);
                break;
            }
        }
    }
}
