/*
 * Wraps a term so it turns into its current translation wherever a string is expected, and so a
 * plain term string turns into one of these. Each conversion to string does a fresh lookup and
 * then applies localization parameters, so the text follows the current language.
 */
using System;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;
        public bool mRTL_IgnoreArabicFix;
        public int mRTL_MaxLineLength;
        public bool mRTL_ConvertNumbers;

        public static implicit operator string (LocalizedString s) { return s.ToString(); }
        /// <summary>
        /// Only the term is set and the flags keep their defaults. Through ToString's negations
        /// this means the RTL fix is on, the line length is 0 and the fourth lookup argument is
        /// true.
        /// </summary>
        public static implicit operator LocalizedString(string term) { return new LocalizedString() { mTerm = term }; }

        public override string ToString()
        {
            string translation = LocalizationManager.GetTermTranslation(mTerm, !mRTL_IgnoreArabicFix, mRTL_MaxLineLength, !mRTL_ConvertNumbers);
            LocalizationManager.ApplyLocalizationParams(ref translation, null);
            return translation;
        }
    }
}
