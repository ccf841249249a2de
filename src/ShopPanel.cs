/*
 * Shows the shop and credits apples when an item is clicked, adding 500, 1100, 3000 or 5000 for
 * items one to four straight to GlobalValue.Apple.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour
{
    public static ShopPanel instance;

    public GameObject Item1;
    public GameObject Item2;
    public GameObject Item3;
    public GameObject Item4;
    
    public UILabel ShopTittle;

    void OnEnable()
    {
        // Only the first shop to be enabled becomes the instance; later enables leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }

        ShopTittle.text = DataManager.shop;
    }

    void Start()
    {
    }

    void Update()
    {
        // Escape returns to home only while the shop is visible.
        if (Input.GetKeyDown(KeyCode.Escape) && UIManager1.instance.panelShop.gameObject.activeSelf)
        {
            OnBack();
        }
    }

    public void OnBack()
    {
        UIManager1.instance.panelHome.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnItem1Click()
    {
        GlobalValue.Apple += 500;
    }

    public void OnItem2Click()
    {
        GlobalValue.Apple += 1100;
    }

    public void OnItem3Click()
    {
        GlobalValue.Apple += 3000;
    }

    public void OnItem4Click()
    {
        GlobalValue.Apple += 5000;
    }
}
