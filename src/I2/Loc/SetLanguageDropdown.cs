/*
 * Fills a UI Dropdown with all language names each time the component is enabled, selects the
 * current language, and then sets the current language to whichever option is picked. If no
 * sources are present they are loaded first, so the list is not empty just because nothing was
 * loaded yet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
    public class SetLanguageDropdown : MonoBehaviour
    {
        void OnEnable()
        {
            var dropdown = GetComponent<Dropdown>();
            if (dropdown == null)
                return;

            string LanguageName = LocalizationManager.CurrentLanguage;

            if (LocalizationManager.Sources.Count == 0)
                LocalizationManager.UpdateSources();

            var languages = LocalizationManager.GetAllLanguages(true);
            dropdown.ClearOptions();
            dropdown.AddOptions(languages);
            // IndexOf gives -1 when the current language is not in the list. OnValueChanged treats
            // a negative index as 0.
            dropdown.value = languages.IndexOf(LanguageName);
            // Removing the listener before adding it keeps repeated enables from stacking
            // duplicate listeners.
            dropdown.onValueChanged.RemoveListener(OnValueChanged);
            dropdown.onValueChanged.AddListener(OnValueChanged);
        }

        void OnValueChanged(int index)
        {
            var dropdown = GetComponent<Dropdown>();
            if (index < 0) 
            {
                index = 0;
                dropdown.value = index;
            }

            // The option text is the language name itself, because the options were filled
            // straight from GetAllLanguages.
            LocalizationManager.CurrentLanguage = dropdown.options[index].text;
        }
    }
}
