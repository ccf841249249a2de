/*
 * Holds store URLs set in the inspector; rateGame opens androidAppStoreUrl through
 * Application.OpenURL.
 */
using UnityEngine;

public class RateManager : MonoBehaviour
{
    public static RateManager instance;
    public string androidAppStoreUrl;
    public string iOSAppStoreUrl;

    private void Awake()
    {
        instance = this;
    }

    public void rateGame()
    {
        Application.OpenURL(androidAppStoreUrl);
    }
}
