using UnityEngine;

public class FixRotation : MonoBehaviour
{
    
    public GameObject HJ;
    // Use this for initialization
    void Awake()
    {
       
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
