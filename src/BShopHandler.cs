/*
 * Runs the ball-skin shop. It shows one BShopItem at a time, cycles through the items with
 * wrap-around, labels the price button and saves choices in PlayerPrefs. The key SelectedBallIndex
 * holds the applied skin, and BoughtShopItems holds the names of bought items as a string array.
 * shopItemToUse is both the item on display and the skin that Ball instances copy, so scrolling
 * changes it for them too. Start restores the saved index, hides every item except the current one
 * and places them above the character.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;

public class BShopHandler : MonoBehaviour
{

    public static BShopHandler instance;
    public List<BShopItem> shopItems;
    public int selectedItemIndex;
    public BShopItem shopItemToUse;
    public Text priceText;

    int neededCoins;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Without a saved index, shopItemToUse keeps the item assigned in the inspector, so that
        // reference must be set there.
        selectedItemIndex = 0;
        if (PlayerPrefs.HasKey("SelectedBallIndex"))
        {
            // A saved index must lie within shopItems; an index past the end throws here.
            selectedItemIndex = PlayerPrefs.GetInt("SelectedBallIndex");
            this.shopItemToUse = this.shopItems[selectedItemIndex];
        }
        for (int i = 0; i < this.shopItems.Count; i++)
        {
            this.shopItems[i].gameObject.SetActive(false);
        }

        this.shopItemToUse.gameObject.SetActive(true);

        SetShopItemPosition();
        UpdatePriceText();

        // When the IsBought key exists, OnApplyBought re-selects the item at the current index,
        // saves that index and refreshes the label.
        if (PlayerPrefs.HasKey("IsBought"))
        {
            OnApplyBought(selectedItemIndex);
        }
    }

    public void scrollRight()
    {
        // Example with 3 items: moving right from index 2 wraps to 0, and scrollLeft from 0 wraps
        // to 2.
        selectedItemIndex++;

        if (selectedItemIndex >= this.shopItems.Count)
            selectedItemIndex = 0;

        changeShopScale();

    }

    public void scrollLeft()
    {

        selectedItemIndex--;

        if (selectedItemIndex < 0)
            selectedItemIndex = this.shopItems.Count - 1;


        changeShopScale();

    }

    public void changeShopScale()
    {
        // These clamps send any out-of-range index, including a negative one, to 0 rather than
        // wrapping it.
        if (selectedItemIndex >= shopItems.Count)
            selectedItemIndex = 0;
        if (selectedItemIndex < 0)
            selectedItemIndex = 0;

        // The previous item is hidden before the reference changes, so only one item is visible at
        // a time.
        this.shopItemToUse.gameObject.SetActive(false);

        this.shopItemToUse = this.shopItems[selectedItemIndex];

        this.shopItemToUse.gameObject.SetActive(true);

        SetShopItemPosition();
        UpdatePriceText();
    }

    private void SetShopItemPosition()
    {

        for(int i= 0; i < shopItems.Count; i++)
        {
            // Every item goes to the same spot, x = 0 and 0.25 above the character's starting
            // height, so whichever item is active appears there.
            shopItems[i].gameObject.transform.position = new Vector2(0, 0.25f + Character.instance.originalPosition.y);
        }
    }

    private void UpdatePriceText()
    {
        // "APPLIED" is compared with the saved index, not with shopItemToUse. With no saved key,
        // item 0 reads as applied. A locked item shows the missing special points, so price 100
        // with 60 points shows "40".
        if (this.shopItemToUse.unlocked && GetSelectedBallIndex() != selectedItemIndex)
        {
            priceText.text = "APPLY";
            neededCoins = 0;
        }
        else if (GetSelectedBallIndex() == selectedItemIndex)
        {
            priceText.text = "APPLIED";
            neededCoins = 0;
        }
        else {
            if (ScoreHandler.instance.specialPoints >=this.shopItemToUse.price)
            {
                priceText.text = "BUY";
                neededCoins = 0;
            }
            else
            {
                this.neededCoins = this.shopItemToUse.price - ScoreHandler.instance.specialPoints;
                this.priceText.text = neededCoins.ToString();
            }
        }
    }

    /// <summary>
    /// The label is refreshed from the item's unlocked flag, which BShopItem.Buy sets before
    /// calling here; then the item's name is added to the bought list.
    /// </summary>
    public void UnlockShopItem(BShopItem shopItem)
    {
        this.UpdatePriceText();
        AddBoughtItemName(shopItem);
    }

    public void selcetCurrentShopBall()
    {
        this.shopItemToUse = this.shopItems[selectedItemIndex];
        this.SaveSelectedItem();
        this.UpdatePriceText();
    }

    public int GetSelectedBallIndex()
    {
        // The index is read from PlayerPrefs on every call rather than cached, so it reflects
        // SaveSelectedItem at once.
        return PlayerPrefs.GetInt("SelectedBallIndex");
    }

    private void SaveSelectedItem()
    {
        PlayerPrefs.SetInt("SelectedBallIndex", selectedItemIndex);
    }

    public List<string> GetBoughtItemsNames()
    {
        return PlayerPrefsExtend.GetStringArray("BoughtShopItems").ToList();
    }

    private void AddBoughtItemName(BShopItem shopItem)
    {
        List<string> boughtItems = new List<string>();
        // Saved names are loaded only if the key exists; buying the same item twice adds its name
        // twice.
        if (PlayerPrefs.HasKey("BoughtShopItems"))
            boughtItems = PlayerPrefsExtend.GetStringArray("BoughtShopItems").ToList();

        boughtItems.Add(shopItem.gameObject.name);
        PlayerPrefsExtend.SetStringArray("BoughtShopItems", boughtItems.ToArray());
    }

    public void OnApplyBought(int shopItemId)
    {
        this.selcetCurrentShopBall();
    }

    /// <summary>
    /// Hides the shop: its camera stops rendering and the shop balls are hidden.
    /// BGUIManager.ShowShopGUI shows them again.
    /// </summary>
    public void Deactivate()
    {
        BShopCamera.instance.CameraActive(false);
        ShopBallsContainer.instance.gameObject.SetActive(false);
    }
}
