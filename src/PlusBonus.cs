/*
 * When a ball touches it, adds one ammo to ShootHandler, spawns the BallPlus1 resource at its
 * position, removes itself from its row and plays the plus-one sound.
 */
using UnityEngine;

public class PlusBonus : MonoBehaviour {
    private RowObject rowObject;

    void Start () {
        rowObject = GetComponent<RowObject>();
    }
	void Update () {
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            ShootHandler.instance.ammos++;
            InstantiatePlusOneText();
            rowObject.DestroySelf();
            SoundsManager.instance.PlayPlusOneAudio();
        }
    }
    void InstantiatePlusOneText()
    {
        Instantiate(Resources.Load("BallPlus1"), transform.position, Quaternion.identity);
    }
}
