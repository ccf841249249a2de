/*
 * When a ball touches this bonus, it damages every brick in its own row once and plays the laser
 * animation and sound. It then marks itself to be removed at the row's next move down, not at
 * once.
 */
using UnityEngine;

public class HorizontalBonus : MonoBehaviour
{
    private RowObject rowObject;
    private LaserEffect laserEffect;
    void Awake()
    {
        rowObject = GetComponent<RowObject>();
        laserEffect = GetComponent<LaserEffect>();
    }
    void Start()
    {
    }
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // The Ball tag is checked on the collider's parent, so the collider has to sit on a child
        // of the ball.
        if (coll.transform.parent.tag == "Ball")
        {
            DamageAllBricksInRow();
            laserEffect.TriggerLaserEffect();
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlayLaserAudio();
        }
    }
    void DamageAllBricksInRow()
    {
        Row thisRow = GetComponentInParent<Row>();
        foreach (RowObject rowObject in thisRow.rowObjects)
        {
            if (rowObject.objectType == RowObject.ObjectType.BRICK)
            {
                rowObject.brickComponent.TakeDamage();
            }
        }
    }
}
