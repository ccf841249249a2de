/*
 * Ends the run when the player's collider enters a trigger tagged RightSide or Stand, flagging
 * both game over and stopped movement on the scene's GameManager.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    GameManager gameManager;


    private void OnEnable()
    {
        // Requires a "Manager" object with a "GameManager" child in the scene.
        gameManager = GameObject.Find("Manager").transform.Find("GameManager").GetComponent<GameManager>();
        
    }
    private void OnDisable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {



    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.CompareTag("RightSide")|| Other.CompareTag("Stand"))
            {
            gameManager.isGameOver = true;
            gameManager.stopMovement = true;
            }
        
    }

}
