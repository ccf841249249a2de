/*
 * Keeps a ten-row leaderboard in the UI up to date by reordering existing row objects. About once
 * a second, Update re-reads the player and score arrays from SceneManager_hook. It fills in player
 * names on the first refresh only, then GetData runs ten selection passes. Each pass finds the
 * highest remaining score, moves that player's row to its rank's height, and writes the score,
 * rank number and badge color. Rows already placed are recorded in unitsTemp so later passes skip
 * them, and tempScore and tempUnit carry each pass's winner into the next block; all arrays are
 * indexed by player slot 0 to 9 and need at least ten entries.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;

public class guiRankSystem : MonoBehaviour
{
    /// <summary>
    /// Row object for each player slot, matched by index to units and to the scene's score array;
    /// each row is looked up for children named t_playerName, t_playerKills, t_num and Image (1)
    /// carrying Text or Image components.
    /// </summary>
    public GameObject[] unitsGUI;
    /// <summary>
    /// Player objects taken from SceneManager_hook; a null or destroyed entry counts as an empty
    /// slot, scoring 0 and getting no name.
    /// </summary>
    public GameObject[] units;
    /// <summary>
    /// Rows already placed, by rank: entry k holds the row shown at rank k+1. Later passes
    /// exclude them by reference, so each empty player slot keeps a row of its own.
    /// </summary>
    public GameObject[] unitsTemp;
    /// <summary>
    /// Scores by slot, rebuilt in full on every refresh.
    /// </summary>
    public int[] unitsScore;
    /// <summary>
    /// Scratch values shared across the ranking passes: after each search, tempScore is the winning
    /// score and tempUnit is the slot whose row the next block places.
    /// </summary>
    int tempScore;
    int tempUnit;
    /// <summary>
    /// Seconds since the last refresh.
    /// </summary>
    float timer;
    /// <summary>
    /// Set once names have been written, so SetColor runs a single time.
    /// </summary>
    bool colSet;

    // Start is called before the first frame update

    private void Start()
    {
        colSet = false;
        units = SceneManager_hook._instance.players;
    }

    /// <summary>
    /// Writes each occupied slot's player name into its row's t_playerName text. It runs only once,
    /// so a player who fills a slot later keeps whatever text that row already had.
    /// </summary>
    void SetColor()
    {
        for (int i = 0; i < 10; i++)
            foreach (Transform child in unitsGUI[i].transform)
            {
                if (child.name == "t_playerName" && units[i])
                {
                    // An empty slot's row gets no name; the name comes from the Controll component.
                    string tempName = units[i].GetComponent<Controll>().names;
                    if(tempName.Length > 10) 
                    {
                        tempName = tempName.Substring(0, 11);
                    }
                    child.gameObject.GetComponent<Text>().text = tempName;
                }
            }

    }

    private void FixedUpdate()
    {
       

    }
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Refreshes roughly once a second rather than every frame. GetPlayer runs first, so both
        // the name pass and the ranking read the current player array.
        if (timer > 1)
        {
        GetPlayer();
            timer = 0;
            if (!colSet)
                {
            colSet = true;
            SetColor();
            }
        // Ranking runs on every refresh, after the one-time name pass.
        GetData();


        }
    }

    void GetPlayer()
    {
        units = SceneManager_hook._instance.players;
    }

    void GetData()
    {
        // Empty slots are forced to 0 instead of reading their entry in the scene's score array.
        for(int i = 0; i < 10; i++)
        {
            unitsScore[i] = 0;
            if (units[i]) unitsScore[i] = SceneManager_hook._instance.scores[i];
        }

        // Starting below zero lets a score of 0, which every empty slot has, still win a pass. The
        // comparison is strict, so on ties the lowest slot index wins: with scores 5, 0, 8, 5 in
        // slots 0 to 3, the ranks come out as slot 2, slot 0, slot 3, then slot 1.
        tempScore = -1;
        for (int i = 0; i < 10; i++)
            if (tempScore < unitsScore[i]) { tempScore = unitsScore[i]; unitsTemp[0] = unitsGUI[i]; tempUnit = i; }
        
        // Each later search sits inside the previous block, so if the chosen row is null or
        // destroyed, no lower rank is placed on this refresh.
        if (unitsGUI[tempUnit])
        {
            // Ranks are laid out from y 240 downward in steps of 40, ending at -120 for rank 10.
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 240, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                // The score goes into t_playerKills and the rank into t_num. Image (1) is tinted
                // red, green and blue for ranks 1 to 3 and black for the rest.
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 1 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.red;
            }

            tempScore = -1;
            // unitsTemp[0] is excluded so the rank-1 row is not picked again.
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0]) { tempScore = unitsScore[i]; unitsTemp[1] = unitsGUI[i]; tempUnit = i; }
        }

        // Places rank 2 using the row found by the search above, one step of 40 below rank 1.
        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 200, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 2 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.green;
            }

            tempScore = -1;
            // Each pass adds one more unitsTemp entry to its exclusion list, so pass k skips the k
            // rows already placed.
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1]) { tempScore = unitsScore[i]; unitsTemp[2] = unitsGUI[i]; tempUnit = i; }
        }

        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 160, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 3 + "";
                // Blue is the last distinct badge color; rank 3 is the final tinted row.
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.blue;
            }

            tempScore = -1;
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2]) { tempScore = unitsScore[i]; unitsTemp[3] = unitsGUI[i]; tempUnit = i; }
        }

        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 120, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 4 + "";
                // From rank 4 down, every badge is black.
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }

            tempScore = -1;
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2] && unitsGUI[i] != unitsTemp[3]) { tempScore = unitsScore[i]; unitsTemp[4] = unitsGUI[i]; tempUnit = i; }
        }


        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 80, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 5 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }

            tempScore = -1;
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2] && unitsGUI[i] != unitsTemp[3] && unitsGUI[i] != unitsTemp[4]) { tempScore = unitsScore[i]; unitsTemp[5] = unitsGUI[i]; tempUnit = i; }
        }

        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 40, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 6 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }

            tempScore = -1;
            // Repeats the max search with six exclusions to choose the row for rank 7.
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2] && unitsGUI[i] != unitsTemp[3] && unitsGUI[i] != unitsTemp[4] && unitsGUI[i] != unitsTemp[5]) { tempScore = unitsScore[i]; unitsTemp[6] = unitsGUI[i]; tempUnit = i; }
        }

        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, 0, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 7 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }

            tempScore = -1;
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2] && unitsGUI[i] != unitsTemp[3] && unitsGUI[i] != unitsTemp[4] && unitsGUI[i] != unitsTemp[5] && unitsGUI[i] != unitsTemp[6]) { tempScore = unitsScore[i]; unitsTemp[7] = unitsGUI[i]; tempUnit = i; }
        }

        if (unitsGUI[tempUnit])
        {
            // Rank 8 is the first row placed below the parent's origin, at y -40.
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, -40, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 8 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }

            tempScore = -1;
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2] && unitsGUI[i] != unitsTemp[3] && unitsGUI[i] != unitsTemp[4] && unitsGUI[i] != unitsTemp[5] && unitsGUI[i] != unitsTemp[6] && unitsGUI[i] != unitsTemp[7]) { tempScore = unitsScore[i]; unitsTemp[8] = unitsGUI[i]; tempUnit = i; }
        }


        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, -80, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 9 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }

            tempScore = -1;
            for (int i = 0; i < 10; i++)
                if (tempScore < unitsScore[i] && unitsGUI[i] != unitsTemp[0] && unitsGUI[i] != unitsTemp[1] && unitsGUI[i] != unitsTemp[2] && unitsGUI[i] != unitsTemp[3] && unitsGUI[i] != unitsTemp[4] && unitsGUI[i] != unitsTemp[5] && unitsGUI[i] != unitsTemp[6] && unitsGUI[i] != unitsTemp[7] && unitsGUI[i] != unitsTemp[8]) { tempScore = unitsScore[i]; unitsTemp[9] = unitsGUI[i]; tempUnit = i; }
        }

        // Rank 10 takes the one row not excluded by the nine earlier picks, and no search follows
        // it.
        if (unitsGUI[tempUnit])
        {
            unitsGUI[tempUnit].transform.localPosition = new Vector3(0, -120, 0);
            foreach (Transform child in unitsGUI[tempUnit].transform)
            {
                if (child.name == "t_playerKills") child.gameObject.GetComponent<Text>().text = tempScore + "";
                if (child.name == "t_num") child.gameObject.GetComponent<Text>().text = 10 + "";
                if (child.name == "Image (1)") child.gameObject.GetComponent<Image>().color = Color.black;
            }
        }
      
    }


   
}
