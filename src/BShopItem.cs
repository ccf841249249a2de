/*
 * Represents one shop skin. Awake records its sprite and editor scale. Start marks it unlocked if
 * its name is in the bought list or unlockedByDefault is set. Each frame it is tinted white when
 * unlocked and black when locked. Buy unlocks it and asks BShopHandler to refresh the price label
 * and save its name.
 */
using UnityEngine;

public class BShopItem : MonoBehaviour
{

    public int price;
    [HideInInspector]
    public SpriteRenderer sprite;
    [HideInInspector]
    public Vector2 originalScale;
    [HideInInspector]
    public bool unlocked;
    public bool unlockedByDefault;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        // Ball.SetBallSpriteFromShop applies this recorded scale to its copies of the item.
        originalScale = transform.localScale;
    }
    // Use this for initialization
    void Start()
    {
        // Bought state is matched by GameObject name, so two items with the same name share it.
        if (BShopHandler.instance.GetBoughtItemsNames().Contains(this.gameObject.name) || unlockedByDefault)
        {
            unlocked = true;
        }
        else {
            unlocked = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (unlocked)
            sprite.color = Color.white;
        else
            sprite.color = Color.black;
    }

    public void Buy()
    {
        unlocked = true;
        sprite.color = Color.white;

        BShopHandler.instance.UnlockShopItem(this);
    }
}
