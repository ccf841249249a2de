using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    /// <summary>
    /// The 2D character that Platformer2DUserControl drives each physics step: runs at
    /// move * maxSpeed, faces the way it runs, and jumps only while standing on something.
    /// </summary>
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float maxSpeed = 10f;
        public float jumpForce = 400f;

        private Rigidbody2D body;
        private bool grounded;
        private bool facingRight = true;

        private void Awake()
        {
            body = GetComponent<Rigidbody2D>();
        }

        // Touching any collider counts as standing on it; leaving it, or jumping, ends that.
        private void OnCollisionEnter2D(Collision2D collision)
        {
            grounded = true;
        }

        private void OnCollisionExit2D(Collision2D collision)
        {
            grounded = false;
        }

        /// <summary>
        /// move is the horizontal input from -1 to 1; jump is a pressed jump.
        /// </summary>
        public void Move(float move, bool jump)
        {
            body.velocity = new Vector2(move * maxSpeed, body.velocity.y);

            if ((move > 0f && !facingRight) || (move < 0f && facingRight))
            {
                // Mirrors the character by its x scale.
                facingRight = !facingRight;
                Vector3 scale = transform.localScale;
                scale.x *= -1f;
                transform.localScale = scale;
            }

            if (jump && grounded)
            {
                grounded = false;
                body.AddForce(new Vector2(0f, jumpForce));
            }
        }
    }
}
