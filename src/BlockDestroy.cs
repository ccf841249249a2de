/*
 * Recycles block rows: any collider tagged BlockSpwan that enters this trigger is moved to
 * _SpwanPoint's position and gets a fresh set of blocks.
 */
using UnityEngine;

public class BlockDestroy : MonoBehaviour {

    
    public GameObject _SpwanPoint;
    public GameObject _SpwanPoint02;
    public GameObject _SpwanPoint03;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "BlockSpwan")
        {
            other.transform.position = _SpwanPoint.transform.position;
            // The entering object must carry a BlockScript, or GetComponent returns null here.
            other.gameObject.GetComponent<BlockScript>().RandomBlockType();
        }
    }
}
