// Test helpers: a fresh game in an empty data folder, and deals laid out card by card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Game
    {
        /// <summary>
        /// A fresh engine and an empty data folder: the splash, then the board with the tutorial open.
        /// </summary>
        public static Session Start(string dataFolder = null)
        {
            return Session.Start(dataFolder ?? NewFolder(), 1);
        }

        /// <summary>
        /// A first start with the tutorial closed, so the first game is dealt.
        /// </summary>
        public static Session Playing(string dataFolder = null)
        {
            var session = Start(dataFolder);
            session.Run("press LetsPlay");
            return session;
        }

        public static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), "spider-tests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Replays (pause window, Restart) a deal laid out as it comes out: each tableau pile bottom
        /// first ("K♠ Q♠ ... 8♠", 6 cards for piles 1-4, 5 for 5-10; all but the top face down), and
        /// each deal row R1-R5 as the ten cards it gives piles 1-10. Missing cards are 2♥: a pile
        /// given by its top cards only has 2♥s under them.
        /// </summary>
        public static void Deal(Session session, string[] piles, string[] rows = null)
        {
            piles = piles.Select((pile, i) =>
            {
                var cards = pile.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                return string.Join(" ", Enumerable.Repeat("2♥", Math.Max(0, (i < 4 ? 6 : 5) - cards.Length)).Concat(cards));
            }).ToArray();
            var dealt = new List<int>();
            for (int pass = 0; pass < 6; pass++)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (pass < (i < 4 ? 6 : 5)) dealt.Add(Card(piles, i, pass));
                }
            }
            for (int row = 4; row >= 0; row--)
            {
                for (int i = 9; i >= 0; i--) dealt.Add(Card(rows, row, i));
            }
            dealt.Reverse();
            Build.Set(session.Board, "_previousDealCardsOrder", dealt);
            session.Run("press Play");
            session.Run("press Restart");
        }

        private static int Card(string[] lines, int line, int place)
        {
            var cards = lines != null && line < lines.Length ? lines[line].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            var card = place < cards.Length ? cards[place] : "2♥";
            int rank = Array.IndexOf(new[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" }, card.Substring(0, card.Length - 1));
            return "♥♦♣♠".IndexOf(card[card.Length - 1]) * 13 + rank;
        }

        /// <summary>
        /// A pile's cards as the screen shows them, joined by spaces.
        /// </summary>
        public static string Pile(Session session, string pile)
        {
            return string.Join(" ", session.Cards(pile));
        }
    }
}
