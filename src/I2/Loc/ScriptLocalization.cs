/*
 * Gives code static access to translations. The four Get overloads pass their arguments on to the
 * localization manager's term lookup, and each property returns the translation of the term
 * spelled the same as the property's own name.
 */
using UnityEngine;

namespace I2.Loc
{
    // Makes it easier to access translations from code
    public static class ScriptLocalization
    {
        /// <summary>
        /// Applies the RTL fix only when the current language is right-to-left, and passes 0 and
        /// false for the remaining lookup arguments.
        /// </summary>
        public static string     Get( string Term )										{ return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false); }
        /// <summary>
        /// Works like the one-argument form, except the caller decides whether the RTL fix is
        /// applied.
        /// </summary>
        public static string     Get( string Term, bool FixForRTL )                     { return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false); }
        public static string     Get( string Term, bool FixForRTL, int maxLineLengthForRTL )                     { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false); }
        /// <summary>
        /// The full form passes every argument through unchanged.
        /// </summary>
        public static string     Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers); }

        /// <summary>
        /// Every property below calls the one-argument Get on each read and caches nothing, so the
        /// text follows the current language and its direction. The term strings are plain
        /// literals, so a misspelled one is not caught at compile time.
        /// </summary>
        public static string ACHIEVEMENTS_LABEL
        {
            get { return Get ("ACHIEVEMENTS_LABEL"); }
        } 
        public static string ALERT_TITLE
        {
            get { return Get ("ALERT_TITLE"); }
        } 
        public static string AUTOHINT_LABEL
        {
            get { return Get ("AUTOHINT_LABEL"); }
        } 
        public static string BACKGROUND_LABEL
        {
            get { return Get ("BACKGROUND_LABEL"); }
        } 
        public static string BANNER_TEXT
        {
            get { return Get ("BANNER_TEXT"); }
        } 
        public static string BEST_LABEL
        {
            get { return Get ("BEST_LABEL"); }
        } 
        public static string BIG_CARDS_LABEL
        {
            get { return Get ("BIG_CARDS_LABEL"); }
        } 
        public static string CANCEL_BUTTON
        {
            get { return Get ("CANCEL_BUTTON"); }
        } 
        public static string CARD_BACKS_LABEL
        {
            get { return Get ("CARD_BACKS_LABEL"); }
        } 
        public static string CARD_FACES_LABEL
        {
            get { return Get ("CARD_FACES_LABEL"); }
        } 
        public static string CARD_HIGHLIGHTING_LABEL
        {
            get { return Get ("CARD_HIGHLIGHTING_LABEL"); }
        } 
        public static string COMMING_SOON_LABEL
        {
            get { return Get ("COMMING_SOON_LABEL"); }
        } 
        public static string CONGRATS_TITLE
        {
            get { return Get ("CONGRATS_TITLE"); }
        } 
        public static string CURRENT_LABEL
        {
            get { return Get ("CURRENT_LABEL"); }
        } 
        public static string DEAL_FOUR_SUITS_LABEL
        {
            get { return Get ("DEAL_FOUR_SUITS_LABEL"); }
        } 
        public static string DEAL_ONE_SUIT_LABEL
        {
            get { return Get ("DEAL_ONE_SUIT_LABEL"); }
        } 
        public static string DEAL_TWO_SUITS_LABEL
        {
            get { return Get ("DEAL_TWO_SUITS_LABEL"); }
        } 
        public static string DONE_BUTTON
        {
            get { return Get ("DONE_BUTTON"); }
        } 
        public static string FB_LIKE_BUTTON
        {
            get { return Get ("FB_LIKE_BUTTON"); }
        } 
        public static string FONT
        {
            get { return Get ("FONT"); }
        } 
        public static string GAME_MODE_LABEL
        {
            get { return Get ("GAME_MODE_LABEL"); }
        } 
        public static string HINT_BUTTON
        {
            get { return Get ("HINT_BUTTON"); }
        } 
        public static string HINT_DEAL_TEXT
        {
            get { return Get ("HINT_DEAL_TEXT"); }
        } 
        public static string HINT_MOVE_TEXT
        {
            get { return Get ("HINT_MOVE_TEXT"); }
        } 
        public static string HINT_MOVE_TO_EMPTY_TEXT
        {
            get { return Get ("HINT_MOVE_TO_EMPTY_TEXT"); }
        } 
        public static string HINT_NO_MOVES_TEXT
        {
            get { return Get ("HINT_NO_MOVES_TEXT"); }
        } 
        public static string HINT_UNREST_DEAL_TEXT
        {
            get { return Get ("HINT_UNREST_DEAL_TEXT"); }
        } 
        public static string INVITE_BUTTON
        {
            get { return Get ("INVITE_BUTTON"); }
        } 
        public static string INVITE_TEXT
        {
            get { return Get ("INVITE_TEXT"); }
        } 
        public static string LANGUAGE_LABEL
        {
            get { return Get ("LANGUAGE_LABEL"); }
        } 
        public static string LEADERBOARDS_LABEL
        {
            get { return Get ("LEADERBOARDS_LABEL"); }
        } 
        public static string LETS_PLAY_BUTTON
        {
            get { return Get ("LETS_PLAY_BUTTON"); }
        } 
        public static string LOADING_LABEL
        {
            get { return Get ("LOADING_LABEL"); }
        } 
        public static string MORE_GAMES_BUTTON
        {
            get { return Get ("MORE_GAMES_BUTTON"); }
        } 
        public static string MOVES_LABEL
        {
            get { return Get ("MOVES_LABEL"); }
        } 
        public static string NO_BUTTON
        {
            get { return Get ("NO_BUTTON"); }
        } 
        public static string NO_LOCALIZE
        {
            get { return Get ("NO_LOCALIZE"); }
        } 
        public static string ORIENTATION_LABEL
        {
            get { return Get ("ORIENTATION_LABEL"); }
        } 
        public static string PICKER_TITLE
        {
            get { return Get ("PICKER_TITLE"); }
        } 
        public static string PLAY_BUTTON
        {
            get { return Get ("PLAY_BUTTON"); }
        } 
        public static string PRIVACY_BUTTON
        {
            get { return Get ("PRIVACY_BUTTON"); }
        } 
        public static string QUIT_BODY
        {
            get { return Get ("QUIT_BODY"); }
        } 
        public static string QUIT_TITLE
        {
            get { return Get ("QUIT_TITLE"); }
        } 
        public static string RANDOM_SHUFFLE_BUTTON
        {
            get { return Get ("RANDOM_SHUFFLE_BUTTON"); }
        } 
        public static string RATE_GAME_BUTTON
        {
            get { return Get ("RATE_GAME_BUTTON"); }
        } 
        public static string REMOVE_ADS_BUTTON
        {
            get { return Get ("REMOVE_ADS_BUTTON"); }
        } 
        public static string REPLAY_BUTTON
        {
            get { return Get ("REPLAY_BUTTON"); }
        } 
        public static string RESET_BUTTON
        {
            get { return Get ("RESET_BUTTON"); }
        } 
        public static string RESET_STATS_BODY
        {
            get { return Get ("RESET_STATS_BODY"); }
        } 
        public static string RESTART_BUTTON
        {
            get { return Get ("RESTART_BUTTON"); }
        } 
        public static string RESUME_BUTTON
        {
            get { return Get ("RESUME_BUTTON"); }
        } 
        public static string RIGHT_HAND_LABEL
        {
            get { return Get ("RIGHT_HAND_LABEL"); }
        } 
        public static string SCORE_LABEL
        {
            get { return Get ("SCORE_LABEL"); }
        } 
        public static string SCORING_BODY
        {
            get { return Get ("SCORING_BODY"); }
        } 
        public static string SCORING_TITLE
        {
            get { return Get ("SCORING_TITLE"); }
        } 
        public static string SECTION_APPEARANCE_TITLE
        {
            get { return Get ("SECTION_APPEARANCE_TITLE"); }
        } 
        public static string SECTION_GAME_CENTER_TITLE
        {
            get { return Get ("SECTION_GAME_CENTER_TITLE"); }
        } 
        public static string SECTION_GAME_CIRCLE_TITLE
        {
            get { return Get ("SECTION_GAME_CIRCLE_TITLE"); }
        } 
        public static string SECTION_GENERAL_TITLE
        {
            get { return Get ("SECTION_GENERAL_TITLE"); }
        } 
        public static string SECTION_INFO_TITLE
        {
            get { return Get ("SECTION_INFO_TITLE"); }
        } 
        public static string SECTION_PLAY_GAMES_TITLE
        {
            get { return Get ("SECTION_PLAY_GAMES_TITLE"); }
        } 
        public static string SECTION_RULES_TITLE
        {
            get { return Get ("SECTION_RULES_TITLE"); }
        } 
        public static string SECTION_SOCIAL_TITLE
        {
            get { return Get ("SECTION_SOCIAL_TITLE"); }
        } 
        public static string SETTINGS_BG_AZURE
        {
            get { return Get ("SETTINGS_BG_AZURE"); }
        } 
        public static string SETTINGS_BG_GREEN
        {
            get { return Get ("SETTINGS_BG_GREEN"); }
        } 
        public static string SETTINGS_BG_RED
        {
            get { return Get ("SETTINGS_BG_RED"); }
        } 
        public static string SETTINGS_BG_WOOD
        {
            get { return Get ("SETTINGS_BG_WOOD"); }
        } 
        public static string SETTINGS_BUTTON
        {
            get { return Get ("SETTINGS_BUTTON"); }
        } 
        public static string SETTINGS_CB_ABSTRACT
        {
            get { return Get ("SETTINGS_CB_ABSTRACT"); }
        } 
        public static string SETTINGS_CB_BLUE
        {
            get { return Get ("SETTINGS_CB_BLUE"); }
        } 
        public static string SETTINGS_CB_GOLDEN
        {
            get { return Get ("SETTINGS_CB_GOLDEN"); }
        } 
        public static string SETTINGS_CB_PURPLE
        {
            get { return Get ("SETTINGS_CB_PURPLE"); }
        } 
        public static string SETTINGS_CB_RED
        {
            get { return Get ("SETTINGS_CB_RED"); }
        } 
        public static string SETTINGS_CF_CUSTOM_CL
        {
            get { return Get ("SETTINGS_CF_CUSTOM_CL"); }
        } 
        public static string SETTINGS_CF_CUSTOM_MD
        {
            get { return Get ("SETTINGS_CF_CUSTOM_MD"); }
        } 
        public static string SETTINGS_CF_ENGLISH_CL
        {
            get { return Get ("SETTINGS_CF_ENGLISH_CL"); }
        } 
        public static string SETTINGS_CF_ENGLISH_MD
        {
            get { return Get ("SETTINGS_CF_ENGLISH_MD"); }
        } 
        public static string SETTINGS_CF_FRENCH_CL
        {
            get { return Get ("SETTINGS_CF_FRENCH_CL"); }
        } 
        public static string SETTINGS_CF_FRENCH_MD
        {
            get { return Get ("SETTINGS_CF_FRENCH_MD"); }
        } 
        public static string SETTINGS_CF_SIMPLIFIED
        {
            get { return Get ("SETTINGS_CF_SIMPLIFIED"); }
        } 
        public static string SETTINGS_LN_ENGLISH
        {
            get { return Get ("SETTINGS_LN_ENGLISH"); }
        } 
        public static string SETTINGS_LN_FRENCH
        {
            get { return Get ("SETTINGS_LN_FRENCH"); }
        } 
        public static string SETTINGS_LN_GERMAN
        {
            get { return Get ("SETTINGS_LN_GERMAN"); }
        } 
        public static string SETTINGS_LN_ITALIAN
        {
            get { return Get ("SETTINGS_LN_ITALIAN"); }
        } 
        public static string SETTINGS_LN_PORTUGUESE
        {
            get { return Get ("SETTINGS_LN_PORTUGUESE"); }
        } 
        public static string SETTINGS_LN_RUSSIAN
        {
            get { return Get ("SETTINGS_LN_RUSSIAN"); }
        } 
        public static string SETTINGS_LN_SPANISH
        {
            get { return Get ("SETTINGS_LN_SPANISH"); }
        } 
        public static string SETTINGS_OR_AUTO
        {
            get { return Get ("SETTINGS_OR_AUTO"); }
        } 
        public static string SETTINGS_OR_LANDSCAPE
        {
            get { return Get ("SETTINGS_OR_LANDSCAPE"); }
        } 
        public static string SETTINGS_OR_PORTRAIT
        {
            get { return Get ("SETTINGS_OR_PORTRAIT"); }
        } 
        public static string SETTINGS_TITLE
        {
            get { return Get ("SETTINGS_TITLE"); }
        } 
        public static string SHARE_BUTTON
        {
            get { return Get ("SHARE_BUTTON"); }
        } 
        public static string SHARE_TEXT
        {
            get { return Get ("SHARE_TEXT"); }
        } 
        public static string SOUNDS_LABEL
        {
            get { return Get ("SOUNDS_LABEL"); }
        } 
        public static string STATISTICS_BUTTON
        {
            get { return Get ("STATISTICS_BUTTON"); }
        } 
        public static string STATISTICS_TITLE
        {
            get { return Get ("STATISTICS_TITLE"); }
        } 
        public static string STATS_AVERAGE_MOVES_LABEL
        {
            get { return Get ("STATS_AVERAGE_MOVES_LABEL"); }
        } 
        public static string STATS_AVERAGE_SCORE_LABEL
        {
            get { return Get ("STATS_AVERAGE_SCORE_LABEL"); }
        } 
        public static string STATS_AVERAGE_TIME_LABEL
        {
            get { return Get ("STATS_AVERAGE_TIME_LABEL"); }
        } 
        public static string STATS_BEST_STREAK_LABEL
        {
            get { return Get ("STATS_BEST_STREAK_LABEL"); }
        } 
        public static string STATS_BEST_TIME_LABEL
        {
            get { return Get ("STATS_BEST_TIME_LABEL"); }
        } 
        public static string STATS_CURRENT_STREAK_LABEL
        {
            get { return Get ("STATS_CURRENT_STREAK_LABEL"); }
        } 
        public static string STATS_HIGH_SCORE_LABEL
        {
            get { return Get ("STATS_HIGH_SCORE_LABEL"); }
        } 
        public static string STATS_LEAST_MOVES_LABEL
        {
            get { return Get ("STATS_LEAST_MOVES_LABEL"); }
        } 
        public static string STATS_LOSSES_LABEL
        {
            get { return Get ("STATS_LOSSES_LABEL"); }
        } 
        public static string STATS_MOST_MOVES_LABEL
        {
            get { return Get ("STATS_MOST_MOVES_LABEL"); }
        } 
        public static string STATS_RATE_LABEL
        {
            get { return Get ("STATS_RATE_LABEL"); }
        } 
        public static string STATS_WINS_LABEL
        {
            get { return Get ("STATS_WINS_LABEL"); }
        } 
        public static string STATS_WINS_WO_UNDO_LABEL
        {
            get { return Get ("STATS_WINS_WO_UNDO_LABEL"); }
        } 
        public static string STATS_WORST_TIME_LABEL
        {
            get { return Get ("STATS_WORST_TIME_LABEL"); }
        } 
        public static string STOCK_LABEL
        {
            get { return Get ("STOCK_LABEL"); }
        } 
        public static string STOCK_RUNS_LABEL
        {
            get { return Get ("STOCK_RUNS_LABEL"); }
        } 
        public static string SUITS_NUMBER_LABEL
        {
            get { return Get ("SUITS_NUMBER_LABEL"); }
        } 
        public static string SUPPORT_BUTTON
        {
            get { return Get ("SUPPORT_BUTTON"); }
        } 
        public static string SUPPORT_TEXT
        {
            get { return Get ("SUPPORT_TEXT"); }
        } 
        public static string TIME_LABEL
        {
            get { return Get ("TIME_LABEL"); }
        } 
        public static string TIME_MOVES_LABEL
        {
            get { return Get ("TIME_MOVES_LABEL"); }
        } 
        public static string TUTORIAL_TEXT
        {
            get { return Get ("TUTORIAL_TEXT"); }
        } 
        public static string TUTORIAL_TITLE
        {
            get { return Get ("TUTORIAL_TITLE"); }
        } 
        public static string TWITTER_FOLLOW_BUTTON
        {
            get { return Get ("TWITTER_FOLLOW_BUTTON"); }
        } 
        public static string UNDO_BUTTON
        {
            get { return Get ("UNDO_BUTTON"); }
        } 
        public static string UNDO_COUNT_LABEL
        {
            get { return Get ("UNDO_COUNT_LABEL"); }
        } 
        public static string UNRES_DEAL_LABEL
        {
            get { return Get ("UNRES_DEAL_LABEL"); }
        } 
        public static string UNRES_UNDO_LABEL
        {
            get { return Get ("UNRES_UNDO_LABEL"); }
        } 
        public static string VERSION_LABEL
        {
            get { return Get ("VERSION_LABEL"); }
        } 
        public static string WAIT_LABEL
        {
            get { return Get ("WAIT_LABEL"); }
        } 
        public static string WASTE_LABEL
        {
            get { return Get ("WASTE_LABEL"); }
        } 
        public static string WINNING_DEAL_BUTTON
        {
            get { return Get ("WINNING_DEAL_BUTTON"); }
        } 
        public static string YES_BUTTON
        {
            get { return Get ("YES_BUTTON"); }
        }
    }
}
