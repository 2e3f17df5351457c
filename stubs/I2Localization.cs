// Stand-in for the I2 Localization plug-in: languages and terms from src/Resources/I2Languages.json, the current language (kept in the data folder for the next start), {[NAME]} params, the Localize component and OnLocalizeEvent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public class LanguageData
    {
        public string Name;
        public string Code;
    }

    // The table as read from I2Languages.json: each term holds one text per language, in the order of Languages.
    public class LanguageSource
    {
        public List<LanguageData> Languages = new List<LanguageData>();
        public Dictionary<string, List<string>> Terms = new Dictionary<string, List<string>>();
    }

    public static class LocalizationManager
    {
        public static List<LanguageSource> Sources = new List<LanguageSource>();
        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();
        public static event Action OnLocalizeEvent;

        private static readonly string[] RTLCodes = { "ar", "he", "fa", "ur" };

        private static string mCurrentLanguage;
        private static string mLanguageCode;
        private static bool mChangeCultureInfo;
        private static CultureInfo mOriginalCulture;
        private static CultureInfo mOriginalUICulture;

        static LocalizationManager()
        {
            Engine.OnReset += Reset;
        }

        private static void Reset()
        {
            if (mOriginalCulture != null)
            {
                Thread.CurrentThread.CurrentCulture = mOriginalCulture;
                Thread.CurrentThread.CurrentUICulture = mOriginalUICulture;
            }
            mOriginalCulture = null;
            mOriginalUICulture = null;
            mChangeCultureInfo = false;
            mCurrentLanguage = null;
            mLanguageCode = null;
            Sources.Clear();
            ParamManagers.Clear();
            OnLocalizeEvent = null;
        }

        public static string CurrentLanguage
        {
            get
            {
                InitializeIfNeeded();
                if (mCurrentLanguage == null && Sources.Count > 0 && Sources[0].Languages.Count > 0)
                    SetLanguageAndCode(FindLanguage(KeptLanguage(), false) ?? Sources[0].Languages[0]);
                return mCurrentLanguage;
            }
            set
            {
                InitializeIfNeeded();
                LanguageData language = FindLanguage(value, true);
                if (language != null && language.Name != mCurrentLanguage)
                {
                    KeepLanguage(language.Name);
                    SetLanguageAndCode(language);
                    LocalizeAll(true);
                }
            }
        }

        public static bool IsRight2Left
        {
            get { return Array.IndexOf(RTLCodes, mLanguageCode) >= 0; }
        }

        public static void UpdateSources()
        {
            Sources.Clear();
            TextAsset asset = Resources.Load<TextAsset>("I2Languages");
            if (asset != null)
                Sources.Add(JsonConvert.DeserializeObject<LanguageSource>(asset.text));
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            InitializeIfNeeded();
            // SkipDisabled is ignored here because the table has no way to mark a language
            // disabled; I2 leaves disabled languages out when it is true.
            var languages = new List<string>();
            foreach (LanguageSource source in Sources)
                foreach (LanguageData language in source.Languages)
                    if (!languages.Contains(language.Name))
                        languages.Add(language.Name);
            return languages;
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            if (Initialize)
                InitializeIfNeeded();
            return FindLanguage(Language, AllowDiscartingRegion) != null;
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTermTranslation(Term, IsRight2Left, 0, false);
        }

        // No language of the table is right-to-left, so the RTL arguments change nothing here.
        public static string GetTermTranslation(string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreRTLnumbers)
        {
            string language = CurrentLanguage;
            if (Term == null)
                return null;
            foreach (LanguageSource source in Sources)
            {
                List<string> texts;
                int index = source.Languages.FindIndex(l => l.Name == language);
                if (index >= 0 && source.Terms.TryGetValue(Term, out texts) && index < texts.Count)
                    return texts[index];
            }
            return null;
        }

        public static void ApplyLocalizationParams(ref string translation, ILocalizationParamsManager localParams)
        {
            if (translation == null)
                return;
            int start = translation.IndexOf("{[", StringComparison.Ordinal);
            while (start >= 0)
            {
                int end = translation.IndexOf("]}", start + 2, StringComparison.Ordinal);
                if (end < 0)
                    break;
                string name = translation.Substring(start + 2, end - start - 2);
                string value = localParams != null ? localParams.GetParameterValue(name) : null;
                for (int i = 0; value == null && i < ParamManagers.Count; i++)
                    value = ParamManagers[i].GetParameterValue(name);
                if (value != null)
                {
                    translation = translation.Substring(0, start) + value + translation.Substring(end + 2);
                    start = translation.IndexOf("{[", start + value.Length, StringComparison.Ordinal);
                }
                else
                {
                    start = translation.IndexOf("{[", end + 2, StringComparison.Ordinal);
                }
            }
        }

        public static void LocalizeAll(bool Force = false)
        {
            foreach (Localize localize in Object.FindObjectsOfType<Localize>())
                localize.OnLocalize(true);
            if (OnLocalizeEvent != null)
                OnLocalizeEvent();
        }

        public static void EnableChangingCultureInfo(bool bEnable)
        {
            if (bEnable && !mChangeCultureInfo)
            {
                if (mOriginalCulture == null)
                {
                    mOriginalCulture = Thread.CurrentThread.CurrentCulture;
                    mOriginalUICulture = Thread.CurrentThread.CurrentUICulture;
                }
                if (CurrentLanguage != null)
                    SetCurrentCultureInfo();
            }
            mChangeCultureInfo = bEnable;
        }

        private static void InitializeIfNeeded()
        {
            if (Sources.Count == 0)
                UpdateSources();
        }

        // The chosen language is kept on the device, in the app's data folder, for the next start.
        private static string KeptLanguagePath
        {
            get { return Path.Combine(Application.persistentDataPath, "Language"); }
        }

        private static string KeptLanguage()
        {
            // I2 keeps the chosen language in PlayerPrefs, while this stub reads it from a file.
            return File.Exists(KeptLanguagePath) ? File.ReadAllText(KeptLanguagePath) : null;
        }

        private static void KeepLanguage(string name)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(KeptLanguagePath, name);
        }

        private static void SetLanguageAndCode(LanguageData language)
        {
            mCurrentLanguage = language.Name;
            mLanguageCode = language.Code;
            if (mChangeCultureInfo)
                SetCurrentCultureInfo();
        }

        private static void SetCurrentCultureInfo()
        {
            CultureInfo culture = CultureInfo.CreateSpecificCulture(mLanguageCode);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        // A name such as "English (Canada)" matches "English" when the region may be dropped.
        private static LanguageData FindLanguage(string name, bool allowDiscartingRegion)
        {
            if (name == null)
                return null;
            foreach (LanguageSource source in Sources)
            {
                LanguageData found = source.Languages.Find(l => l.Name == name);
                if (found == null && allowDiscartingRegion)
                    found = source.Languages.Find(l => WithoutRegion(l.Name) == WithoutRegion(name));
                if (found != null)
                    return found;
            }
            return null;
        }

        private static string WithoutRegion(string name)
        {
            int index = name.IndexOf(" (", StringComparison.Ordinal);
            return index < 0 ? name : name.Substring(0, index);
        }
    }

    public class Localize : MonoBehaviour
    {
        public string Term;

        void OnEnable()
        {
            OnLocalize();
        }

        void Start()
        {
            OnLocalize();
        }

        public void OnLocalize(bool Force = false)
        {
            if (!Force && (!enabled || !gameObject.activeInHierarchy))
                return;
            // Only a TextMeshProUGUI on the same object is localized in this stub; I2's Localize
            // component also drives other targets, such as Unity UI Text.
            TextMeshProUGUI label = GetComponent<TextMeshProUGUI>();
            string translation = LocalizationManager.GetTermTranslation(Term);
            if (label == null || translation == null)
                return;
            LocalizationManager.ApplyLocalizationParams(ref translation, GetComponent<ILocalizationParamsManager>());
            label.text = translation;
        }
    }
}
