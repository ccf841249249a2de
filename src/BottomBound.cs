/*
 * Singleton for the bottom wall. It carries the shared firstBallReturnedToPointer flag, which Ball
 * sets and BallsContainer clears, and it caches its BoxCollider2D bounds in Start.
 */
using UnityEngine;

public class BottomBound : MonoBehaviour
{

    public bool firstBallReturnedToPointer;
    public static BottomBound instance;
    public SpriteRenderer spriteRenderer;

    public Bounds boundSize;

    void Awake()
    {
        instance = this;

    }
    // Use this for initialization
    void Start()
    {
        // Bounds is a struct, so boundSize is a copy taken at Start and does not follow later
        // moves of the wall.
        boundSize = BoundSize();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {

    }

    Bounds BoundSize()
    {
        return gameObject.GetComponent<BoxCollider2D>().bounds;
    }

}
