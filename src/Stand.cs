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
    bool isAllisWell;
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
            if (targetPosition.x - tempPos.x > -0.1f)
            {
                targetPosition.x -= Time.deltaTime * 70;
                transform.localPosition = targetPosition;
            }
            else
            {
                canMove = false;
                isAllisWell = false;
            }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.CompareTag("LeftSide"))
        {
            if (Time.time - time >= 0.5f && !isAllisWell)
            {
                isAllisWell = true;
                time = Time.time;
                float temp = gameManager.lastStandXPosition;
                float randomLength;

                if (!UIManager1.instance.isTutorial)
                {
                    randomLength = Random.Range(4, 8);
                }
                else
                {
                    randomLength = 12;
                }
                gameManager.lastStandXPosition += randomLength;
                targetPosition.x = gameManager.lastStandXPosition + 10;
                transform.localPosition = targetPosition;
                tempPos = targetPosition;
                tempPos.x = targetPosition.x - 10;
                
                if (!UIManager1.instance.isTutorial)
                {
                    targetScale = new Vector3(Random.Range(3, 5), 10, 1);
                    transform.localScale = targetScale;
                }
                if (!canMove && gameManager.lastStandXPosition - temp > 5)
                {
                    gameManager.GenrateCherry(gameManager.lastStandXPosition - temp);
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
        float temp = 0f;
        while (temp < 1)
        {
            temp += Time.deltaTime;
            targetPosition.x = Mathf.Lerp(targetPosition.x, gameManager.lastStandXPosition, temp);
            transform.localPosition = targetPosition;
            yield return 0;
        }

        isAllisWell = false;
    }
}
