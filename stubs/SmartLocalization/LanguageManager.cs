// Replacement for SmartLocalization's LanguageManager: loads the project's key=value language files (Languages/<code>.txt beside the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    // Lives on its own "LanguageManager" object that survives scene loads, as the library's singleton does.
    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        // FrameDriver.Reset destroys the object (not its components), so both are checked.
        public static bool HasInstance { get { return instance != null && instance.gameObject != null; } }

        public static LanguageManager Instance
        {
            get
            {
                if (!HasInstance)
                {
                    GameObject go = new GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<LanguageManager>();
                }
                return instance;
            }
        }

        static string FileOf(string languageCode)
        {
            return Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt");
        }

        // The system language if a file holds it, else null.
        public SmartCultureInfo GetSupportedSystemLanguage()
        {
            string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return File.Exists(FileOf(code)) ? new SmartCultureInfo(code) : null;
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo) { ChangeLanguage(cultureInfo.languageCode); }

        // Loads the language's texts and raises OnChangeLanguage; an unknown code logs an error and keeps the current texts.
        public void ChangeLanguage(string languageCode)
        {
            string file = string.IsNullOrEmpty(languageCode) ? null : FileOf(languageCode);
            if (file == null || !File.Exists(file))
            {
                Debug.LogError("LanguageManager: the language " + languageCode + " is not supported");
                return;
            }
            texts.Clear();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            OnChangeLanguage?.Invoke(this);
        }

        // The text of the key in the loaded language, or null.
        public string GetTextValue(string key) { return texts.TryGetValue(key, out string value) ? value : null; }
    }
}
