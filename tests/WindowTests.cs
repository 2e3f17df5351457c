// The tutorial, the win window and the statistics window, played through the
// host's commands; the wins come from one crafted one-suit deal and a scripted run of taps.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using Xunit;

namespace Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Piles 1-8 hold K♠ and get Q J 10 9 8 from the five rows; pile 9 gives eight 7s, pile 10
        /// pours 6..A onto pile 8. Each finished run turns the cards under it, which pour onto the
        /// next pile (2s and Aces from piles 9 and 10); the last four runs move their King to an
        /// empty column first. Ends one tap (the last Ace, on pile 1) before the win: 64 moves.
        /// </summary>
        private static void PlayToLastMove(Session session)
        {
            var heads = new[] { "Q", "J", "10", "9", "8" };
            var rows = heads.Select((rank, r) => string.Concat(Enumerable.Repeat(rank + "♠ ", 8)) + "7♠ " + (r + 2) + "♠").ToArray();
            var run = "3♠ 4♠ 5♠ 6♠ K♠";
            Game.Deal(session, new[] { "A♠ 2♠ 3♠ 4♠ 5♠ K♠", "6♠ A♠ 2♠ 3♠ 4♠ K♠", "5♠ 6♠ A♠ 2♠ 3♠ K♠", "4♠ 5♠ 6♠ A♠ 2♠ K♠",
                run, run, run, run, "A♠ 2♠ 7♠ 7♠ 7♠", "A♠ 2♠ A♠ 2♠ A♠" }, rows);
            // "P*N": tap pile P N times; "P.N": tap card N of pile P (a King, to an empty column).
            foreach (var step in "R1 R2 R3 R4 R5 wait 9*8 10*6 8*4 9*2 7*4 10*2 6*4 10*2 5*4 4.6 4*2 4*3 3.6 3*5 2.6 2*5 1.6 1*4".Split(' '))
            {
                if (step == "wait")
                {
                    session.Run("wait 2");
                    continue;
                }
                var parts = step.Split('*');
                for (int i = 0; i < (parts.Length > 1 ? int.Parse(parts[1]) : 1); i++) session.Run("tap " + parts[0].Replace('.', ' '));
            }
            Assert.Equal("F7 K♠(13) F8 -", Regex.Match(session.Screen(), @"F7 \S+ F8 \S+").Value);
        }

        /// <summary>
        /// A window's lines on the screen, up to the next window or the board.
        /// </summary>
        private static string Window(string screen, string name)
        {
            var match = Regex.Match(screen, "--- " + name + "\n(.*?)(?=\n---|\n===|$)", RegexOptions.Singleline);
            Assert.True(match.Success, name + " not on screen:\n" + screen);
            return match.Groups[1].Value;
        }

        private static string Figure(string text, string label)
        {
            return Regex.Match(text, label + "  (\\S+)").Groups[1].Value;
        }

        /// <summary>
        /// The one-suit figures of the statistics window, one trimmed line each.
        /// </summary>
        private static string[] OneSuit(string screen)
        {
            var window = Window(screen, "StatisticsWindow");
            int from = window.IndexOf("1 suit"), to = window.IndexOf("2 suits");
            return window.Substring(from, to - from).Split('\n').Select(line => line.Trim()).ToArray();
        }

        [Fact]
        public void FirstStartOpensTheTutorialAndClosingItDealsOnce()
        {
            var folder = Game.NewFolder();
            var session = Game.Start(folder);
            var screen = session.Run("wait 1");
            Assert.Contains("windows: HudWindow > TutorialWindow", screen);
            Assert.Contains("stock: 104", screen);

            screen = session.Run("press LetsPlay");
            Assert.Contains("windows: HudWindow\n", screen);
            Assert.Contains("rows: R1 10 R2 10 R3 10 R4 10 R5 10   stock: 0", screen);
            var piles = Enumerable.Range(1, 10).Select(i => session.Cards(i.ToString())).ToList();
            Assert.Equal(54, piles.Sum(pile => pile.Count));
            Assert.All(piles, pile => Assert.NotEqual("##", pile.Last()));

            session = Game.Start(folder);
            screen = session.Run("wait 1");
            Assert.Contains("windows: HudWindow\n", screen);
            Assert.Contains("stock: 104", screen);
        }

        [Fact]
        public void WinOpensTheWinWindowWithTheGamesFiguresAndItsButtonsShareAndDeal()
        {
            var session = Game.Playing();
            PlayToLastMove(session);

            var screen = session.Run("tap 1");
            Assert.Contains("windows: HudWindow > WinWindow\n", screen);
            var hud = Window(screen, "HudWindow");
            string score = Figure(hud, "Score"), time = Figure(hud, "Time"), moves = Figure(hud, "Moves");
            Assert.Equal("65", moves);
            var win = Window(screen, "WinWindow");
            Assert.Contains("1 suit", win);
            // Current beside the best before this game: none on a first win.
            Assert.Contains("Score  " + score + "  0", win);
            Assert.Contains("Time  " + time + "  00:00", win);
            Assert.Contains("Moves  65  0", win);
            Assert.Contains("Social: achievement achievement_first_win 100%", screen);
            Assert.Contains("Social: achievement achievement_beginner 10%", screen);
            Assert.Contains("Social: leaderboard leaderboard_one_suit_wins 1", screen);
            Assert.Contains("Social: leaderboard leaderboard_one_suit_score " + score, screen);

            screen = session.Run("press Share");
            Assert.Contains("Share: Spider Solitaire | I just won a game of Spider Solitaire!", screen);
            Assert.Contains("Social: achievement achievement_share_the_fun 100%", screen);
            screen = session.Run("press Share");
            Assert.Contains("Share: Spider Solitaire", screen);
            Assert.DoesNotContain("achievement_share_the_fun", screen);

            screen = session.Run("press NewGame");
            Assert.Contains("windows: HudWindow\n", screen);
            Assert.Contains("rows: R1 10 R2 10 R3 10 R4 10 R5 10   stock: 0", screen);
            Assert.Contains("F1 - ", screen);
            Assert.Equal(54, Enumerable.Range(1, 10).Sum(i => session.Cards(i.ToString()).Count));
        }

        [Fact]
        public void StatisticsShowTheWinAndResetClearsThemOnYesOnly()
        {
            var folder = Game.NewFolder();
            var session = Game.Playing(folder);
            PlayToLastMove(session);
            var hud = Window(session.Run("tap 1"), "HudWindow");
            string score = Figure(hud, "Score"), time = Figure(hud, "Time");
            session.Run("press Done");

            // The Restart that lays out the crafted deal gives up the game dealt before it: a loss.
            var won = new[] { "Wins  1", "Losses  1", "Wins without undo  1", "High score  " + score, "Best time  " + time,
                "Fewest moves  65", "Current streak  1", "Best streak  1" };
            var stats = OneSuit(session.Run("press Statistics"));
            Assert.All(won, figure => Assert.Contains(figure, stats));
            Assert.Contains("Social: achievements shown", session.Run("press Achievements"));
            Assert.Contains("Social: leaderboards shown", session.Run("press Leaderboards"));

            var screen = session.Run("press Reset");
            Assert.Contains("Reset all statistics? This cannot be undone.", Window(screen, "AlertWindow"));
            stats = OneSuit(session.Run("press No"));
            Assert.All(won, figure => Assert.Contains(figure, stats));

            session.Run("press Reset");
            screen = session.Run("press Yes");
            Assert.DoesNotContain("AlertWindow", screen);
            var cleared = new[] { "Wins  0", "Losses  0", "Wins without undo  0", "High score  0", "Best time  00:00",
                "Fewest moves  0", "Current streak  0", "Best streak  0" };
            Assert.All(cleared, figure => Assert.Contains(figure, OneSuit(screen)));

            session = Game.Start(folder);
            stats = OneSuit(session.Run("press Statistics"));
            Assert.All(cleared, figure => Assert.Contains(figure, stats));
        }

        [Fact]
        public void WinBonusIsTheTimeBonusPlusTheMovesBonus()
        {
            var session = Game.Playing();
            PlayToLastMove(session);
            int before = int.Parse(Figure(Window(session.Screen(), "HudWindow"), "Score"));

            var hud = Window(session.Run("tap 1"), "HudWindow");
            int score = int.Parse(Figure(hud, "Score")), moves = int.Parse(Figure(hud, "Moves"));
            var time = Figure(hud, "Time").Split(':').Select(int.Parse).ToArray();
            int seconds = time[0] * 60 + time[1];

            // 1000000 / whole seconds, plus 10000 at 51 moves or fewer, falling evenly to 0 at the
            // one-suit limit of 150 moves; the last Ace also finishes a run (+130).
            int movesBonus = (int)(10000 - 10000.0 * (Math.Min(Math.Max(moves, 51), 150) - 51) / (150 - 51));
            Assert.Equal(before + 130 + 1000000 / seconds + movesBonus, score);
        }

        [Fact]
        public void SecondWinComparesWithTheFirstAndExtendsTheStreak()
        {
            var session = Game.Playing();
            PlayToLastMove(session);
            var first = Window(session.Run("tap 1"), "HudWindow");
            session.Run("press Done");

            PlayToLastMove(session);
            var screen = session.Run("tap 1");
            var second = Window(screen, "HudWindow");
            var win = Window(screen, "WinWindow");
            Assert.Contains("Score  " + Figure(second, "Score") + "  " + Figure(first, "Score"), win);
            Assert.Contains("Time  " + Figure(second, "Time") + "  " + Figure(first, "Time"), win);
            Assert.Contains("Moves  65  65", win);
            Assert.Contains("Social: leaderboard leaderboard_one_suit_wins 2", screen);
            Assert.Contains("Social: achievement achievement_beginner 20%", screen);
            Assert.DoesNotContain("achievement_first_win", screen);

            session.Run("press Done");
            var stats = OneSuit(session.Run("press Statistics"));
            Assert.Contains("Wins  2", stats);
            Assert.Contains("Current streak  2", stats);
            Assert.Contains("Best streak  2", stats);
        }
    }
}
