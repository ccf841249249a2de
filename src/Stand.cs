/*
 * Recycles a platform. When it touches an object tagged LeftSide, it jumps ahead to a new spot
 * past the last platform, recorded in GameManager.lastStandXPosition, and slides into place. The
 * gap is random in play and fixed at 12 in the tutorial, and gaps wider than 5 ask GameManager for
 * a cherry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stand : MonoBehaviour
{
    public Transform playerPosition;

    public Vector3 targetPosition;
    private Vector3 tempPos;

    Vector3 targetScale;
    bool canMove = false;

    public Movement parentObject;

    public float time;
    bool isRepositioning;
    GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        targetPosition = transform.localPosition;
        gameManager = GameObject.Find("Manager").transform.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            // Slides left at 70 units per second until the stand is within 0.1 of tempPos.
            if (targetPosition.x - tempPos.x > -0.1f)
            {
                targetPosition.x -= Time.deltaTime * 70;
                transform.localPosition = targetPosition;
            }
            else
            {
                canMove = false;
                isRepositioning = false;
            }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.CompareTag("LeftSide"))
        {
            // The 0.5-second cooldown and the isRepositioning flag keep one contact from moving
            // the stand twice while it slides.
            if (Time.time - time >= 0.5f && !isRepositioning)
            {
                isRepositioning = true;
                time = Time.time;
                float previousStandX = gameManager.lastStandXPosition;
                float randomLength;

                if (!UIManager1.instance.isTutorial)
                {
                    // The int overload excludes the maximum, so the gap is 4 to 7; starting from
                    // 20, the new position is 24 to 27.
                    randomLength = Random.Range(4, 8);
                }
                else
                {
                    randomLength = 12;
                }
                gameManager.lastStandXPosition += randomLength;
                // The stand first appears 10 units past its goal, and StandMovement then pulls it
                // back. tempPos keeps the goal for the slide in Update.
                targetPosition.x = gameManager.lastStandXPosition + 10;
                transform.localPosition = targetPosition;
                tempPos = targetPosition;
                tempPos.x = targetPosition.x - 10;
                
                if (!UIManager1.instance.isTutorial)
                {
                    // Width is 3 or 4 in play; the tutorial keeps the current scale.
                    targetScale = new Vector3(Random.Range(3, 5), 10, 1);
                    transform.localScale = targetScale;
                }
                // Only gaps of 6 or 7, or 12 in the tutorial, produce a cherry, sized by the gap.
                if (!canMove && gameManager.lastStandXPosition - previousStandX > 5)
                {
                    gameManager.GenrateCherry(gameManager.lastStandXPosition - previousStandX);
                }

                StartCoroutine(StandMovement());

                if (UIManager1.instance.isTutorial)
                {
                    parentObject.TutorialStart();
                }
            }
        }
    }

    IEnumerator StandMovement()
    {
        targetPosition = gameObject.transform.localPosition;
        float elapsed = 0f;
        // The Lerp factor grows with elapsed time. The last pass, with elapsed at least 1, places
        // the stand exactly on lastStandXPosition before isRepositioning is cleared.
        while (elapsed < 1)
        {
            elapsed += Time.deltaTime;
            targetPosition.x = Mathf.Lerp(targetPosition.x, gameManager.lastStandXPosition, elapsed);
            transform.localPosition = targetPosition;
            yield return 0;
        }

        isRepositioning = false;
    }
}
