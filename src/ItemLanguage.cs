/*
 * Button that switches localization to its enum's name, then shows the home panel and hides the
 * language panel.
 */
using UnityEngine;

public class ItemLanguage : MonoBehaviour
{
    public DataManager.Language myLanguage;
    public void OnClick()
    {
        SmartLocalization.MyLanguageManager.ChangeLangue(myLanguage.ToString());
        UIManager1.instance.panelHome.SetActive(true);
        UIManager1.instance.Lang.gameObject.SetActive(false);
    }
}
