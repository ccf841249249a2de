/*
 * Shows the saved "Coin" PlayerPrefs integer, defaulting to 0, in this Text at Start and whenever
 * RefreshMoney is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinNumber : MonoBehaviour {

	void Start () {
		GetComponent<Text>().text = PlayerPrefs.GetInt("Coin", 0).ToString();
	}

			public void RefreshMoney () {
				GetComponent<Text>().text = PlayerPrefs.GetInt("Coin", 0).ToString();		
		}
}
