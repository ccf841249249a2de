using UnityEngine;

public class BallSprite : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Every ball skin moves itself to layer 12 on start, including the copies made by
        // Ball.SetBallSpriteFromShop.
        transform.gameObject.layer = 12;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
