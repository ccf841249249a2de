/*
 * Makes the object pulse: its x and y scale swing between the starting size and that size times
 * scale, at speed units per second, with z kept at 1.
 */
using UnityEngine;

public class ButtonZfix : MonoBehaviour
{
    float sc, startSc;
    int step;
    public float scale, speed;
	void Start ()
    {
        sc = transform.localScale.x;
        startSc = sc;

        if (speed == 0) speed = 0.3f;
        // Zero inspector values get defaults; with a starting scale of 1, each swing covers 0.2
        // and takes about 0.67 s at speed 0.3.
        if (scale == 0) scale = 1.2f;
        step = 1;
    }

    void Update()
    {
        if(step == 0)
        {
            sc = sc + Time.deltaTime * speed;
            transform.localScale = new Vector3(sc,sc,1);
            if (sc > startSc * scale) step = 1;
        }else
        {
            sc = sc - Time.deltaTime * speed;
            transform.localScale = new Vector3(sc, sc, 1);
            if (sc < startSc) step = 0;
        }
    }
}
