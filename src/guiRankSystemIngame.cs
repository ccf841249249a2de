/*
 * Shows a ten-row in-game leaderboard. Once a second, Update reloads the player array from
 * SceneManager_hook, writes player names into their rows on the first such tick only, and then
 * calls GetData to rank the ten scores from highest to lowest. GetData moves each row to the
 * screen slot for its rank, in two columns of five, and sets its score, rank number and marker
 * colour. Every array is read by index 0 to 9 in step, so unitsGUI[i], units[i] and scores[i] are
 * treated as one player.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class guiRankSystemIngame : MonoBehaviour {

	/// <summary>
	/// Ten row objects, one per player slot. Their children named t_playerName, t_playerKills,
	/// t_num and Image (1) get the text and colour. Fewer than ten entries makes the loops throw.
	/// </summary>
	public GameObject[] unitsGUI;
	/// <summary>
	/// Replaced from SceneManager_hook._instance.players in Start and on each one-second tick. An
	/// empty or destroyed entry counts as absent: its slot scores 0 and gets no name.
	/// </summary>
	public GameObject[] units;
	/// <summary>
	/// Rows already ranked during the current GetData call. Slot k holds the row given rank k+1,
	/// and the array needs ten entries.
	/// </summary>
	public GameObject[] unitsTemp;
	/// <summary>
	/// Refilled on every GetData call and needs ten entries.
	/// </summary>
	public int[] unitsScore;
	/// <summary>
	/// Together with tempUnit, holds the best score and its index from the latest scan. tempUnit
	/// carries over into the next placement block.
	/// </summary>
	private int tempScore;
	private int tempUnit;
	/// <summary>
	/// Reset to 0 rather than reduced by 1, so any time past the one-second mark is dropped.
	/// </summary>
	private float timer;
	/// <summary>
	/// Becomes true once names are written, so SetColor runs on the first tick only.
	/// </summary>
	private bool colSet;

	void Start () {
		colSet = false;
		units = SceneManager_hook._instance.players;
	}

	/// <summary>
	/// Pairs unitsGUI[i] with units[i] by index and writes the player's Controll.names into that
	/// row's t_playerName text. Slots with no player are left untouched.
	/// </summary>
	void SetColor(){
		for (int i = 0; i < 10; i++) {
			foreach (Transform child in unitsGUI[i].transform) {
				if (child.name == "t_playerName" && units[i]) {
					string playerName = units[i].GetComponent<Controll>().names;
					// Substring(0, 11) runs only when Length exceeds 10, so a 15-character name
					// keeps its first 11 characters, and names of 11 or fewer characters are
					// unchanged.
					if (playerName.Length > 10) {
						playerName = playerName.Substring(0,11);
					}
					child.gameObject.GetComponent<Text>().text = playerName;
				}
			}
		}
	}

	
	void FixedUpdate () {
		
	}

	/// <summary>
	/// The player array is reloaded before SetColor and GetData, so both read the current array.
	/// </summary>
	void Update () {
		timer += Time.deltaTime;
		if (timer > 1) {

			GetPlayer ();
			timer = 0;

			// SetColor never runs again, so a player who fills a slot later keeps whatever name
			// text that row already had.
			if (!colSet) {
				colSet = true;
				SetColor ();
			}

			GetData ();

		}
	}

	/// <summary>
	/// Takes the current player array from the scene manager. Each later access reads its contents
	/// as they are at that time.
	/// </summary>
	void GetPlayer() {
		units = SceneManager_hook._instance.players;




	}

	/// <summary>
	/// Ranks by repeated selection: each block places the row found by the previous scan, then
	/// scans for the next-highest unranked row.
	/// </summary>
	void GetData (){
		for (int u = 0; u < 10; u++) {
			// Absent players score 0, so their rows still take a place in the ranking.
			unitsScore[u] = 0;
			if (units[u]){
				unitsScore[u] = SceneManager_hook._instance.scores[u];
			}
		}

		tempScore = -1;
		// Each rank is found by a full scan for the highest remaining score. Rows already
		// ranked are skipped by comparing GameObject references in unitsTemp. Because the test is
		// strict "<", a tie goes to the lower index. Starting at -1 lets a score of 0 still be
		// picked.
		for (int u = 0; u < 10; u++) {
			if (tempScore < unitsScore[u]){
				tempScore = unitsScore[u];
				unitsTemp[0] = unitsGUI[u];
				tempUnit = u;
			}
		}

		// If unitsGUI[tempUnit] is missing, the scan inside this block is skipped and tempUnit
		// keeps its value. Every later block then fails the same test, so no lower rank is laid
		// out.
		if (unitsGUI[tempUnit]) {
			// Ranks 1 to 5 sit at x 225 and step down 120 units per rank, from y -3550 to -4030.
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (225f, -3550f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					// Adding string.Empty turns the int score into its decimal text.
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "1";
				}
				if (child.name == "Image (1)") {
					// Rank 1 is marked red, rank 2 green, rank 3 blue and every lower rank black.
					child.gameObject.GetComponent<Image> ().color = Color.red;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				// Example: with scores 3, 7, 0, 7 in slots 0 to 3 and 0 elsewhere, the first scan
				// picks slot 1, this scan skips row 1 and picks slot 3, and the next picks slot 0.
				// The zero-score rows then follow in index order.
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0]){
					tempScore = unitsScore[u];
					// Whenever a scan finds a row, the slot is written before any later scan
					// compares against it. The exclusions therefore use rows placed in this call,
					// not ones left from the previous second.
					unitsTemp[1] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (225f, -3670f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "2";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.green;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1]){
					tempScore = unitsScore[u];
					unitsTemp[2] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (225f, -3790f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "3";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.blue;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]){
					tempScore = unitsScore[u];
					unitsTemp[3] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (225f, -3910f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "4";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]  && unitsGUI[u] != unitsTemp[3]){
					tempScore = unitsScore[u];
					unitsTemp[4] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (225f, -4030f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "5";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]  && unitsGUI[u] != unitsTemp[3]  && unitsGUI[u] != unitsTemp[4]){
					tempScore = unitsScore[u];
					unitsTemp[5] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			// Rank 6 starts the second column at x 1531 and goes back to the top height. Ranks 6
			// to 10 reuse the five y values of the first column.
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (1531f, -3550f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "6";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]  && unitsGUI[u] != unitsTemp[3]  && unitsGUI[u] != unitsTemp[4]  && unitsGUI[u] != unitsTemp[5]){
					tempScore = unitsScore[u];
					unitsTemp[6] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (1531f, -3670f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "7";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]  && unitsGUI[u] != unitsTemp[3]  && unitsGUI[u] != unitsTemp[4]  && unitsGUI[u] != unitsTemp[5]  && unitsGUI[u] != unitsTemp[6]){
					tempScore = unitsScore[u];
					unitsTemp[7] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (1531f, -3790f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "8";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]  && unitsGUI[u] != unitsTemp[3]  && unitsGUI[u] != unitsTemp[4]  && unitsGUI[u] != unitsTemp[5]  && unitsGUI[u] != unitsTemp[6]  && unitsGUI[u] != unitsTemp[7]){
					tempScore = unitsScore[u];
					unitsTemp[8] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (1531f, -3910f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "9";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

			tempScore = -1;
			for (int u = 0; u < 10; u++) {
				if (tempScore < unitsScore[u] && unitsGUI[u] != unitsTemp[0] && unitsGUI[u] != unitsTemp[1] && unitsGUI[u] != unitsTemp[2]  && unitsGUI[u] != unitsTemp[3]  && unitsGUI[u] != unitsTemp[4]  && unitsGUI[u] != unitsTemp[5]  && unitsGUI[u] != unitsTemp[6]  && unitsGUI[u] != unitsTemp[7]  && unitsGUI[u] != unitsTemp[8]){
					tempScore = unitsScore[u];
					unitsTemp[9] = unitsGUI[u];
					tempUnit = u;
				}
			}
		}

		// Rank 10 is placed last, and no scan follows it.
		if (unitsGUI[tempUnit]) {
			unitsGUI[tempUnit].transform.localPosition = new Vector3 (1531f, -4030f, 0f);
			foreach (Transform child in unitsGUI[tempUnit].transform) {
				if (child.name == "t_playerKills") {
					child.gameObject.GetComponent<Text> ().text = tempScore + string.Empty;
				}
				if (child.name == "t_num") {
					child.gameObject.GetComponent<Text> ().text = "10";
				}
				if (child.name == "Image (1)") {
					child.gameObject.GetComponent<Image> ().color = Color.black;;
				}
			}

		
		}
	}

}
