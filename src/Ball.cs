/*
 * Drives one fired ball, whose physics body and collider may sit on a child object. It adds the
 * launch force, swaps in the current shop skin, counts wall-only bounces and sends the ball back
 * once it falls below the pointer. HandleReturnToPointer runs every frame for balls not under
 * MainBall. The first ball to drop below the pointer after shooting has ended stops and makes the
 * Pointer move to it. Each later ball glides to the pointer and is destroyed. Only balls that have
 * collided with something are returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ball : MonoBehaviour
{

    public Rigidbody2D rigidBody;
    public Collider2D childCollider;
    public int boundOnlyHits;
    public bool collidedWithSomething;

    public string currentBallSpriteName;

    public bool returningToPointer;

    public float velocity = 400f;

    float pointerReturnVelocity = 8f;

    private void Awake()
    {
        // GetComponentInChildren also searches this object itself, so the body and collider may be
        // on the root or on a child.
        rigidBody = GetComponentInChildren<Rigidbody2D>();
        childCollider = GetComponentInChildren<Collider2D>();
    }


    // Use this for initialization
    void Start()
    {
        if (transform.parent.name != "MainBall") {
            StartCoroutine(HandleReturnToPointer());
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (currentBallSpriteName != BShopHandler.instance.shopItemToUse.name)
            SetBallSpriteFromShop();

    }

    public void Shoot(Quaternion shootDirection)
    {
        // Rotating Vector2.up by the shot rotation gives a unit direction, so the force's
        // magnitude equals velocity, 400 by default.
        Vector2 direction = shootDirection * Vector2.up;

        rigidBody.AddForce(direction * velocity);

    }

    public IEnumerator moveToPointer()
    {
        // Velocity is zeroed first so physics does not carry the ball away while the transform is
        // moved. At pointerReturnVelocity 8, a ball 2 units away arrives in about a quarter of a
        // second.
        rigidBody.velocity = Vector2.zero;

        while (rigidBody.gameObject.transform.position != Pointer.instance.transform.position)
        {
            rigidBody.gameObject.transform.position = Vector2.MoveTowards(rigidBody.gameObject.transform.position, Pointer.instance.transform.position, pointerReturnVelocity * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }

        // Destroying this object also ends its coroutines, including HandleReturnToPointer.
        Destroy(this.gameObject);

        yield return null;
    }

    public void DestroyBall()
    {
        Destroy(gameObject);
    }

    public void OnChildCollisionEnter2D(Collision2D coll)
    {
        collidedWithSomething = true;
        // coll.transform is the other object, so walls are recognised by their parent's tag, and
        // the object hit must have a parent.
        if (coll.transform.parent.tag == "GameBounds")
        {
            // Any contact other than a wall resets the count, so only consecutive wall hits reach
            // maxOnlyBoundHits. Every wall hit at or above that limit creates another bouncer at
            // the ball's height.
            boundOnlyHits++;
            if (boundOnlyHits >= StuckFixer.instance.maxOnlyBoundHits)
            {
                StuckFixer.instance.CreateBouncerAtCenterScreen(rigidBody.transform.position.y);
            }
        }
        else
        {
            boundOnlyHits = 0;
        }
    }

    public void SetBallSpriteFromShop()
    {
        // The old skin is replaced by a copy of the shop item under the same parent (the moving
        // body) and at the same position, using the scale recorded in BShopItem.Awake.
        GameObject currentBallSprite = transform.GetComponentInChildren<BallSprite>().gameObject;
        Vector3 currentBallSpritePosition = currentBallSprite.transform.position;
        Destroy(currentBallSprite);

        GameObject shopObjectInstance = Instantiate(BShopHandler.instance.shopItemToUse.gameObject);
        // currentBallSprite can still be read here because Destroy takes effect only at the end of
        // the frame.
        shopObjectInstance.transform.SetParent(currentBallSprite.transform.parent);
        shopObjectInstance.transform.position = currentBallSpritePosition;
        shopObjectInstance.transform.localScale = BShopHandler.instance.shopItemToUse.originalScale;
        // Naming the copy after the shop item makes currentBallSpriteName match, so Update stops
        // replacing the skin until the shop selection changes.
        shopObjectInstance.name = BShopHandler.instance.shopItemToUse.name;

        this.currentBallSpriteName = shopObjectInstance.gameObject.name;
    }

    public IEnumerator HandleReturnToPointer()
    {
        while (true)
        {
            if (!this.returningToPointer)
            {
                if (this.rigidBody.transform.position.y < Pointer.instance.transform.position.y
                    && (BottomBound.instance.firstBallReturnedToPointer || ShootHandler.instance.isShooting))
                {
                    if (this.collidedWithSomething)
                    {
                        this.returningToPointer = true;
                        StartCoroutine(moveToPointer());
                    }
                }
                else if (this.rigidBody.transform.position.y < Pointer.instance.transform.position.y
                         && !BottomBound.instance.firstBallReturnedToPointer && !ShootHandler.instance.isShooting)
                {
                    if (rigidBody != null)
                    {
                        rigidBody.velocity = Vector2.zero;
                    }

                    if (this.collidedWithSomething)
                    {
                        this.returningToPointer = true;
                        Pointer.instance.StartCoroutine(Pointer.instance.MoveToBall(this));
                        // Setting this flag sends every later ball through the first branch;
                        // BallsContainer clears it once it has no children.
                        BottomBound.instance.firstBallReturnedToPointer = true;
                    }
                }

            }
            yield return new WaitForEndOfFrame();
        }
    }


}
