using UnityEngine;

/// <summary>
/// Draws a rope with a two-point LineRenderer from this object to the bob.
/// </summary>
public class Pendulum : MonoBehaviour
{
    private LineRenderer lr;
    public GameObject bob;

    // Start is called before the first frame update
    void Start()
    {
        lr = GetComponent<LineRenderer>();
        lr.SetPosition(0, transform.position);
        lr.SetPosition(1, bob.transform.position);
        lr.startWidth = 0.05f;
        lr.startColor = Color.black;
    }

    // Update is called once per frame
    void Update()
    {
        // Both ends are reset every frame so the rope follows the bob as it swings.
        lr.SetPosition(0, transform.position);
        lr.SetPosition(1, bob.transform.position);
    }
}
