/*
 * Animates a Text counting up toward the saved Coin total once StartIncreasing sets the flag;
 * before that Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncreaseToCoinNumber : MonoBehaviour
{
    float Number;
    public bool icrease;
    public void StartIncreasing()
    {
        icrease = true;
    }
    private void Update()
    {
        if (icrease)
        {
            // Each frame closes 7% of the remaining gap to Coin+1; with 50 coins the value stays
            // just below 51, so truncation shows 50.
            Number = Mathf.Lerp(Number, PlayerPrefs.GetInt("Coin",0) + 1, 0.07f);
            GetComponent<Text>().text = ((int)Number).ToString();
        }
    }
}
