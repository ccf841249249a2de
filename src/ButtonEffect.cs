/*
 * Animates a button's scale each frame according to its tag. ButtonScale1 runs SingleDirSelfScale,
 * ButtonScale2 runs SlowlySelfScale, and the mouse handlers snap the scale to fixed sizes on
 * hover, press, release and exit. Each animation keeps its own timer that grows by Time.deltaTime
 * and goes back to 0 after the last phase, which makes the cycle repeat. Steps multiply the
 * current scale once per frame, so the speed depends on frame rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonEffect : MonoBehaviour
{
    /// <summary>
    /// Every ButtonEffect overwrites this in Start, so it refers to the last one started.
    /// </summary>
    public static ButtonEffect Instance;

    private float timer;

    private float timer1;

    private float timer2;

    private float timer3;
    /// <summary>
    /// Fraction of the current scale added or removed each frame: scaleSpeed for SelfScale,
    /// scaleSpeed1 for SingleDirSelfScale, scaleSpeed2 for SlowlySelfScale.
    /// </summary>
    private float scaleSpeed = 0.015f;

    private float scaleSpeed1 = 0.005f;
    
    private float scaleSpeed2 = 0.0015f;
    
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (tag == "ButtonScale1")
        {
            SingleDirSelfScale();
        }

        if (tag == "ButtonScale2")
        {
            SlowlySelfScale();
        }
        
    }

    private void OnMouseEnter()
    {
        transform.localScale = new Vector3(1.2f,1.2f,1.2f);
    }

    private void OnMouseDown()
    {
        transform.localScale= new Vector3(0.8f,0.8f,0.8f);
    }

    private void OnMouseUp()
    {
        transform.localScale= new Vector3(1.2f,1.2f,1.2f);
    }

    private void OnMouseExit()
    {
        transform.localScale= new Vector3(1f,1f,1f);
    }

    
    /// <summary>
    /// Runs a 0.2 s cycle: the scale grows 1.5% per frame for 0.1 s, then shrinks for 0.1 s with x
    /// floored at 1, then the timer resets.
    /// </summary>
    private void SelfScale()
    {
        timer += Time.deltaTime;
        if (timer > 0 && timer <= 0.1f)
        {
            transform.localScale += transform.localScale * scaleSpeed;
        
        }
        else if (timer > 0.1f && timer <= 0.2f)
        {
            transform.localScale -= transform.localScale * scaleSpeed;
            if (transform.localScale.x < 1f)
            {
                transform.localScale = new Vector3(1f,1f,1f);
            }
        }
        else
        {
            timer = 0;
        }
    }

    /// <summary>
    /// Runs a 2 s cycle in which x stretches and relaxes, then y does the same, each half-phase
    /// lasting 0.5 s. At 60 fps x goes 1, 1.005, and so on, reaching about 1.005^30 ≈ 1.16 after 30
    /// frames, so the 1.15 cap clamps it. Each clamp also sets the other axes back to 1.
    /// </summary>
    private void SingleDirSelfScale()
    {
        timer1 += Time.deltaTime;
        if (timer1 > 0 && timer1 <= 0.5f)
        {
            transform.localScale += new Vector3(transform.localScale.x * scaleSpeed1, 0, 0);
            if (transform.localScale.x > 1.15f)
            {
                transform.localScale = new Vector3(1.15f,1f,1f);
            }
        }
        else if (timer1 > 0.5f && timer1 <= 1f)
        {
            transform.localScale -= new Vector3(transform.localScale.x * scaleSpeed1, 0, 0);
            if (transform.localScale.x < 1f)
            {
                transform.localScale = new Vector3(1f,1f,1f);
            }
        }
        else if (timer1 > 1f && timer1 <= 1.5f)
        {
            transform.localScale += new Vector3(0, transform.localScale.y * scaleSpeed1, 0);
            if (transform.localScale.y > 1.15f)
            {
                transform.localScale = new Vector3(1f,1.15f,1f);
            }
        }
        else if (timer1 > 1.5f && timer1 <= 2f)
        {
            transform.localScale -= new Vector3(0, transform.localScale.y * scaleSpeed1, 0);
            if (transform.localScale.y < 1f)
            {
                transform.localScale = new Vector3(1f,1f,1f);
            }
        }
        else
        {
            timer1 = 0;
        }
    }

    /// <summary>
    /// Grows 0.15% per frame for 0.6 s, then shrinks by the same fraction for 0.6 s. Since
    /// (1+s)(1−s) &lt; 1, x usually ends slightly under 1, so past 1.2 s one frame snaps it to 1
    /// and the next frame resets the timer.
    /// </summary>
    private void SlowlySelfScale()
    {
        timer2 += Time.deltaTime;
        if (timer2 >= 0 && timer2 < 0.6f)
        {
            transform.localScale += transform.localScale * scaleSpeed2;
        }
        else if (timer2 >= 0.6f && timer2 < 1.2f)
        {
            transform.localScale -= transform.localScale * scaleSpeed2;
        }
        else if (transform.localScale.x < 1f)
        {
            transform.localScale = new Vector3(1f,1f,1f);
        }
        else
        {
            timer2 = 0;
        }
    }
    
    
    // for btn1
    IEnumerator Left_Right_Rotate()
    {
        yield return new WaitForSeconds(3f);
        timer3 += Time.deltaTime;
        if (timer3 == 0)
        {
            transform.rotation = Quaternion.Euler(0,0,0);
        }
        if (timer3 > 0 &&timer3 <= 0.1f)
        {
            transform.Rotate(0,0,-300*Time.deltaTime);
        }
        else if (timer3 > 0.1f &&timer3 <= 0.3f)
        {
            transform.Rotate(0,0,300*Time.deltaTime);
        }
        else if (timer3 > 0.3f &&timer3 <= 0.5f)
        {
            transform.Rotate(0,0,-300*Time.deltaTime);
        }
        else if (timer3 > 0.5f &&timer3 <= 0.7f)
        {
            transform.Rotate(0,0,300*Time.deltaTime);
        }
        else if (timer3 > 0.7f &&timer3 <= 0.9f)
        {
            transform.Rotate(0,0,-300*Time.deltaTime);
        }
        else if (timer3 > 0.9 &&timer3 <= 1.1f)
        {
            transform.Rotate(0,0,300*Time.deltaTime);
        }
        else if (timer3 > 1.1f &&timer3 <= 1.2f)
        {
            transform.Rotate(0,0,-300*Time.deltaTime);
        }
        else if (timer3 > 1.2 && timer3 <=UnityEngine.Random.Range(5, 20))
        {
            transform.rotation = Quaternion.Euler(0,0,0);
            yield return null;
        }
        else
        {
            timer3 = 0;
        }
    }

}
