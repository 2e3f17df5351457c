using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
    public class SetLanguageDropdown : MonoBehaviour
    {
        void OnEnable()
        {
            var text = GetComponent<Dropdown>();
            if (text == null)
                return;

            string LanguageName = LocalizationManager.CurrentLanguage;

            // Sources are loaded first when none exist, so the language list is not empty.
            if (LocalizationManager.Sources.Count == 0)
                LocalizationManager.UpdateSources();

            var languages = LocalizationManager.GetAllLanguages(true);
            text.ClearOptions();
            text.AddOptions(languages);
            // IndexOf gives -1 when the current language is not in the list.
            text.value = languages.IndexOf(LanguageName);
            // Removing before adding keeps repeated enables from registering the handler twice.
            // The handler is added after the value is set.
            text.onValueChanged.RemoveListener(OnValueChanged);
            text.onValueChanged.AddListener(OnValueChanged);
        }

        void OnValueChanged(int index)
        {
            var text = GetComponent<Dropdown>();
            // A negative index falls back to the first option.
            if (index < 0) 
            {
                index = 0;
                text.value = index;
            }

            // The option text is the language name itself, so options keep the order returned by
            // GetAllLanguages.
            LocalizationManager.CurrentLanguage = text.options[index].text;
        }
    }
}
