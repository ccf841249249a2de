/*
 * Returns from the language panel to the home panel by swapping which one is active.
 */
using UnityEngine;

public class LanguageViewPanel : MonoBehaviour
{
    public void OnBack()
    {
        UIManager1.instance.panelHome.SetActive(true);
        gameObject.SetActive(false);
    }
}
