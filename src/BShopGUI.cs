/*
 * Runs the shop screen. Each frame it shows the price of the item BShopHandler holds in
 * shopItemToUse, and it shows either the unlock button or the play button depending on whether
 * that item is unlocked. Unlocking takes special points through ScoreHandler and then calls Buy on
 * the item. Play and Back both return to the main menu and deactivate the shop handler. Start
 * hides both buttons, and the first Update then shows the one that fits.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class BShopGUI : MonoBehaviour
{
    public static BShopGUI instance;
    public Text selectedItemText;
    public Text selectedItemPriceText;
    public GameObject unlockButton;
    public GameObject ShopVideoBtn;
    public GameObject playButton;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // The video button is shown only when GlobalValue.VideoAppear is exactly 1; any other
        // value hides it.
        if(GlobalValue.VideoAppear == 1)
            ShopVideoBtn.SetActive(true);
        else
             ShopVideoBtn.SetActive(false);
        unlockButton.SetActive(false);
        playButton.SetActive(false);
    }
    void Update()
    {
        selectedItemPriceText.text = string.Empty + BShopHandler.instance.shopItemToUse.price;
        if (BShopHandler.instance.shopItemToUse.unlocked)
        {
            // Each button is switched only when its state is wrong, so SetActive is not called on
            // every frame.
            if (unlockButton.activeSelf)
            {
                unlockButton.SetActive(false);
            }
            if (!playButton.activeSelf)
            {
                playButton.SetActive(true);
            }
        }
        else if (!BShopHandler.instance.shopItemToUse.unlocked)
        {
            if (playButton.activeSelf)
            {
                playButton.SetActive(false);
            }
            if (!unlockButton.activeSelf)
            {
                unlockButton.SetActive(true);
            }
        }
    }
    public void OnBackButtonClick()
    {
        BGUIManager.instance.ShowMainMenuGUI();
        BShopHandler.instance.Deactivate();
        // Back puts the applied skin back in place of the browsed one.
        BShopHandler.instance.selectedItemIndex = BShopHandler.instance.GetSelectedBallIndex();
        BShopHandler.instance.changeShopScale();
    }
    public void onUnlockButtonClick()
    {
        // The price is paid in special points; a price equal to them is enough to buy.
        if (BShopHandler.instance.shopItemToUse.price <= ScoreHandler.instance.specialPoints)
        {
            // The price is taken off by passing its negative; when the points are short, the click
            // does nothing.
            ScoreHandler.instance.increaseSpecialPoints(-BShopHandler.instance.shopItemToUse.price);
            BShopHandler.instance.shopItemToUse.Buy();
        }
    }
    public void onPlayButtonClick()
    {
        BGUIManager.instance.ShowMainMenuGUI();
        BShopHandler.instance.Deactivate();
        // Unlike Back, Play does not reset selectedItemIndex and ends with selcetCurrentShopBall.
        BShopHandler.instance.selcetCurrentShopBall();
    }
}
