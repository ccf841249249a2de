using UnityEngine;

/// <summary>
/// Sits on the child that owns the collider and forwards its collisions to the Ball on the parent.
/// </summary>
public class BallCollisionListener : MonoBehaviour
{
    Ball ball;

    // Use this for initialization
    private void Awake()
    {
        ball = GetComponentInParent<Ball>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        ball.OnChildCollisionEnter2D(coll);
    }
}
