/*
 * Runs slow motion while `SlowMotion` is set. Each frame it eases `timeScale` toward
 * `MinTimeScaleToReach` and keeps `fixedDeltaTime` at 0.02 times the scale. Once the scale is
 * within 0.1 of the target, `done` starts one real-time timer of `SlowmotionTime`, which clears
 * `SlowMotion`. The scale then eases back to `NormalTime`, and `done` resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlowTimeHandler : MonoBehaviour
{
    public float MinTimeScaleToReach;
    public float NormalTime;
    public bool SlowMotion;
    public bool done;
    public float SlowmotionTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    IEnumerator BackToNormalTime()
    {
        yield return new WaitForSecondsRealtime(SlowmotionTime);
        SlowMotion = false;
    }
    private void Update()
    {
        if (SlowMotion && Time.timeScale >= (MinTimeScaleToReach + 0.1f))
        {
            // From scale 1 toward 0.2 with `fixedDeltaTime` 0.02, t=0.1 gives 0.92.
            // `fixedDeltaTime` then becomes 0.0184, so each later step is smaller.
            Time.timeScale = Mathf.Lerp(Time.timeScale, MinTimeScaleToReach, Time.fixedDeltaTime *5f);
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        }
        else if (Time.timeScale < (MinTimeScaleToReach + 0.1f) && !done)
        {
            done = true;
            // `done` prevents a new timer every frame while the scale stays low.
            StartCoroutine("BackToNormalTime");
        }

        if (!SlowMotion  && Time.timeScale != NormalTime)
        {
            Time.timeScale = Mathf.Lerp(Time.timeScale, NormalTime, Time.fixedDeltaTime * 5f);
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
        }
        else if (Time.timeScale == NormalTime && done)
        {
            done = false;
        }
    }
}
