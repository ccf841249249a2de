// Replacement for NGUI's TweenPosition: moves localPosition from `from` to `to` over `duration` (linear, unscaled time as NGUI's default).
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;

    // Plays on from where it stands toward `to`; an enabled tweener plays, and disables itself at the end.
    public void PlayForward() { enabled = true; }

    // Back to the start: localPosition = from.
    public void ResetToBeginning()
    {
        factor = 0f;
        transform.localPosition = from;
    }

    void Update()
    {
        factor = duration > 0f ? Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration) : 1f;
        if (factor > 1f - 1e-5f) factor = 1f;
        transform.localPosition = Vector3.Lerp(from, to, factor);
        if (factor >= 1f) enabled = false;
    }
}
