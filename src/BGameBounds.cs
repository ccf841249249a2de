/*
 * Describes the playing area enclosed by four wall objects and exposes it as a singleton. Each
 * measurement comes from a wall's BoxCollider2D bounds. topLeftCorner and GetWidth use the walls'
 * inner edges, found as a wall's centre plus or minus half its collider size.
 */
using UnityEngine;

public class BGameBounds : MonoBehaviour
{

    public static BGameBounds instance;

    public GameObject bottomBound;
    public GameObject uppderBound;
    public GameObject rightBound;
    public GameObject leftBound;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector2 topLeftCorner()
    {
        return new Vector2(this.leftBound.transform.position.x + (this.leftBoundSize().size.x / 2), this.uppderBound.transform.position.y - this.upperBoundSize().size.y / 2);
    }

    public float GetWidth()
    {
        float leftBoundWidth = this.leftBoundSize().size.x;
        float rightBoundWidth = this.rightBoundSize().size.x;
        // Example: a left wall at x = -3 and a right wall at x = 3, each 1 wide, give inner edges
        // at -2.5 and 2.5, so the width is 5.
        return Mathf.Abs(this.leftBound.transform.position.x + (leftBoundWidth / 2) - (this.rightBound.transform.position.x - (rightBoundWidth / 2)));
    }

    public Bounds leftBoundSize()
    {
        return leftBound.GetComponent<BoxCollider2D>().bounds;
    }

    public Bounds rightBoundSize()
    {
        return rightBound.GetComponent<BoxCollider2D>().bounds;
    }

    public Bounds upperBoundSize()
    {
        return uppderBound.GetComponent<BoxCollider2D>().bounds;
    }
}
