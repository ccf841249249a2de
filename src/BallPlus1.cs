/*
 * Floating text effect. On Start it moves itself under GraphicEffectsContainer, rises at 0.5 units
 * per second, fades its TextMesh alpha toward zero and is destroyed after destroyTime seconds. The
 * rise loop never ends on its own; only that destruction stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BallPlus1 : MonoBehaviour
{
    public float destroyTime;

    TextMesh textMesh;

    private void Awake()
    {
        textMesh = GetComponent<TextMesh>();
    }
    // Use this for initialization
    void Start()
    {
        this.transform.SetParent(GraphicEffectsContainer.instance.transform);
        StartCoroutine(MoveUpAnimation());
        StartCoroutine(FadeOutAnimation());
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {

    }

    float fadeVelocity = 2;
    float moveUpVelocity = 0.5f;
    private IEnumerator MoveUpAnimation()
    {

        while (true)
        {
            Vector2 newPosition = transform.position;
            newPosition.y += (Time.deltaTime * moveUpVelocity);
            transform.position = newPosition;
            yield return new WaitForEndOfFrame();
        }
    }
    private IEnumerator FadeOutAnimation()
    {
        Color targetColor = textMesh.color;
        targetColor.a = 0;

        while (textMesh.color != targetColor)
        {
            // Lerping from the current colour by deltaTime times 2 eases out. At 60 frames per
            // second, each frame removes about 3.3% of the remaining alpha, so after one second
            // roughly 13% is left.
            textMesh.color = Color.Lerp(textMesh.color, targetColor, Time.deltaTime * this.fadeVelocity);

            yield return new WaitForEndOfFrame();
        }
    }
}
