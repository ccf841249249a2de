/*
 * Drives each turn of the player. While the pointer is held a stick grows. On release the stick
 * rotates down, and a raycast from its tip decides the score and where the player walks. The
 * player walks until that target is reached. A miss then makes the player fall and leads to game
 * over. A landing raises onMoveDone, scrolls this parent object so the player is back at its start
 * x, and resets the stick at the new stand. Clicking mid-walk flips the player under the stick.
 * The tutorial replaces input with a timed stick growth and scripted flips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Movement : MonoBehaviour
{
    /// <summary>
    /// Static so other listeners can read the scroll distance when CallMoveLayer fires.
    /// </summary>
    public static float totalMovementOfParent;

    public Transform player;
    public BoxCollider playerCollider;
    public int scalingSpeed;
    public int playerMovementSpeed;
    public Transform stickEndPosition;
    public Animator playerAnimation;
    public Transform stick;
    public float scalingSpeedInTutorial;

    private GameManager gameManager;
    private Vector3 targetScale;
    private Vector3 targetPosition;
    private Transform stickResetTransform;

    public Vector3 playerOriginPosition;

    private bool canMovePlayer;

    public bool canPlay;

    public Vector3 tempPosition;
    [HideInInspector] public Vector3 lastStandPosition;

    private Vector3 rotatePosition;
    private bool canRotate;

    public bool isNewStickGenerated;

    private bool isToPlaySound;

    Service service;
    void Start()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        isToPlaySound = true;
        canRotate = true;
        gameManager = GameObject.Find("Manager").transform.Find("GameManager").GetComponent<GameManager>();
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber",0,10);
        lastStandPosition = player.position;
    }

    void Update()
    {
        // In the tutorial, TutorialStart drives the stick instead of the pointer.
        if (!UIManager1.instance.isTutorial)
        {
            GetInput();
        }
        if (canMovePlayer)
        {
            MovePlayer();
        }
    }

    void GetInput()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            GenerateStick();
        }
        // A flip is only allowed during a walk and not while standing over a pillar.
        if (Input.GetKeyDown(KeyCode.Mouse0) && canMovePlayer && !CheckForBase())
        {
            RotatePlayer();
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            AudioController.instance.StopLineIncreaseSound();
            if (canPlay)
            {
                // Clearing canPlay prevents a second stick in the same turn. SetDisplayObjects or
                // SetToInitialPosition sets it back.
                canPlay = false;
                StartCoroutine(RotateStick(90));
            }
        }
    }

    /// <summary>
    /// Casts 5 units down from 1 unit above the player and reports true only if the first thing hit
    /// is tagged Stand.
    /// </summary>
    bool CheckForBase()
    {
        RaycastHit hit;

        if (Physics.Raycast(player.transform.position + Vector3.up, Vector3.down, out hit, 5f) && hit.transform.CompareTag("Stand"))
        {
            return true;
        }
        return false;
    }
    void GenerateStick()
    {
        if (canPlay)
        {
            if (isToPlaySound)
            {
                isToPlaySound = false;
                AudioController.instance.PlayLineIncreaseSound();
            }

            // Growth depends on frame time. For example, with scalingSpeed 5 at 60 fps the stick
            // gains about 0.083 per frame.
            targetScale.y += Time.deltaTime * scalingSpeed;

            stick.localScale = targetScale;
        }

    }

    /// <summary>
    /// Flips the player upside down around x. canRotate tracks the side, which MovePlayer uses to
    /// pick a walking height.
    /// </summary>
    public void RotatePlayer()
    {
        player.Rotate(180f, 0f, 0f);
        canRotate = !canRotate;
    }
    void MovePlayer()
    {
        // Range(0, 4) < 1 is a 1-in-4 chance per frame. Clearing isNewStickGenerated limits the
        // scripted flip to once per stick.
        if (UIManager1.instance.isTutorial && Random.Range(0, 4) < 1 && isNewStickGenerated)
        {
            if (gameManager.isCherryGenerated)
            {
                StartCoroutine(RotatePlayerAfterSomeTime());
                isNewStickGenerated = false;
            }
        }

        // -5.55 places a flipped player below the stick and -5.2 places them on top.
        if(!canRotate)
        {
            tempPosition.y = -5.55f;
        }
        else
        {
            tempPosition.y = -5.2f;
        }
        // The player walks right until within 0.1 of the target x, or until GameManager sets
        // stopMovement.
        if (targetPosition.x - player.position.x > 0.1f && !gameManager.stopMovement)
        {

            tempPosition.x += Time.deltaTime * playerMovementSpeed;

            player.position = tempPosition;
        }
        else
        {
            canMovePlayer = false;
            PlayerMovement();
        }

    }

    /// <summary>
    /// Called once the walk ends. With game over set, the collider is dropped and physics makes the
    /// player fall, the stick swings back to 0, the score is saved, and GameOver runs 0.5 s later.
    /// Otherwise the turn is completed.
    /// </summary>
    private void PlayerMovement()
    {
        if (gameManager.isGameOver)
        {
            AudioController.instance.PlayPlayerFallDown();
            playerCollider.enabled = false;
            playerCollider.GetComponent<Rigidbody>().useGravity = true;
            playerCollider.GetComponent<Rigidbody>().isKinematic = false;

            StartCoroutine(RotateStick(0));

            PlayerPrefs.SetInt("lastSavedScore", DataManager.score);

            Invoke("GameOver", .5f);
        }
        else
        {
            // Raised before the scroll so GameManager has switched pillars before the next cherry
            // is placed.
            DelegateManager.instance.RaiseOnMoveDone();
            player.position = targetPosition;
            StartCoroutine(SetDisplayObjects(playerOriginPosition - player.position));
            targetScale.y = 0;
            stick.localScale = targetScale;
            stick.eulerAngles = new Vector3(0, 0, 180);
            // Parenting to the reached stand's player position and zeroing the local position
            // moves the stick to that spot. It is then re-parented here so it scrolls with this
            // object.
            stick.parent = stickResetTransform;
            stick.localPosition = Vector3.zero;
            stick.parent = transform;
        }
    }

    void Relive()
    {
        DelegateManager.instance.RaiseOnRelive();
        UIManager1.instance.panelInGame.gameObject.SetActive(false);
        UIManager1.instance.panelRelive.SetActive(true);
    }

    void GameOver()
    {
        service.CallShowAds();
        DelegateManager.instance.RaiseOnGameOver();
        if (UIManager1.instance.panelInGame.gameObject.activeSelf)
        {
            UIManager1.instance.panelInGame.gameObject.SetActive(false);
        }
        if (UIManager1.instance.panelRelive.activeSelf)
        {
            UIManager1.instance.panelRelive.SetActive(false);
        }
        UIManager1.instance.panelGameOver.SetActive(true);
        // Only slot 3 of the stored record array is reset; the other slots are saved unchanged.
        GlobalValue.TheRecordNumber[3] = 0;
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
    }

    public void SetParentToStartPosition()
    {
        StartCoroutine(SetToInitialPosition());
    }
    public void TutorialStart()
    {
        StartCoroutine(Tutorial());
    }
    /// <summary>
    /// Eases this object toward the world origin for about half a second. It then enables input
    /// outside the tutorial and records the current stick scale and player position as the starting
    /// values for the next turn.
    /// </summary>
    IEnumerator SetToInitialPosition()
    {
        float i = 0;
        while (i < 0.5)
        {
            i += Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, Vector3.zero, i);
            yield return 0;
        }

        if (!UIManager1.instance.isTutorial)
        {
            canPlay = true;
        }
        else
        {
            canPlay = false;
        }
        targetScale = stick.localScale;

        // Target and origin both equal the player's position, so MovePlayer has nowhere to walk
        // until RotateStick sets a target.
        targetPosition = player.position;
        playerOriginPosition = player.position;
    }

    IEnumerator RotateStick(int zPos)
    {
        isToPlaySound = true;
        AudioController.instance.StopLineIncreaseSound();
        playerAnimation.SetBool("canWalk", true);
        float i = 0;
        // With rate 1/0.3, i reaches 1 after about 0.3 s.
        float rate = 1 / 0.3f;
        while (i < 1.0)
        {
            i += rate * Time.deltaTime;
            stick.eulerAngles = Vector3.Lerp(stick.eulerAngles, new Vector3(0, 0, zPos), i);
            yield return 0;
        }

        // The game-over call with angle 0 only swings the stick back. The raycast and scoring
        // below are skipped.
        if (!gameManager.isGameOver)
        {
            RaycastHit hit;
            // Casts 10 units along the stick tip's right axis. The tag of the first hit decides
            // the result.
            if (Physics.Raycast(stickEndPosition.position, stickEndPosition.right, out hit, 10f))
            {
                if (hit.collider.CompareTag("Stand"))
                {
                    InGameView.instance.GoodPointAnimation();
                    DataManager.score = DataManager.score + 1;
                    UIManager1.instance.panelInGame.score.text = DataManager.score.ToString();
                    // A stand body gives 1 point. The walk target is 0.8 left of the stand's
                    // player position.
                    targetPosition.x = hit.transform.GetComponent<Stand>().playerPosition.position.x - 0.8f;
                    stickResetTransform = hit.transform.GetComponent<Stand>().playerPosition;
                    AudioController.instance.PlayMidPointSound();
                    lastStandPosition = player.position;
                }
                else if (hit.collider.CompareTag("MidPoint"))
                {

                    InGameView.instance.PerfectPointAnimation();
                    // MidPoint gives 4 points and MidPoint1 gives 2. These points are children of
                    // a stand, so the Stand component is read from the parent.
                    DataManager.score = DataManager.score + 4;
                    UIManager1.instance.panelInGame.score.text = DataManager.score.ToString();
                    var parent = hit.collider.transform.parent;
                    targetPosition.x = parent.transform.GetComponent<Stand>().playerPosition.position.x - 0.8f;
                    stickResetTransform = parent.transform.GetComponent<Stand>().playerPosition;
                    AudioController.instance.PlayMidPointSound();
                    lastStandPosition = player.position;
                }
                else if (hit.collider.CompareTag("MidPoint1"))
                {
                    InGameView.instance.GreatPointAnimation();
                    DataManager.score = DataManager.score + 2;
                    UIManager1.instance.panelInGame.score.text = DataManager.score.ToString();
                    var parent = hit.collider.transform.parent;
                    targetPosition.x = parent.transform.GetComponent<Stand>().playerPosition.position.x - 0.8f;
                    stickResetTransform = parent.transform.GetComponent<Stand>().playerPosition;
                    AudioController.instance.PlayMidPointSound();
                    lastStandPosition = player.position;
                }
                else
                {
                    // On a miss or an unknown tag, the player walks to the stick's tip and then
                    // falls in PlayerMovement.
                    targetPosition.x = stickEndPosition.position.x;
                    gameManager.isGameOver = true;
                }

            }
            else
            {
                targetPosition.x = stickEndPosition.position.x;
                gameManager.isGameOver = true;
            }
            tempPosition = player.position;
            canMovePlayer = true;
        }
    }

    /// <summary>
    /// Scrolls this object by the player's offset from its origin. For example, with the origin at
    /// x -2, the player at 3 and this object at 0, the offset is -5 and the object moves to -5.
    /// That puts the player back at x -2.
    /// </summary>
    IEnumerator SetDisplayObjects(Vector3 targetPos)
    {
        playerAnimation.SetBool("canWalk", false);
        totalMovementOfParent = targetPos.x;

        DelegateManager.instance.CallMoveLayer();
        targetPos.x = targetPos.x + transform.position.x;
        float rate = 1 / 0.3f;
        float i = 0;
        while (i < 1.0)
        {
            i += rate * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, targetPos, i);

            // Input comes back halfway through the scroll, after about 0.15 s, rather than at its
            // end.
            if (i > 0.5f && !UIManager1.instance.isTutorial)
            {
                canPlay = true;
            }
            yield return 0;
        }
    }

    IEnumerator Tutorial()
    {
        if (isToPlaySound)
        {
            isToPlaySound = false;
            AudioController.instance.PlayLineIncreaseSound();
        }
        isNewStickGenerated = true;
        targetScale = stick.localScale;

        float i = 0;
        scalingSpeedInTutorial = Random.Range(11.6f, 12.2f);
        UIManager1.instance.panelInGame.touch.mainTexture = UIManager1.instance.panelInGame.handPosition[1];
        
        while (i < 1.0)
        {
            i += Time.deltaTime;

            targetScale.y += Time.deltaTime * scalingSpeedInTutorial;

            stick.localScale = targetScale;
            yield return 0;
        }
        UIManager1.instance.panelInGame.touch.mainTexture = UIManager1.instance.panelInGame.handPosition[0];

        StartCoroutine(RotateStick(90));
    }

    /// <summary>
    /// Scripted flip in the tutorial. After 0.45 s it shows a press and flips the player, releases
    /// the hand 0.2 s later, and flips back after another 0.1 s. The two flips return canRotate to
    /// its earlier value.
    /// </summary>
    IEnumerator RotatePlayerAfterSomeTime()
    {
        yield return new WaitForSeconds(.45f);
        UIManager1.instance.panelInGame.touch.mainTexture = UIManager1.instance.panelInGame.handPosition[1];
        RotatePlayer();
        yield return new WaitForSeconds(.2f);
        UIManager1.instance.panelInGame.touch.mainTexture = UIManager1.instance.panelInGame.handPosition[0];
        yield return new WaitForSeconds(.1f);
        RotatePlayer();
    }
}
