/*
 * Fills a UI Dropdown with the translations of a list of terms, and rebuilds the options when the
 * localization manager raises its localize event or when the component is enabled. The event
 * handler is added in Start and removed in OnDestroy. OnLocalize skips the rebuild while the
 * component or its object is inactive, or while no language is set. Each rebuild replaces every
 * option in the order of _Terms, so option i always shows the translation of _Terms[i].
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/Localize Dropdown")]
    public class LocalizeDropdown : MonoBehaviour
    {
        public List<string> _Terms = new List<string>();

        //--[ Unity Functions ]--------------------

        public void Start()
        {
            LocalizationManager.OnLocalizeEvent += OnLocalize;
            OnLocalize();
        }

        public void OnDestroy()
        {
            // Unsubscribing keeps the static event from calling into a destroyed component.
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        void OnEnable()
        {
            // Catches language changes made while the object was inactive, because OnLocalize
            // ignores events at that time.
            OnLocalize();
        }

        //--[ Localization ]----------------------
        public void OnLocalize()
        {
            if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
                return;

            // Update the labels only if there is a language set
            if (string.IsNullOrEmpty(LocalizationManager.CurrentLanguage))
                return;

            UpdateLocalization();
        }

        public void UpdateLocalization()
        {
            Dropdown dropdown = GetComponent<Dropdown>();
            if (dropdown == null) return;

            // An empty _Terms list leaves the dropdown with no options.
            dropdown.options.Clear();
            foreach (string Term in _Terms)
            {
                string Translation = LocalizationManager.GetTermTranslation(Term);
                dropdown.options.Add( new Dropdown.OptionData(Translation) );
            }

            // Updates the caption so the selected entry shows its new translation.
            dropdown.RefreshShownValue();
        }

    }

}
