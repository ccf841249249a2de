/*
 * Tags a row item with the kind of component it carries, keeps a reference to each such component
 * and records the Row it belongs to. The type is set in Awake and the parent row in Start, so
 * parentRow is null until Start has run. DestroySelf uses parentRow to drop the item from the
 * row's list before destroying the GameObject.
 */
using UnityEngine;

public class RowObject : MonoBehaviour
{
    public Row parentRow;
    public Brick brickComponent;
    public PlusBonus plusComponent;
    public Coin coinComponent;
    public HorizontalBonus horizontalBonusComponent;
    public VerticalBonus verticalBonusComponent;
    public BounceBonus bounceBonusComponent;
    public ObjectType objectType;
    /// <summary>
    /// A bonus sets this when it is hit; Row.MoveDown destroys items with this flag before it
    /// moves.
    /// </summary>
    public bool hasToBeDestroyedAtNextRowMoveDown;
    void Awake()
    {
        objectType = ObjectType.NONE;
        GetComponentType();
    }
    void Start()
    {
        SetParentRow();
    }
    void Update()
    {
    }
    void SetParentRow()
    {
        parentRow = GetComponentInParent<Row>();
    }
    public void DestroySelf()
    {
        parentRow.rowObjects.Remove(this);
        UnityEngine.Object.Destroy(gameObject);
    }
    /// <summary>
    /// The checks run in a fixed order, and each match overwrites the one before. So when several
    /// components are present, the later one in this list wins: an object with both Brick and
    /// BounceBonus is typed BOUNCEBONUS. With none of them, the type stays NONE.
    /// </summary>
    void GetComponentType()
    {
        brickComponent = GetComponent<Brick>();
        if (brickComponent != null)
        {
            objectType = ObjectType.BRICK;
        }
        plusComponent = GetComponent<PlusBonus>();
        if (plusComponent != null)
        {
            objectType = ObjectType.PLUS;
        }
        coinComponent = GetComponent<Coin>();
        if (coinComponent != null)
        {
            objectType = ObjectType.COIN;
        }
        horizontalBonusComponent = GetComponent<HorizontalBonus>();
        if (horizontalBonusComponent != null)
        {
            objectType = ObjectType.HORIZONTALBONUS;
        }
        verticalBonusComponent = GetComponent<VerticalBonus>();
        if (verticalBonusComponent != null)
        {
            objectType = ObjectType.VERTICALBONUS;
        }
        bounceBonusComponent = GetComponent<BounceBonus>();
        if (bounceBonusComponent != null)
        {
            objectType = ObjectType.BOUNCEBONUS;
        }
    }
    public enum ObjectType
    {
        BRICK,
        PLUS, 
        COIN, 
        HORIZONTALBONUS, 
        VERTICALBONUS, 
        BOUNCEBONUS,
        NONE
    }
}
