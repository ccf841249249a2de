/*
 * Singleton parent for the balls in play. Each frame it clears
 * BottomBound.firstBallReturnedToPointer when it has no children, and Reset destroys all of its
 * children. DragHandler uses its child count to gate input, and the count text uses it to decide
 * when to reappear.
 */
using UnityEngine;

public class BallsContainer : MonoBehaviour
{
    public static BallsContainer instance;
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
        if (transform.childCount == 0)
        {
            BottomBound.instance.firstBallReturnedToPointer = false;
        }
    }

    public int childCount()
    {
        return transform.childCount;
    }

    public void Reset()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed and the index
            // loop reaches every child.
            Destroy(transform.GetChild(i).gameObject);
        }


    }
}
