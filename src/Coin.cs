/*
 * Collectable row object. When a ball's collider enters its trigger, it adds one special point,
 * spawns the "CoinPlus1" resource at its position, removes itself through RowObject and plays the
 * coin sound. Special points are what the shop compares with item prices.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    RowObject rowObject;

    // Use this for initialization
    void Start()
    {
        rowObject = GetComponent<RowObject>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            ScoreHandler.instance.increaseSpecialPoints(1);
            InstantiatePlusOneText();
            rowObject.DestroySelf();
            SoundsManager.instance.PlayCoinAudio();
        }
    }

    private void InstantiatePlusOneText()
    {
        Instantiate(Resources.Load("CoinPlus1"), transform.position, Quaternion.identity);
    }

}
