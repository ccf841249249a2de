/*
 * Row object that redirects any ball entering its trigger. It marks itself to be removed at the
 * next row move-down, zeroes the ball's velocity, pushes it in one of five random directions and
 * plays the bounce sound. The ball's collider is a child, so the Ball component is taken from the
 * collider's parent.
 */
using UnityEngine;

public class BounceBonus : MonoBehaviour
{
    RowObject rowObject;
    private void Awake()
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
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            Ball ball = coll.transform.parent.GetComponent<Ball>();
            SetRandomBallDirection(ball);

            SoundsManager.instance.PlayBounceAudio();
        }
    }

    void SetRandomBallDirection(Ball ball)
    {
        // Random.Range with integers excludes the maximum, so the result is 0 to 4, one value for
        // each branch below.
        int randomDirection = Random.Range(0, 5);

        ball.rigidBody.velocity = Vector2.zero;

        if (randomDirection == 0)
        {
            ball.rigidBody.AddForce(Vector2.up * ball.velocity);
            return;
        }

        if (randomDirection == 1)
        {
            // (1,1) has length about 1.41, so dividing by 1.5 makes each diagonal push about 0.94
            // of the straight-up force.
            ball.rigidBody.AddForce((Vector2.up + Vector2.right) * ball.velocity / 1.5f);
            return;
        }

        if (randomDirection == 2)
        {
            ball.rigidBody.AddForce((Vector2.up + Vector2.left) * ball.velocity / 1.5f);
            return;
        }

        if (randomDirection == 3)
        {
            // The sideways pushes include a small downward part of 0.1, so the ball drifts down as
            // it moves across.
            ball.rigidBody.AddForce((Vector2.left + (Vector2.down * .1f)) * ball.velocity);
            return;
        }

        if (randomDirection == 4)
        {
            ball.rigidBody.AddForce((Vector2.right + (Vector2.down * .1f)) * ball.velocity);
            return;
        }
    }

}
