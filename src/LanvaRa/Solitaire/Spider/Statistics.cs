/*
 * Keeps the Spider records for each difficulty (one, two and four suits) and stores them with the
 * ES2 save library. It also pushes progress to achievements and leaderboards. Load must run first:
 * it reads or creates the records file, then builds the achievement and leaderboard dictionaries
 * that UpdateWin indexes into. UpdateWin and UpdateLose change one SuitStatistics object and
 * rewrite only that mode's tag, while Save writes all three. After Reset, SuitStatistics holds
 * extreme sentinel values, and its getters turn them into 0 so callers see "no record yet".
 */
using System.Collections.Generic;

namespace LanvaRa.Solitaire.Spider
{
	/// <summary>
	/// Mutable record set for one suit count; Statistics.UpdateWin and UpdateLose change it through
	/// the public setters.
	/// </summary>
	public class SuitStatistics
	{
		private int _totalWins = 0;
		private int _totalWinsWithoutUndo = 0;
		private int _totalLosses = 0;
		/// <summary>
		/// After Reset this holds int.MinValue as "no score yet"; a new instance starts at 0
		/// instead, which the getter reports the same way.
		/// </summary>
		private int _highScore;
		private int _totalScore = 0;
		/// <summary>
		/// Set to float.MaxValue by Reset, so any first real time is smaller.
		/// </summary>
		private float _bestTime;
		private float _totalTimePlayed = 0f;
		/// <summary>
		/// Set to float.MinValue by Reset, which is the most negative float, not the smallest
		/// positive one.
		/// </summary>
		private float _worstTime;
		/// <summary>
		/// int.MaxValue after Reset means no winning game has been recorded yet.
		/// </summary>
		private int _leastMoves;
		private int _totalMoves = 0;
		private int _mostMoves;
		/// <summary>
		/// Wins in a row since the last loss; UpdateLose zeroes it, not the next win.
		/// </summary>
		private int _streakCurrent = 0;
		private int _streakBest = 0;
		/// <summary>
		/// Tells UpdateWin whether to extend the streak or restart it at 1.
		/// </summary>
		private bool _wonLastGame = false;

		#region Properties
		public int TotalWins
		{
			get { return _totalWins; }
			set { _totalWins = value; }
		}

		public int TotalWinsWithoutUndo
		{
			get { return _totalWinsWithoutUndo; }
			set { _totalWinsWithoutUndo = value; }
		}

		public int TotalLosses
		{
			get { return _totalLosses; }
			set { _totalLosses = value; }
		}

		/// <summary>
		/// Win percentage in 0..100, with 0 when no games were played instead of a division by
		/// zero; e.g. 3 wins and 1 loss give 3*100/4 = 75.
		/// </summary>
		public float Rate
		{
			get 
			{
				if (_totalWins + _totalLosses > 0)
				{
					return _totalWins * 100f / (_totalWins + _totalLosses);
				}
				else
				{
					return 0;
				}
			}
		}

		public string FormattedRate
		{
			// Two decimals and a percent sign, e.g. 75 becomes "75.00%", using the current
			// culture's decimal separator.
			get { return string.Format("{0:0.00}%", Rate); }
		}

		public int HighScore
		{
			get 
			{ 
				// Only int.MinValue meets this test, so it detects the Reset sentinel.
				if (_highScore <= int.MinValue)
				{
					return 0;
				}
				return _highScore; 
			}
			set { _highScore = value; }
		}

		public int TotalScore
		{
			get { return _totalScore; }
			set { _totalScore = value; }
		}

		/// <summary>
		/// Averaged over wins only, with integer division, e.g. a total score of 250 over 3 wins
		/// gives 83.
		/// </summary>
		public int AverageScore
		{
			get 
			{
				if (_totalWins > 0)
				{
					return _totalScore / _totalWins;
				}
				else
				{
					return 0;
				}
			}
		}

		public float BestTime
		{
			get 
			{
				// Only float.MaxValue or infinity passes, i.e. the Reset sentinel.
				if (_bestTime >= float.MaxValue)
				{
					return 0f;
				}
				return _bestTime; 
			}
			set { _bestTime = value; }
		}

		public string FormattedBestTime
		{
			get { return BestTime.GetFormattedTime(); }
		}

		public float TotalTimePlayed
		{
			get { return _totalTimePlayed; }
			set { _totalTimePlayed = value; }
		}

		/// <summary>
		/// Time is summed over winning games only, so this is the mean time per win, e.g. 300 s
		/// over 2 wins gives 150 s.
		/// </summary>
		public float AverageTime
		{
			get 
			{
				if (_totalWins > 0)
				{
					return _totalTimePlayed / _totalWins;
				}
				else
				{
					return 0f;
				}
			}
		}

		public string FormattedAverageTime
		{
			get { return AverageTime.GetFormattedTime(); }
		}

		public float WorstTime
		{
			get 
			{
				// float.MinValue is the most negative float, so this only matches the Reset
				// sentinel.
				if (_worstTime <= float.MinValue)
				{
					return 0f;
				}
				return _worstTime;
			}
			set { _worstTime = value; }
		}

		public string FormattedWorstTime
		{
			get { return WorstTime.GetFormattedTime(); }
		}

		public int LeastMoves
		{
			get 
			{
				if (_leastMoves >= int.MaxValue)
				{
					return 0;
				}
				return _leastMoves; 
			}
			set { _leastMoves = value; }
		}

		public int TotalMoves
		{
			get { return _totalMoves; }
			set { _totalMoves = value; }
		}

		public int AverageMoves
		{
			get 
			{
				if (_totalMoves > 0)
				{
					return _totalMoves / _totalWins;
				}
				else
				{
					return 0;
				}
			}
		}

		public int MostMoves
		{
			get 
			{ 
				if (_mostMoves <= int.MinValue)
				{
					return 0;
				}
				return _mostMoves;
			}
			set { _mostMoves = value; }
		}

		public int StreakCurrent
		{
			get { return _streakCurrent; }
			set { _streakCurrent = value; }
		}

		public int StreakBest
		{
			get { return _streakBest; }
			set { _streakBest = value; }
		}

		public bool WonLastGame
		{
			get { return _wonLastGame; }
			set { _wonLastGame = value; }
		}

		#endregion

		/// <summary>
		/// Restores the sentinels so the first UpdateWin replaces every record; counters and
		/// streaks go back to zero.
		/// </summary>
		public void Reset()
		{
			_totalWins = 0;
			_totalWinsWithoutUndo = 0;
			_totalLosses = 0;
			_highScore = int.MinValue;
			_totalScore = 0;
			_bestTime = float.MaxValue;
			_worstTime = float.MinValue;
			_totalTimePlayed = 0;
			_leastMoves = int.MaxValue;
			_mostMoves = int.MinValue;
			_totalMoves = 0;
			_streakCurrent = 0;
			_streakBest = 0;
			_wonLastGame = false;
		}
	}

	/// <summary>
	/// Owns the three SuitStatistics objects and the id-keyed achievement and leaderboard lookups.
	/// </summary>
	public class Statistics
	{
		private SuitStatistics _oneSuit = new SuitStatistics();
		private SuitStatistics _twoSuits = new SuitStatistics();
		private SuitStatistics _fourSuits = new SuitStatistics();
		/// <summary>
		/// Filled by LoadAchievements and null until Load has run, so UpdateAchievement needs Load
		/// first.
		/// </summary>
		private Dictionary<string, Achievement> _categorizedAchievements;
		private Dictionary<string, Leaderboard> _categorizedLeaderboards;

		#region Properties
		public SuitStatistics OneSuit
		{
			get { return _oneSuit; }
		}

		public SuitStatistics TwoSuits
		{
			get { return _twoSuits; }
		}

		public SuitStatistics FourSuits
		{
			get { return _fourSuits; }
		}
		#endregion
		#region Accessors
		/// <summary>
		/// Any enum value other than the three listed falls back to the one-suit records.
		/// </summary>
		public SuitStatistics GetSuitStatistics(SuitCountMode mode)
		{
			switch (mode)
			{
			case SuitCountMode.OneSuit:
				return _oneSuit;
			case SuitCountMode.TwoSuit:
				return _twoSuits;
			case SuitCountMode.FourSuit:
				return _fourSuits;
			}
			return _oneSuit;
		}
		#endregion

		/// <summary>
		/// Same mapping and one-suit fallback as GetSuitStatistics, returning the wins leaderboard
		/// id.
		/// </summary>
		public string GetWinsLeaderboardId(SuitCountMode mode)
		{
			switch (mode)
			{
			case SuitCountMode.OneSuit:
				return Constants.Leaderboards.OneSuitWins;
			case SuitCountMode.TwoSuit:
				return Constants.Leaderboards.TwoSuitsWins;
			case SuitCountMode.FourSuit:
				return Constants.Leaderboards.FourSuitsWins;
			}
			return Constants.Leaderboards.OneSuitWins;
		}

		public string GetScoreLeaderboardId(SuitCountMode mode)
		{
			switch (mode)
			{
			case SuitCountMode.OneSuit:
				return Constants.Leaderboards.OneSuitScore;
			case SuitCountMode.TwoSuit:
				return Constants.Leaderboards.TwoSuitsScore;
			case SuitCountMode.FourSuit:
				return Constants.Leaderboards.FourSuitsScore;
			}
			return Constants.Leaderboards.OneSuitScore;
		}

		/// <summary>
		/// Save all records to local storage
		/// </summary>
		public void Save()
		{
			// Each record set is stored under its mode's enum name, the same tags that Load and
			// UpdateWin use.
			using (ES2Writer writer = ES2Writer.Create(Constants.Statistics.Filename))
			{
				writer.Write(_oneSuit, SuitCountMode.OneSuit.ToString());
				writer.Write(_twoSuits, SuitCountMode.TwoSuit.ToString());
				writer.Write(_fourSuits, SuitCountMode.FourSuit.ToString());
				writer.Save();
			}
		}

		/// <summary>
		/// Load all records from local storage and update in-game data model
		/// </summary>
		public void Load()
		{
			// First launch: start from the sentinels and write the file, so later reads find all
			// three tags.
			if (!ES2.Exists(Constants.Statistics.Filename))
			{
				Reset();
				Save();
			}
			else
			{
				using (ES2Reader reader = ES2Reader.Create(Constants.Statistics.Filename))
				{
					// This replaces the instances, so SuitStatistics references obtained before
					// Load no longer reflect the stored records.
					_oneSuit = reader.Read<SuitStatistics>(SuitCountMode.OneSuit.ToString());
					_twoSuits = reader.Read<SuitStatistics>(SuitCountMode.TwoSuit.ToString());
					_fourSuits = reader.Read<SuitStatistics>(SuitCountMode.FourSuit.ToString());
				}
			}

			// Runs on both branches; these build the dictionaries that UpdateAchievement and
			// UpdateLeaderboard index into.
			LoadAchievements();
			LoadLeaderboards();
		}

		/// <summary>
		/// Records a win for one suit mode and sends the win count to the achievements and the wins
		/// leaderboard. It then rewrites that mode's tag in the records file.
		/// </summary>
		public void UpdateWin(int score, float elapsedTime, int moves, int undosCount, SuitCountMode suitMode)
		{
			//Grab the suit stat
			SuitStatistics stat = GetSuitStatistics(suitMode);

			stat.TotalWins++;
			UpdateWinAchievements(stat.TotalWins);
			UpdateLeaderboard(GetWinsLeaderboardId(suitMode), stat.TotalWins);

			if (undosCount == 0)
			{
				stat.TotalWinsWithoutUndo++;
			}

			// Streak trace: win, win, loss, win gives StreakCurrent 1, 2, 0, 1, while StreakBest
			// stays at 2.
			if (stat.WonLastGame)
			{
				stat.StreakCurrent++;
			}
			else
			{
				stat.WonLastGame = true;
				stat.StreakCurrent = 1;
			}

			if (stat.StreakCurrent > stat.StreakBest)
			{
				stat.StreakBest = stat.StreakCurrent;

				// Champion receives the new best streak as an absolute count, not as an increment.
				UpdateAchievement(Constants.Achievements.Champion, stat.StreakCurrent);
			}

			// BestTime reads 0 for the sentinel, so the <= 0 test catches a fresh record that the
			// comparison alone would miss.
			if (elapsedTime < stat.BestTime || stat.BestTime <= 0f)
			{
				stat.BestTime = elapsedTime;
			}

			if (elapsedTime > stat.WorstTime || stat.WorstTime <= 0f)
			{
				stat.WorstTime = elapsedTime;
			}
			stat.TotalTimePlayed += elapsedTime;

			// HighScore reads 0 when there is no record, so a first win scoring 0 or less neither
			// sets nor reports it.
			if (score > stat.HighScore)
			{
				stat.HighScore = score;
				UpdateLeaderboard(GetScoreLeaderboardId(suitMode), stat.HighScore);
				UpdateHighScoreAchievements(stat.HighScore);
			}
			stat.TotalScore += score;

			// LeastMoves reads 0 for "no record", so the first win always sets it.
			if (moves < stat.LeastMoves || stat.LeastMoves == 0)
			{
				stat.LeastMoves = moves;
			}

			if (moves > stat.MostMoves || stat.MostMoves == 0)
			{
				stat.MostMoves = moves;
			}
			stat.TotalMoves += moves;

			// Only this mode's tag is written here; the other modes' objects are left out.
			using (ES2Writer writer = ES2Writer.Create(Constants.Statistics.Filename))
			{
				writer.Write(stat, suitMode.ToString());
				writer.Save();
			}
		}

		/// <summary>
		/// Counts a loss, ends any win streak and writes the mode's record under its tag;
		/// StreakBest is untouched.
		/// </summary>
		public void UpdateLose(SuitCountMode suitMode)
		{
			//Grab the suit stat
			SuitStatistics stat = GetSuitStatistics(suitMode);

			stat.TotalLosses++;

			if (stat.WonLastGame)
			{
				stat.WonLastGame = false;
				stat.StreakCurrent = 0;
			}

			using (ES2Writer writer = ES2Writer.Create(Constants.Statistics.Filename))
			{
				writer.Write(stat, suitMode.ToString());
				writer.Save();
			}
		}

		public void Reset()
		{
			_oneSuit.Reset();
			_twoSuits.Reset();
			_fourSuits.Reset();
		}

		#region Achievements
		/// <summary>
		/// Matches each achievement listed by PluginsManager to a saved count under its Id, or
		/// creates the file with zero counts when it is missing. Dictionary.Add throws if two
		/// achievements share an Id.
		/// </summary>
		private void LoadAchievements()
		{
			_categorizedAchievements = new Dictionary<string, Achievement>();
			List<Achievement> achievements = PluginsManager.Instance.Achievements;
			int count = achievements.Count;
			if (ES2.Exists(Constants.Achievements.Filename))
			{
				using (ES2Reader reader = ES2Reader.Create(Constants.Achievements.Filename))
				{
					for (int i = 0; i < count; i++)
					{
						Achievement achievement = achievements[i];
						achievement.CurrentCount = reader.Read<int>(achievement.Id);
						_categorizedAchievements.Add(achievement.Id, achievement);
					}
				}
			}
			else
			{
				using (ES2Writer writer = ES2Writer.Create(Constants.Achievements.Filename))
				{
					for (int i = 0; i < count; i++)
					{
						Achievement achievement = achievements[i];
						achievement.CurrentCount = 0;
						_categorizedAchievements.Add(achievement.Id, achievement);
						writer.Write(achievement.CurrentCount, achievement.Id);
						writer.Save();
					}
				}
			}
		}

		/// <summary>
		/// Increment an achievement at the game platform
		/// </summary>
		public void UpdateAchievement(string id, int count)
		{
			// The indexer throws KeyNotFoundException for an id that LoadAchievements did not add.
			Achievement achievement = _categorizedAchievements[id];
			// Unlocked achievements are skipped, so their counts stop changing once unlocked.
			if (!achievement.Unlocked)
			{
				// The caller's value becomes the new count; UpdateWin passes running totals such
				// as total wins or the best streak.
				achievement.CurrentCount = count;
				using (ES2Writer writer = ES2Writer.Create(Constants.Achievements.Filename))
				{
					writer.Write(achievement.CurrentCount, achievement.Id);
					writer.Save();
				}

				// On completion the platform gets 100 and one analytics event is logged; below
				// that, only incremental achievements report partial progress.
				if (achievement.Progress >= 100f)
				{
					PluginsManager.Instance.UpdateAchievementAtSocial(achievement.GsId, 100f);
					PluginsManager.Instance.LogAnalyticsEvent(
						new AnalyticsEvent
						{
							Category = "Game",
							Name = "Achievement unlocked",
							Label = achievement.Id
						});
				}
				else
				{
					if (achievement.Incremental)
					{
						PluginsManager.Instance.UpdateAchievementAtSocial(achievement.GsId, achievement.Progress);
					}
				}
			}
		}

		/// <summary>
		/// All five receive the same total win count; which of them reach full progress depends on
		/// each Achievement object.
		/// </summary>
		public void UpdateWinAchievements(int count)
		{
			UpdateAchievement(Constants.Achievements.FirstWin, count);
			UpdateAchievement(Constants.Achievements.Beginner, count);
			UpdateAchievement(Constants.Achievements.Amateur, count);
			UpdateAchievement(Constants.Achievements.Professional, count);
			UpdateAchievement(Constants.Achievements.Expert, count);
		}

		/// <summary>
		/// UpdateWin calls this only when a new high score is set, passing that score as the count.
		/// </summary>
		public void UpdateHighScoreAchievements(int count)
		{
			UpdateAchievement(Constants.Achievements.Novice, count);

			UpdateAchievement(Constants.Achievements.Competent, count);

			UpdateAchievement(Constants.Achievements.Veteran, count);
		}
		#endregion
		#region Leaderboards
		/// <summary>
		/// Dictionary.Add throws if two leaderboards share an Id.
		/// </summary>
		private void LoadLeaderboards()
		{
			_categorizedLeaderboards = new Dictionary<string, Leaderboard>();
			List<Leaderboard> leaderboards = PluginsManager.Instance.Leaderboards;
			int count = leaderboards.Count;
			for (int i = 0; i < count; i++)
			{
				Leaderboard leaderboard = leaderboards[i];
				_categorizedLeaderboards.Add(leaderboard.Id, leaderboard);
			}
		}

		/// <summary>
		/// Sends the raw value (win total or high score) to the platform board whose GsId is mapped
		/// from the local id.
		/// </summary>
		public void UpdateLeaderboard(string id, int score)
		{
			Leaderboard leaderboard = _categorizedLeaderboards[id];
			PluginsManager.Instance.UpdateLeaderboardAtSocial(leaderboard.GsId, score);
		}
		#endregion
	}
}
