/*
 * Holds three Inspector-assigned sprite lists; Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacaterSelection : MonoBehaviour {




    public  List<Sprite> UpBody;
    public  List<Sprite> UpLeg;
    public  List<Sprite> DownLeg;
   
 
    void Start()
    {
        
    }
	
	void Update () {
		

	
	}
}
