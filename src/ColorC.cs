/*
 * Each frame, ping-pongs a UI Text's color between red and green and its local x between -100 and
 * 100, in step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class ColorC : MonoBehaviour
{
    Color colorStart = Color.red;
    Color colorEnd = Color.green;
    float duration = 1.0f;

    float minimum = -100.0f;
    float maximum = 100.0f;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // With duration 1, t rises 0 to 1 and back each second; Time.time 1.5 gives t 0.5.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        GetComponent<Text>().color = Color.Lerp(colorStart, colorEnd, t);
        transform.localPosition = new Vector3(Mathf.Lerp(minimum, maximum, t), transform.localPosition.y, transform.localPosition.z);

    }
}
