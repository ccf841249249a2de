/*
 * Makes a label follow a player's position without inheriting its rotation. StartText detaches the
 * label and starts it, and the label destroys itself once the player is gone.
 */
using UnityEngine;

public class textName : MonoBehaviour
{
    public GameObject Player;
    public bool go;
    public void StartText(GameObject pl)
    {
        transform.parent = null;
        transform.eulerAngles = Vector3.zero;
        Player = pl;
        go = true;
    }
    void Update()
    {
        if(go)
        {
            if(Player)
            {
                transform.position = Player.transform.position;
            }else{
                Destroy(gameObject);
            }
        }
    }
}
