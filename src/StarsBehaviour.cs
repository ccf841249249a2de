/*
 * Pops a star with DOTween. It scales to 2.8 over 0.3s and fades to opaque white, then after 0.3
 * real seconds scales back to 1.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarsBehaviour : MonoBehaviour
{
    public StarsBehaviour()
    {
        
    }

    public void GrowTrig()
    {
        StartCoroutine("G");
    }

    IEnumerator G()
    {
        transform.DOScale(2.8f, 0.3f);
        GetComponent<Image>().DOFade(1,0.2f);
        GetComponent<Image>().DOColor(Color.white, 0.2f);
        yield return new WaitForSecondsRealtime(0.3f);
        transform.DOScale(1f, 0.3f);
    }
}
