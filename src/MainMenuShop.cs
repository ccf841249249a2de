/*
 * Runs the shop page. Start connects five buy buttons to Service payment calls, the code button to
 * Service.CallCdkey and the exit button to MainMenuController.ExitShop. It then shows Buy1Btn only
 * while record 0 is still 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuShop : MonoBehaviour
{
    private Service service;
    private MainMenuController MenuController;
    
    public Button Buy1Btn;
    public Button Buy2Btn;
    public Button Buy3Btn;
    public Button Buy4Btn;
    public Button Buy5Btn;
    public Button CdkeyBtn;
    public Button ExitBtn;
    // Start is called before the first frame update
    void Start()
    {
        // Service and MainMenuController must both sit on the object named Main Camera.
        GameObject mainCamera = GameObject.Find("Main Camera");
        service = mainCamera.GetComponent<Service>();
        MenuController = mainCamera.GetComponent<MainMenuController>();
        Buy1Btn.onClick.AddListener(() =>
        {
            BuyShop1();
        });
        Buy2Btn.onClick.AddListener(() =>
        {
            BuyShop2();
        });
        Buy3Btn.onClick.AddListener(() =>
        {
            BuyShop3();
        });
        Buy4Btn.onClick.AddListener(() =>
        {
            BuyShop4();
        });
        Buy5Btn.onClick.AddListener(() =>
        {
            BuyShop5();
        });
        CdkeyBtn.onClick.AddListener(() =>
        {
            service.CallCdkey();
        });
        ExitBtn.onClick.AddListener(() =>
        {
            MenuController.ExitShop();
        });
        // Records are reloaded from PlayerPrefs when the page starts, and Buy1Btn's visibility is
        // set only here, not while the page stays open.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber",0,10);
        if(GlobalValue.TheRecordNumber[0]==0)
            Buy1Btn.gameObject.SetActive(true);	
        else
            Buy1Btn.gameObject.SetActive(false);	
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Each BuyShopN calls only the matching CallPayN, always with the argument 1.
    /// </summary>
    public void BuyShop1()
    {
        service.CallPay1(1);
    }
    public void BuyShop2()
    {
        service.CallPay2(1);
    }
    public void BuyShop3()
    {
        service.CallPay3(1);
    }
    public void BuyShop4()
    {
        service.CallPay4(1);
    }
    public void BuyShop5()
    {
        service.CallPay5(1);
    }
}
