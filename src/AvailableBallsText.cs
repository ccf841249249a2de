/*
 * Shows the ball count as "x" plus a number on a TextMesh, and squashes the text vertically once
 * the last ball of a volley has been fired. While ShootHandler is shooting, the text shows the
 * balls still to shoot. Otherwise it shows ammos, but only when the text is not hidden. Hide
 * starts the collapse and at once queues ShowEffect, which waits for an empty BallsContainer,
 * clears isHidden and grows the text back. isHidden both gates the count text and stops the
 * collapse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvailableBallsText : MonoBehaviour
{
    public static AvailableBallsText instance;
    private TextMesh text;
    private Vector2 originalScale;
    private bool isHidden;

    private float animationVelocity = 0.4f;

    string textToShow;

    private void Awake()
    {
        instance = this;
        text = GetComponent<TextMesh>();
        originalScale = transform.localScale;

    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (ShootHandler.instance.isShooting)
        {
            textToShow = ShootHandler.instance.ballsToShoot.ToString();
            // Checking isHidden keeps Hide from being started again on every frame while
            // ballsToShoot stays at 0.
            if (!isHidden && ShootHandler.instance.ballsToShoot == 0)
                Hide();
        }
        else
        {
            if (!isHidden)
                textToShow = ShootHandler.instance.ammos.ToString();
        }

        // While the text is hidden and no shot is running, textToShow keeps its last value, so the
        // collapsed text still shows the last shooting count.
        this.text.text = "x" + textToShow;
    }

    public void Hide()
    {
        StartCoroutine(HideEffect());
        Show();
    }

    public void Show()
    {
        StartCoroutine(ShowEffect());
    }

    private IEnumerator HideEffect()
    {
        this.isHidden = true;
        Vector2 targetScale = new Vector2(originalScale.x, 0f);
        // The collapse stops when ShowEffect clears isHidden, so the two never pull against each other.
        while (isHidden && (Vector2)transform.localScale != targetScale)
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, targetScale, Time.deltaTime * animationVelocity);
            yield return new WaitForEndOfFrame();
        }

    }

    private IEnumerator ShowEffect()
    {

        // Waiting for an empty BallsContainer holds the text collapsed until every fired ball has
        // been removed.
        while (BallsContainer.instance.childCount() > 0)
            yield return new WaitForEndOfFrame();

        this.isHidden = false;
        while ((Vector2)transform.localScale != originalScale)
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, originalScale, Time.deltaTime * animationVelocity);
            yield return new WaitForEndOfFrame();
        }

    }
}
