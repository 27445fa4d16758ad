/*
 * Cycles the localized language every three seconds, starting three seconds after Start; it wraps
 * past the last language and falls back to the first when the current one isn't listed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
    public class ToggleLanguage : MonoBehaviour
    {
        void Start()
        {
            Invoke("NextLanguage", 3);
        }
        void NextLanguage()
        {
            List<string> languages = LocalizationManager.GetAllLanguages(true);
            int languageIdx = languages.IndexOf(LocalizationManager.CurrentLanguage);
            if (languageIdx < 0)
                languageIdx = 0;
            else
                languageIdx = (languageIdx + 1) % languages.Count;
            LocalizationManager.CurrentLanguage = languages[languageIdx];

            Invoke("NextLanguage", 3);
        }
    }
}
