/*
 * Groups the game's fixed values into nested static classes so callers share one copy instead of
 * repeating literals: cached vector directions, setting and achievement names, share-activity
 * identifiers, animation and UI timings, a prefab path, solitaire scoring and move limits, save
 * file names and leaderboard names. Nothing here can be reassigned except DefaultSettings, which
 * is static but not readonly.
 */
using UnityEngine;

namespace LanvaRa
{
	public static class Constants
	{
		public static class Vector3Consts
		{
			/// <summary>
			/// Readonly copies of Unity's built-in vectors, read once when the class is first used;
			/// Vector2Consts below mirrors them for two dimensions.
			/// </summary>
			public static readonly Vector3 Zero = Vector3.zero;
			public static readonly Vector3 One = Vector3.one;

			public static readonly Vector3 Left = Vector3.left;
			public static readonly Vector3 Right = Vector3.right;
			public static readonly Vector3 Up = Vector3.up;
			public static readonly Vector3 Down = Vector3.down;
		}

		public static class Vector2Consts
		{
			public static readonly Vector2 Zero = Vector2.zero;
			public static readonly Vector2 One = Vector2.one;

			public static readonly Vector2 Left = Vector2.left;
			public static readonly Vector2 Right = Vector2.right;
			public static readonly Vector2 Up = Vector2.up;
			public static readonly Vector2 Down = Vector2.down;
		}

		public static class Settings
		{
			/// <summary>
			/// Names of stored settings, kept as constants so every reader and writer of a setting
			/// spells it the same way.
			/// </summary>
			public const string FirstLoad = "FirstLoad";
			public const string SuitsNumber = "SuitsNumber";
			public const string UnrestrictedDealOn = "UnrestrictedDealOn";
			public const string UnrestrictedUndoOn = "UnrestrictedUndoOn";
			public const string AutoHintOn = "AutoHintOn";
			public const string SoundOn = "SoundOn";
			public const string BigCardsOn = "BigCardsOn";
			public const string HighlightCardsOn = "HighlightCardsOn";
			public const string TimeMovesOn = "TimeMovesOn";
			public const string PromptedPushRegistration = "PromptedPushRegistration";
			public const string DebugModeKey = "ENABLE_DEBUG_LOGGING";

			public const string AmazonPlatformKey = "UNITY_AMAZON";
			public const string FreeVersionKey = "FREE_VERSION";

			public const string UniRateKey = "UniRateDebug";

			/// <summary>
			/// Shared ES2Settings instance built with SaveLocation.Disk; as a static, non-readonly
			/// field it is created once and any caller can replace it.
			/// </summary>
			public static ES2Settings DefaultSettings = new ES2Settings (ES2Settings.SaveLocation.Disk);
		}

		public static class Achievements
		{
			/// <summary>
			/// File name for stored achievements; the remaining constants are the achievement
			/// names.
			/// </summary>
			public const string Filename = "Achievements.txt";
			public const string FirstWin = "First Win";
			public const string Beginner = "Beginner";
			public const string Amateur = "Amateur";
			public const string Professional = "Professional";
			public const string Expert = "Expert";
			public const string Champion = "Champion";
			public const string Share = "Share the Fun";

			public const string Novice = "Novice";
			public const string Competent = "Competent";
			public const string Veteran = "Veteran";
		}

		public static class Activities
		{
			/// <summary>
			/// Share activity type identifiers in the com.apple.UIKit.activity namespace, one per
			/// sharing target.
			/// </summary>
			public const string FacebookActivity = "com.apple.UIKit.activity.PostToFacebook";
			public const string TwitterActivity = "com.apple.UIKit.activity.PostToTwitter";
			public const string WeiboActivity = "com.apple.UIKit.activity.PostToWeibo";
			public const string MessageActivity = "com.apple.UIKit.activity.Message";
			public const string MailActivity = "com.apple.UIKit.activity.Mail";
			public const string PrintActivity = "com.apple.UIKit.activity.Print";
			public const string CopyActivity = "com.apple.UIKit.activity.CopyToPasteboard";
			public const string ContactActivity = "com.apple.UIKit.activity.AssignToContact";
			public const string CameraActivity = "com.apple.UIKit.activity.SaveToCameraRoll";
			public const string FlickrActivity = "com.apple.UIKit.activity.PsotToFlickr";
		}

		public static class Animations
		{
			/// <summary>
			/// Timings for card, hint and wrong-move animations; as const values they are copied
			/// into each use at compile time.
			/// </summary>
			public const float MoveDuration = 0.25f;
			public const float WinMovePause = 0.1f;
			public const float RotationDuration = 0.25f;
			public const float JumpDuration = 0.5f;
			public const float JumpScaleDuration = 0.2f;
			public const float HintDuration = 4f;
			public const float HintAutoShow = 15f;
			public const float HintMoveCardsTime = 0.5f;
			public const float HintNextMoveWaitTime = 1.2f;
			public const float HintFadeTime = 0.3f;
			public const float WrongMoveDuration = 0.4f;
			public const float WrongMoveValue = 0.3f;
			public const float DealOnePause = 0.02f;
		}

		public static class Path
		{
			public const string PluginsManager = "Assets/Resources/Singletons/PluginsManager.prefab";
		}

		public static class Solitaire
		{
			/// <summary>
			/// Scoring points and penalties as whole numbers, next to the deck size of 52.
			/// </summary>
			public const int DeckCardsCount = 52;
			public const int CardRevealed = 10; // if not in foundation
			public const int FoundationCompleted = 130;
			public const int UndoPenalty = 5;
			/// <summary>
			/// Undoing from the stock costs 100, twenty times the ordinary UndoPenalty of 5.
			/// </summary>
			public const int UndoFromStockPenalty = 100;

			public const int TimeBonus = 1000000;

			/// <summary>
			/// The maximum move count grows with the number of suits (150, 300, 500), all above
			/// MinMoves of 51; the bonus spans MinMovesBonus 0 to MaxMovesBonus 10000.
			/// </summary>
			public const int MinMoves = 51;
			public const int MaxMovesOneSuit = 150;
			public const int MaxMovesTwoSuits = 300;
			public const int MaxMovesFourSuits = 500;
			public const int MaxMovesBonus = 10000;
			public const int MinMovesBonus = 0;
		}

		public static class Statistics
		{
			public const string Filename = "Statistics.txt";
		}

		public static class UI
		{
			public const float FadeTime = 0.5f;
			public const float WindowTime = 0.35f;
			public const float WindowFade = 0.85f;
			public const float BannerSeparator = 8f;
			public const float BannerWorldOffset = 0.1f;
		}

		public static class Leaderboards
		{
			/// <summary>
			/// One wins board and one score board for each of the one-, two- and four-suit games
			/// that the MaxMoves limits also cover.
			/// </summary>
			public const string OneSuitWins = "One Suit Wins";
			public const string TwoSuitsWins = "Two Suits Wins";
			public const string FourSuitsWins = "Four Suits Wins";
			public const string OneSuitScore = "One Suit Score";
			public const string TwoSuitsScore = "Two Suits Score";
			public const string FourSuitsScore = "Four Suits Score";
		}
	}
}
