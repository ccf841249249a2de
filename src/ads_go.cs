using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hook game's "ADS" object, kept across the menu and game scenes (the menu's "more games"
/// button destroys it on the way out). ShowRewarded pays a watched video's reward into the saved
/// gold (PlayerPrefs "Gold"): "300coins" and "500coins" add that much; "X3coins" adds three times
/// the gold the finished round shows in t_goldEarn.
/// </summary>
public class ads_go : MonoBehaviour
{
	private static ads_go kept;

	private void Awake()
	{
		// A copy arriving with a reloaded menu is destroyed at once, so one object answers.
		if (kept)
		{
			Object.DestroyImmediate(base.gameObject);
		}
		else
		{
			kept = this;
			Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	public void ShowRewarded(string reward)
	{
		int gold = 0;
		if (reward == "300coins")
		{
			gold = 300;
		}
		else if (reward == "500coins")
		{
			gold = 500;
		}
		else if (reward == "X3coins")
		{
			GameObject goldEarn = GameObject.Find("t_goldEarn");
			if (goldEarn)
			{
				gold = int.Parse(goldEarn.GetComponent<Text>().text) * 3;
			}
		}
		// In the menu SetGold also refreshes the gold label.
		MenuManager_hook menu = Object.FindObjectOfType<MenuManager_hook>();
		if (menu)
		{
			menu.SetGold(gold);
		}
		else
		{
			PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + gold);
		}
	}
}
