/*
 * On Start, finds PlayerManager's PlayerMovment and calls CheckPlayerSprite once.
 */
using UnityEngine;
public class CallTexture : MonoBehaviour
{
    PlayerMovment playerMovement;
    void Start()
    {
        playerMovement = GameObject.Find("PlayerManager").GetComponent<PlayerMovment>();
        playerMovement.CheckPlayerSprite();
    }


}
