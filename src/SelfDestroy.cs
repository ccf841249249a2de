using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float lifeline;

    // Start is called before the first frame update
    void Start()
    {
        // Destroys this object lifeline seconds after it starts; 0 destroys it at the end of the
        // current frame.
        Destroy(gameObject, lifeline);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
