/*
 * Animates a laser sprite that stretches along x from zero to its original width over about 0.07
 * seconds, then hides it again. Awake stores the original scale and hides the sprite until it is
 * triggered.
 */
using System.Collections;
using UnityEngine;

public class LaserEffect : MonoBehaviour
{
    public SpriteRenderer laserSprite;
    private Vector2 originalScale;
    float enlargementTime = 0.07f;
    void Awake()
    {
        originalScale = laserSprite.gameObject.transform.localScale;
        laserSprite.enabled = false;
    }
    void Start()
    {

    }
    void Update()
    {

    }
    public void TriggerLaserEffect()
    {
        // Stopping any running animation first makes a second trigger restart from zero width.
        StopAllCoroutines();
        StartCoroutine(LaserEffectAnimation());
    }
    public IEnumerator LaserEffectAnimation()
    {
        laserSprite.enabled = true;
        Vector2 scale = originalScale;
        scale.x = 0f;
        laserSprite.transform.localScale = scale;
        float lerper = 0;
        while (lerper < 1)
        {
            // Progress per frame is deltaTime / 0.07; at 60 fps (about 0.0167 s a frame) it
            // reaches 1 in about five frames.
            lerper += Time.deltaTime / enlargementTime;
            laserSprite.transform.localScale = Vector2.Lerp(scale, originalScale, lerper);
            yield return new WaitForEndOfFrame();
        }
        laserSprite.enabled = false;
    }
}
