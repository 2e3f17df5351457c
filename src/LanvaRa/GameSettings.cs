/*
 * Stores user preferences through ES2, one key per setting from Constants.Settings, all in the
 * same DefaultSettings store. Nothing is cached: each getter checks whether its key exists and
 * then loads it, or returns a default when it is missing, so every read goes to storage. Each
 * setter saves at once. Only the big-card and time-moves setters also raise an event afterwards,
 * so listeners such as BoardManager can react to those two changes.
 */
using System;

namespace LanvaRa
{
    public static class GameSettings
    {
        /// <summary>
        /// This is raised by the IsTimeMovesOn setter on every assignment, even when the stored
        /// value does not change.
        /// </summary>
        public static event Action OnTimeMovesChanged;
        /// <summary>
        /// This is raised by the IsBigCardsOn setter on every assignment. BoardManager subscribes
        /// to it so it can re-skin the cards that already exist.
        /// </summary>
        public static event Action OnBigCardChanged;

        public static bool IsFirstLoad
        {
            // The default is true when the key has never been saved, so the value stays true until
            // something writes false.
            get { return ES2.Exists(Constants.Settings.FirstLoad, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.FirstLoad, Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, Constants.Settings.FirstLoad, Constants.Settings.DefaultSettings); }
        }

        public static int SuitsNumber
        {
            // The default is one suit when nothing has been saved. The setter stores any int
            // without a range check.
            get { return ES2.Exists(Constants.Settings.SuitsNumber, Constants.Settings.DefaultSettings) ? ES2.Load<int>(Constants.Settings.SuitsNumber, Constants.Settings.DefaultSettings) : 1; }
            set { ES2.Save(value, Constants.Settings.SuitsNumber, Constants.Settings.DefaultSettings); }
        }

        public static bool IsUnrestrictedDealOn
        {
            get { return ES2.Exists(Constants.Settings.UnrestrictedDealOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.UnrestrictedDealOn, Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, Constants.Settings.UnrestrictedDealOn, Constants.Settings.DefaultSettings); }
        }

        public static bool IsUnrestrictedUndoOn
        {
            get { return ES2.Exists(Constants.Settings.UnrestrictedUndoOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.UnrestrictedUndoOn, Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, Constants.Settings.UnrestrictedUndoOn, Constants.Settings.DefaultSettings); }
        }

        public static bool IsAutoHintOn
        {
            get { return ES2.Exists(Constants.Settings.AutoHintOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.AutoHintOn, Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, Constants.Settings.AutoHintOn, Constants.Settings.DefaultSettings); }
        }

        public static bool IsSoundOn
        {
            // This follows the same pattern as the other flags: it is true until a false value has
            // been saved.
            get { return ES2.Exists(Constants.Settings.SoundOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.SoundOn, Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, Constants.Settings.SoundOn, Constants.Settings.DefaultSettings); }
        }

        public static bool IsBigCardsOn
        {
            get { return ES2.Exists(Constants.Settings.BigCardsOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.BigCardsOn, Constants.Settings.DefaultSettings) : true; }
            set
            {
                // The value is saved before the event is raised, so a handler that reads
                // IsBigCardsOn, as BoardManager's does, sees the new value.
                ES2.Save(value, Constants.Settings.BigCardsOn, Constants.Settings.DefaultSettings);

                // The null check lets the setter run when nobody has subscribed, without throwing
                // NullReferenceException.
                if (OnBigCardChanged != null)
                {
                    OnBigCardChanged();
                }
            }
        }

        public static bool IsHighlightCardsOn
        {
            get { return ES2.Exists(Constants.Settings.HighlightCardsOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.HighlightCardsOn, Constants.Settings.DefaultSettings) : true; }
            set { ES2.Save(value, Constants.Settings.HighlightCardsOn, Constants.Settings.DefaultSettings); }
        }

        public static bool IsTimeMovesOn
        {
            get { return ES2.Exists(Constants.Settings.TimeMovesOn, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.TimeMovesOn, Constants.Settings.DefaultSettings) : true; }
            set
            {
                // The value is saved first for the same reason as in IsBigCardsOn: handlers of
                // OnTimeMovesChanged that read the property get the new value.
                ES2.Save(value, Constants.Settings.TimeMovesOn, Constants.Settings.DefaultSettings);

                if (OnTimeMovesChanged != null)
                {
                    OnTimeMovesChanged();
                }
            }
        }

        public static bool HasPromptedForPushRegistration
        {
            // This is the only setting here whose default is false when the key is missing.
            get { return ES2.Exists(Constants.Settings.PromptedPushRegistration, Constants.Settings.DefaultSettings) ? ES2.Load<bool>(Constants.Settings.PromptedPushRegistration, Constants.Settings.DefaultSettings) : false; }
            set { ES2.Save(value, Constants.Settings.PromptedPushRegistration, Constants.Settings.DefaultSettings); }
        }
    }
}
