using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// The player's 2D body: waits for the first tap, then runs forward at speed and hops upward on
    /// each tap. Circles, acorns and the loop trigger are triggers; a line ends the run.
    /// </summary>
    public class MovePlayer : MonoBehaviour
    {
        public float speed = 3f;
        public float hopVelocity = 5f;

        public delegate void Action();
        public delegate void ScoreAction(int addedScore, GameObject obj);

        public static event Action OnLoopItemps;
        public static event ScoreAction OnScoreUp;
        public static event Action OnGameOver;
        public static event Action OnHop;
        public static event Action OnEyeInCircle;

        private GameManager gameManager;
        private Looper looper;
        private Rigidbody2D body;
        private Vector3 initPos;

        void Start()
        {
            gameManager = GameManager.instance;
            looper = gameManager.ClassKeeper.GetComponent<Looper>();
            body = GetComponent<Rigidbody2D>();
            initPos = transform.position;
            SetUpInitProperties();
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0) && !gameManager.IsGameOver)
            {
                // The body is held still until the first tap starts the run.
                body.isKinematic = false;
                body.velocity = new Vector2(speed, hopVelocity);
                MenuManager.instance.tapToJump.SetActive(false);
                if (OnHop != null)
                    OnHop();
                AudioManager.instance.PlayHop();
            }
        }

        void FixedUpdate()
        {
            // The forward speed is kept after bounces; gravity acts on y only.
            if (!body.isKinematic)
                body.velocity = new Vector2(speed, body.velocity.y);
        }

        /// <summary>
        /// Back to the start height, still, waiting for a tap. The x is kept: the camera only
        /// follows forward and Looper lays the items out ahead of the player's current x.
        /// </summary>
        public void SetUpInitProperties()
        {
            transform.position = new Vector3(transform.position.x, initPos.y, initPos.z);
            body.velocity = Vector2.zero;
            body.isKinematic = true;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (gameManager.IsGameOver)
                return;

            if (other.transform == looper.loopColliderItems)
            {
                if (OnLoopItemps != null)
                    OnLoopItemps();
            }
            else if (other.GetComponent<Circle>() != null)
            {
                Circle circle = other.GetComponent<Circle>();
                if (OnScoreUp != null)
                    OnScoreUp(1, circle.gameObject);
                if (OnEyeInCircle != null)
                    OnEyeInCircle();
                circle.Hide();
                circle.CirleColorChange();
                AudioManager.instance.PlayInCircle();
            }
            else if (other.name.Contains("Acorn"))
            {
                // An acorn adds no points; ShowScore counts it by its name.
                if (OnScoreUp != null)
                    OnScoreUp(0, other.gameObject);
                AudioManager.instance.PlayAcornPickup();
                other.gameObject.SetActive(false);
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (gameManager.IsGameOver)
                return;

            // The solid parts of a circle bounce the player; anything else hit is a line.
            if (collision.transform.GetComponentInParent<Circle>() != null)
            {
                AudioManager.instance.PlayBounce();
                return;
            }

            gameManager.IsGameOver = true;
            body.velocity = Vector2.zero;
            body.isKinematic = true;
            Instantiate(gameManager.hurtsEffect, transform.position, Quaternion.identity);
            AudioManager.instance.PlayGameOver();
            if (OnGameOver != null)
                OnGameOver();
        }
    }
}
