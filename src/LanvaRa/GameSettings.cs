using System;

namespace LanvaRa
{
    /// <summary>
    /// Player settings stored with Easy Save 2 in Constants.Settings.DefaultSettings; each getter
    /// reads storage on every call and returns a default when the key is absent.
    /// </summary>
    public static class GameSettings
    {
        public static event Action OnTimeMovesChanged;
        public static event Action OnBigCardChanged;

        public static bool IsFirstLoad
        {
            // Defaults to true until saved, so a fresh install reports first load.
            get { return ES2.Exists("FirstLoad", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("FirstLoad", Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, "FirstLoad", Constants.Settings.DefaultSettings); }
        }

        public static int SuitsNumber
        {
            // Defaults to 1 suit.
            get { return ES2.Exists("SuitsNumber", Constants.Settings.DefaultSettings) ? ES2.Load<int>("SuitsNumber", Constants.Settings.DefaultSettings) : 1; }
            set { ES2.Save(value, "SuitsNumber", Constants.Settings.DefaultSettings); }
        }

        public static bool IsUnrestrictedDealOn
        {
            get { return ES2.Exists("UnrestrictedDealOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("UnrestrictedDealOn", Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, "UnrestrictedDealOn", Constants.Settings.DefaultSettings); }
        }

        public static bool IsUnrestrictedUndoOn
        {
            get { return ES2.Exists("UnrestrictedUndoOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("UnrestrictedUndoOn", Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, "UnrestrictedUndoOn", Constants.Settings.DefaultSettings); }
        }

        public static bool IsAutoHintOn
        {
            get { return ES2.Exists("AutoHintOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("AutoHintOn", Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, "AutoHintOn", Constants.Settings.DefaultSettings); }
        }

        public static bool IsSoundOn
        {
            get { return ES2.Exists("SoundOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("SoundOn", Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, "SoundOn", Constants.Settings.DefaultSettings); }
        }

        public static bool IsBigCardsOn
        {
            get { return ES2.Exists("BigCardsOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("BigCardsOn", Constants.Settings.DefaultSettings) : true; }
            // The event fires on every set, even when the value is unchanged, after saving so
            // handlers read the new value.
            set
            {
                ES2.Save(value, "BigCardsOn", Constants.Settings.DefaultSettings);

                if (OnBigCardChanged != null)
                {
                    OnBigCardChanged();
                }
            }
        }

        public static bool IsHighlightCardsOn
        {
            get { return ES2.Exists("HighlightCardsOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("HighlightCardsOn", Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, "HighlightCardsOn", Constants.Settings.DefaultSettings); }
        }

        public static bool IsTimeMovesOn
        {
            get { return ES2.Exists("TimeMovesOn", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("TimeMovesOn", Constants.Settings.DefaultSettings) : true; }
            // Fires after saving on every set, even when unchanged.
            set
            {
                ES2.Save(value, "TimeMovesOn", Constants.Settings.DefaultSettings);

                if (OnTimeMovesChanged != null)
                {
                    OnTimeMovesChanged();
                }
            }
        }

        public static bool HasPromptedForPushRegistration
        {
            // Unlike the other flags this defaults to false.
            get { return ES2.Exists("PromptedPushRegistration", Constants.Settings.DefaultSettings) ? ES2.Load<bool>("PromptedPushRegistration", Constants.Settings.DefaultSettings) : false; }
            set { ES2.Save(value, "PromptedPushRegistration", Constants.Settings.DefaultSettings); }
        }
    }
}
