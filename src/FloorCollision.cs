/*
 * Plays the shared bounce sound whenever a collider tagged "Player" hits this object. It does this
 * by replacing the clip on `GameManager3`'s audio source.
 */
using UnityEngine;

public class FloorCollision : MonoBehaviour
{
    GameManager3 gm;
    BallManager bm;
    ButtonCanvas buttonScript;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager3>();
        bm = FindObjectOfType<BallManager>();
        buttonScript = FindObjectOfType<ButtonCanvas>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.collider.tag == "Player")
        {
            gm.audioManager.clip = gm.ballBounce;
            gm.audioManager.Play();
        }
    }
}
