/*
 * Drives the ball queue. The first entry of `balls` eases into `initialPos`, and the mouse then
 * drags it sideways within `xMin`..`xMax`. On release the ball is handed to physics and removed
 * from the queue, and `ReInitialize` brings up the next one. When the queue is empty, input stops
 * and a retry check is scheduled. `ButtonCanvas` reads the remaining `balls` count to award stars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallManager : MonoBehaviour
{
    /// <summary>
    /// The queue of balls still to play. Index 0 is always the active ball, and `ReInitialize`
    /// throws if the list is empty.
    /// </summary>
    public List<GameObject> balls;
    public Vector3 initialPos;
    public GameObject activeBall;

    public bool ballsOver;
    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
    /// <summary>
    /// Distance from the cursor to the ball at press time. With the ball at x=2 and the cursor at
    /// x=1.5 the offset is 0.5, so dragging the cursor to x=3 puts the ball at x=3.5 instead of
    /// making it jump.
    /// </summary>
    Vector3 offset;
    public bool initialLerp;

    GameManager3 gm;
    ButtonCanvas buttonScript;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager3>();
        buttonScript= FindObjectOfType<ButtonCanvas>();
        ReInitialize();
    }

    // Update is called once per frame
    void Update()
    {
        if (!ballsOver)
        {
            if (initialLerp)
            {
                // Eases the ball a fraction `deltaTime*8` of the way toward `initialPos` each
                // frame, until `SnapToInitialPos` ends the ease after 0.5s.
                activeBall.transform.position = Vector3.Lerp(activeBall.transform.position, initialPos, Time.deltaTime * 8);
            }

            if (Input.GetMouseButtonDown(0))
            {
                if (initialLerp)
                {
                    // A press during the ease cancels the pending snap and places the ball at
                    // once, so the offset below is measured from its final spot.
                    StopAllCoroutines();
                    initialLerp = false;
                    activeBall.transform.position = initialPos;
                }


                Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pos.z = 10;
                offset = (activeBall.transform.position - pos);
            }


            if (Input.GetMouseButton(0))
            {
                activeBall.transform.GetChild(0).gameObject.SetActive(true);
                Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mPos.z = 10;

                Vector3 pos = mPos + offset;

                // Only x follows the cursor, and the ball's own y and z are kept. The next line
                // clamps x to `xMin`..`xMax`.
                activeBall.transform.position = new Vector3(pos.x, activeBall.transform.position.y, activeBall.transform.position.z);
                activeBall.transform.position = new Vector3(Mathf.Clamp(activeBall.transform.position.x,xMin, xMax), activeBall.transform.position.y, activeBall.transform.position.z);
                
                // Debugging
                Debug.DrawRay(activeBall.transform.position, -Vector3.up * 20, Color.red);
            }

            if (Input.GetMouseButtonUp(0))
            {
                activeBall.transform.GetChild(0).gameObject.SetActive(false);
                // Releasing turns off kinematic mode so gravity and collisions take over the ball.
                activeBall.GetComponent<Rigidbody2D>().isKinematic = false;
                // Removing index 0 before `ReInitialize` is what makes the next ball active.
                balls.RemoveAt(0);
                if (balls.Count > 0)
                {
                    ReInitialize();
                }
                else
                {
                    ballsOver = true;
                
                }
                
            }

        }

        else
        {
            // Once balls are over, this runs every frame, so `CheckRetry` keeps being scheduled 5s
            // after each frame.
            Invoke("CheckRetry", 5f);
        }
    }

    void CheckRetry()
    {
        // Retry appears only when no balls remain and at least one glass still stands.
        if (balls.Count <= 0 && gm.glasses.Count > 0)
        {

                buttonScript.retryBtn.SetActive(true);

        }
    }

    /// <summary>
    /// Needs a non-empty `balls`. It sets the new front ball to scale 2 and full opacity, copies
    /// that colour to child 0, and starts the 0.5s ease.
    /// </summary>
    void ReInitialize()
    {
        activeBall = balls[0];
        activeBall.transform.localScale = Vector3.one * 2;
        Color tempColor = activeBall.GetComponent<SpriteRenderer>().color;
        tempColor.a = 1f;
        activeBall.GetComponent<SpriteRenderer>().color = tempColor;
        activeBall.transform.GetChild(0).GetComponent<SpriteRenderer>().color = activeBall.GetComponent<SpriteRenderer>().color;
        initialLerp = true;
        StartCoroutine(SnapToInitialPos(0.5f));
    }

    IEnumerator SnapToInitialPos(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        initialLerp = false;
        activeBall.transform.position = initialPos;
    }

    /// <summary>
    /// Any contact with this object's collider replaces the shared audio clip with the bounce sound
    /// and plays it.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        gm.audioManager.clip = gm.ballBounce;
        gm.audioManager.Play();
    }

}
