/*
 * Connects the SmartLocalization LanguageManager with DataManager: on start it selects the stored
 * language, and its OnChangeLanguage handler copies six localized UI strings into DataManager's
 * static fields for other scripts to read. ChangeLangue is the entry point for switching
 * languages; it saves the code through DataManager and asks the library to switch, whose
 * OnChangeLanguage event the handler here listens to.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

namespace SmartLocalization
{
    public class MyLanguageManager : MonoBehaviour
    {
        static LanguageManager langManager;
        string welcomeMessage;
        string localizeString;
        void Awake()
        {
            langManager = LanguageManager.Instance;
            SmartCultureInfo systemLanguage = langManager.GetSupportedSystemLanguage();
            // A supported system language is applied first but is then replaced by the stored
            // DataManager language below.
            if (systemLanguage != null)
            {
                langManager.ChangeLanguage(systemLanguage);
            }
            LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
            langManager.ChangeLanguage(global::DataManager.currentLanguage);
            ChangeLangue(global::DataManager.currentLanguage);
        }
        void Update()
        {
        }
        void OnEnable()
        {
            // Re-adds the handler that OnDisable removed; removing first keeps Awake's one.
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
        }
        void OnDisable()
        {
            // Only unsubscribes while a LanguageManager instance still exists.
            if (LanguageManager.HasInstance)
            {
                langManager.OnChangeLanguage -= OnChangeLanguage;
            }
         }
        /// <summary>
        /// Relies on langManager set in Awake, so it must not be called before this component has
        /// awoken.
        /// </summary>
        public static void ChangeLangue(string language)
        {
            global::DataManager.currentLanguage = language;
            
            langManager.ChangeLanguage(language);
           
        }
            void OnChangeLanguage(LanguageManager thisLangManager)
        {
            
            global::DataManager.hero = thisLangManager.GetTextValue("Stick.Hero");
            
            global::DataManager.shop = thisLangManager.GetTextValue("Stick.Shop");
            
            global::DataManager.scoreTittle = thisLangManager.GetTextValue("Stick.Score");

            global::DataManager.best = thisLangManager.GetTextValue("Stick.Best");

            global::DataManager.gameOver = thisLangManager.GetTextValue("Stick.GameOver");

            global::DataManager.buy = thisLangManager.GetTextValue("Stick.Buy");

        }
    }
}
