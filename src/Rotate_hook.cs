/*
 * Spins the object by RotVector3 degrees per second around its local axes.
 */
using UnityEngine;

public class Rotate_hook : MonoBehaviour
{
    public Vector3 RotVector3;
    void Start ()
    {
		
	}

    void Update()
    {
        transform.Rotate(RotVector3 * Time.deltaTime);
    }
}
