/*
 * Shows a help-line sprite that grows with a downward drag and fades out as the score rises. Awake
 * caches the child sprite's color and a fully transparent copy of it. Each frame, Update blends
 * between the two by score and sets the scale from the drag distance DragHandler reports.
 */
using UnityEngine;

public class HelpLine : MonoBehaviour
{
    public static HelpLine instance;
    private SpriteRenderer spriteRenderer;
    private Color helpLineBaseColor;
    private Color helpLineHiddenAlphaColor;
    public float pointerScaleRatio = 0.1f;
    void Awake()
    {
        instance = this;
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        helpLineBaseColor = spriteRenderer.color;
        helpLineHiddenAlphaColor = helpLineBaseColor;
        helpLineHiddenAlphaColor.a = 0;
    }
    void Start()
    {
    }
    Color helpLineColor()
    {
        // This is the fade fraction: with hideHelpLineAfterXScore at 10, a score of 5 gives 0.5
        // (half alpha). Color.Lerp clamps the fraction, so scores past the threshold stay fully
        // transparent.
        float lerper = (float)ScoreHandler.instance.score / BGameManager.instance.hideHelpLineAfterXScore;
        return Color.Lerp(helpLineBaseColor, helpLineHiddenAlphaColor, lerper);
    }
    void Update()
    {
        spriteRenderer.color = helpLineColor();
        if (DragHandler.instance.isDragging)
        {
            float distanceBetweenStartTouchPointAndCurrentTouchPoint = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint();
            bool isDraggingDown = DragHandler.instance.isDraggingDown();
            // While dragging upward the scale is not updated, so the line keeps the size it last
            // had.
            if (isDraggingDown)
            {
                // The scale is 0.1 times the drag distance by default, so a distance of 20 gives a
                // scale of 2.
                transform.localScale = new Vector2(pointerScaleRatio * distanceBetweenStartTouchPointAndCurrentTouchPoint, pointerScaleRatio * distanceBetweenStartTouchPointAndCurrentTouchPoint);
            }
        }
        else
        {
            transform.localScale = Vector2.zero;
        }
    }
}
