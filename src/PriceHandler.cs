/*
 * Holds the current character price; Global.SetPrices overwrites it and Buy reads it.
 */
using UnityEngine;

public class PriceHandler : MonoBehaviour
{
    public int CurrentCharPrice = 200;
}
