/*
 * Plays scripted games through a Session and checks the piles, score, move count and sounds it
 * prints for tap moves and their choice of target pile, dragged runs, dealt rows, finished runs
 * and undo. Each test starts from Game.Playing, arranges piles with Game.Deal and sends commands
 * with Run, whose returned screen text Hud and the assertions read. As the asserted piles show,
 * face-down cards print as ## and face-up cards outside the movable run in parentheses. Tap and
 * drag address a card by pile number and its 1-based place in the pile, face-down cards included.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using Xunit;

namespace Tests
{
    public class CardMoveTests
    {
        /// <summary>
        /// Reads the number after a label in the screen text, e.g. "Score   10" gives 10; a missing
        /// label leaves the group empty and int.Parse throws, failing the test.
        /// </summary>
        static int Hud(string screen, string label)
        {
            return int.Parse(Regex.Match(screen, label + @"\s+(\d+)").Groups[1].Value);
        }

        static string P(Session s, string pile) => Game.Pile(s, pile);

        /// <summary>
        /// Presses each control on the settings screen and fails on a "no button" reply, so a
        /// misspelt control name cannot pass silently; Done closes the screen.
        /// </summary>
        static void Settings(Session s, params string[] controls)
        {
            s.Run("press Settings");
            foreach (var control in controls) Assert.DoesNotContain("no button", s.Run("press " + control));
            s.Run("press Done");
        }

        [Fact]
        public void TapMovesCardOrShakesIt()
        {
            var s = Game.Playing();
            // As the asserted piles show, the listed cards become the face-up end of each pile and
            // face-down cards fill it to six cards on piles 1 to 4 and five on the rest, so "9♠
            // 8♠" leaves four face-down cards.
            Game.Deal(s, new[] { "9♠ 8♠", "9♠", "5♠" });
            // 8♠ lands on 9♠ on pile 2: one move, worth 10 points.
            var screen = s.Run("tap 1");
            Assert.Equal("## ## ## ## 9♠", P(s, "1"));
            Assert.Equal("## ## ## ## ## 9♠ 8♠", P(s, "2"));
            Assert.Equal(10, Hud(screen, "Score"));
            Assert.Equal(1, Hud(screen, "Moves"));

            // 5♠ has no 6 to go to, so the tap only plays WrongMove and the move count stays at 1.
            screen = s.Run("tap 3");
            Assert.Contains("Sound: WrongMove", screen);
            Assert.Equal("## ## ## ## ## 5♠", P(s, "3"));
            Assert.Equal(1, Hud(screen, "Moves"));
        }

        [Fact]
        public void TapPicksSuitThenMostActiveThenNearestThenEmptyPile()
        {
            var s = Game.Playing();
            Settings(s, "FourSuits");
            Game.Deal(s, new[] { "6♦", "J♠", "6♠", "9♣ A♦ 5♦", "2♠ 10♥", "J♣", "7♣", "7♥", "K♦ 3♥ 4♥ 5♥ 6♥", "2♣ 3♣ 4♣ 5♣ 6♣" });
            // Four taps move 6♥ to 3♥ one by one onto 7♥ and five taps empty pile 10 onto 7♣,
            // leaving K♦ alone on pile 9.
            for (int i = 0; i < 4; i++) s.Run("tap 9");
            for (int i = 0; i < 5; i++) s.Run("tap 10");
            Assert.Equal("## ## ## ## 7♥ 6♥ 5♥ 4♥ 3♥", P(s, "8"));
            Assert.Equal("## ## ## ## 7♣ 6♣ 5♣ 4♣ 3♣ 2♣", P(s, "7"));
            Assert.Equal("K♦", P(s, "9"));
            Assert.Equal("", P(s, "10"));

            // A pile's bottom card is not moved to an empty pile.
            Assert.Contains("Sound: WrongMove", s.Run("tap 9"));
            Assert.Equal("K♦", P(s, "9"));
            Assert.Equal("", P(s, "10"));

            // Equal active cards: the nearest pile (6), not the first (2).
            s.Run("tap 5");
            Assert.Equal("## ## ## ## (J♣) 10♥", P(s, "6"));
            Assert.Equal("## ## ## ## ## J♠", P(s, "2"));

            // Same suit first: 6♦ on pile 1, though 6♠ on pile 3 is nearer.
            s.Run("tap 4");
            Assert.Equal("## ## ## ## ## 6♦ 5♦", P(s, "1"));
            Assert.Equal("## ## ## ## ## 6♠", P(s, "3"));

            // No suit match: the pile with most active cards (7), not the nearer 2♠ (5).
            s.Run("tap 4");
            Assert.Equal("## ## ## ## (7♣) (6♣) (5♣) (4♣) (3♣) (2♣) A♦", P(s, "7"));
            Assert.Equal("## ## ## 2♠", P(s, "5"));

            // No pile takes it: a card that is not the bottom one goes to the empty pile.
            s.Run("tap 3");
            Assert.Equal("6♠", P(s, "10"));
            Assert.Equal("## ## ## ## 2♥", P(s, "3"));
        }

        [Fact]
        public void DragMovesRunAndIllegalDropSnapsBack()
        {
            var s = Game.Playing();
            Game.Deal(s, new[] { "10♠", "9♠", "8♠" });
            // Place 6 on pile 3 is its first face-up card, 8♠; the next drag then moves the 9♠ 8♠
            // run onto 10♠.
            s.Run("drag 3 6 2");
            s.Run("drag 2 6 1");
            Assert.Equal("## ## ## ## ## 10♠ 9♠ 8♠", P(s, "1"));
            Assert.Equal("## ## ## ## 2♠", P(s, "2"));

            // 10♠ cannot go on 2♠, so the run returns to pile 1 and the move count stays at 2.
            var screen = s.Run("drag 1 6 4");
            Assert.Equal(2, Hud(screen, "Moves"));
            Assert.Equal("## ## ## ## ## 10♠ 9♠ 8♠", P(s, "1"));
            Assert.Equal("## ## ## ## ## 2♠", P(s, "4"));
        }

        [Fact]
        public void DealRowGivesEveryPileACardUnlessRestrictedWithEmptyPile()
        {
            var s = Game.Playing();
            // The second array is the next stock row, one card per pile in pile order; five taps
            // on pile 10 move 6♠ to 2♠ onto 7♠ and empty it.
            Game.Deal(s, new[] { "9♠", "J♠", "", "", "", "", "", "", "7♠", "2♠ 3♠ 4♠ 5♠ 6♠" }, new[] { "8♠ 7♠ 9♠ 9♠ 9♠ 9♠ 9♠ 9♠ A♠ K♠" });
            for (int i = 0; i < 5; i++) s.Run("tap 10");
            Assert.Equal("", P(s, "10"));
            var screen = s.Run("tap R5");
            Assert.Contains("rows: R1 0 R2 10", screen);
            Assert.Equal("## ## ## ## ## 9♠ 8♠", P(s, "1"));
            Assert.Equal("## ## ## ## ## (J♠) 7♠", P(s, "2"));
            Assert.Equal("## ## ## ## ## (2♠) 9♠", P(s, "3"));
            Assert.Equal("## ## ## ## (2♠) 9♠", P(s, "8"));
            Assert.Equal("## ## ## ## 7♠ 6♠ 5♠ 4♠ 3♠ 2♠ A♠", P(s, "9"));
            Assert.Equal("K♠", P(s, "10"));

            // Pressing UnrestrictedDeal switches to the rule where an empty pile blocks a deal,
            // and Restart brings back the arranged piles, as the refusal below shows.
            Settings(s, "UnrestrictedDeal");
            s.Run("press Play");
            s.Run("press Restart");
            for (int i = 0; i < 5; i++) s.Run("tap 10");
            screen = s.Run("tap R5");
            Assert.Contains("Fill every empty column before dealing", screen);
            Assert.Contains("Sound: WrongMove", screen);
            Assert.Contains("rows: R1 10 R2 10", screen);
            Assert.Equal("## ## ## ## ## 9♠", P(s, "1"));

            s.Run("tap 2");
            Assert.Equal("J♠", P(s, "10"));
            Assert.Contains("rows: R1 0", s.Run("tap R5"));
            Assert.Equal("(J♠) K♠", P(s, "10"));
        }

        // K♠ Q♠ | J-10 | 9-8 | 7-6 | 5-4 | 3-2 | 9 A after one row; taps join them on pile 1.
        static string FinishRun(Session s)
        {
            Game.Deal(s, new[] { "K♠", "J♠", "9♠", "7♠", "5♠", "3♠", "9♠" }, new[] { "Q♠ 10♠ 8♠ 6♠ 4♠ 2♠ A♠" });
            s.Run("tap R5");
            s.Run("tap 2 6");
            s.Run("tap 3 6");
            s.Run("tap 4 6");
            s.Run("tap 5 5");
            // The deal scores nothing and each of the five moves gives 10, hence 50.
            Assert.Equal(50, Hud(s.Run("tap 6 5"), "Score"));
            return s.Run("tap 7");
        }

        [Fact]
        public void FinishedRunGoesToFoundation()
        {
            var s = Game.Playing();
            var screen = FinishRun(s);
            // 190 = 50 + 10 for moving the ace + 130 for the finished run.
            Assert.Equal(190, Hud(screen, "Score"));
            Assert.Equal(13, s.Cards("F1").Count);
            Assert.Contains("F1 K♠(13)", screen);
            Assert.Equal("## ## ## ## 2♠", P(s, "1"));
        }

        [Fact]
        public void UndoRestoresMoveWithPenalties()
        {
            var s = Game.Playing();
            Game.Deal(s, new[] { "8♠", "9♠", "6♠", "7♠" });
            // Two moves give 20; undo takes back the last move's 10, charges 5 more and counts as
            // a move: 20 - 10 - 5 = 5, moves 3.
            s.Run("tap 1");
            Assert.Equal(20, Hud(s.Run("tap 3"), "Score"));
            var screen = s.Run("press Undo");
            Assert.Contains("Sound: UndoMove", screen);
            Assert.Equal(5, Hud(screen, "Score"));
            Assert.Equal(3, Hud(screen, "Moves"));
            Assert.Equal("## ## ## ## ## 6♠", P(s, "3"));
            Assert.Equal("## ## ## ## ## 7♠", P(s, "4"));
            Assert.Equal("## ## ## ## ## 9♠ 8♠", P(s, "2"));
        }

        [Fact]
        public void UndoTakesBackDealAndRun()
        {
            var s = Game.Playing();
            FinishRun(s);
            s.Run("tap R5");
            var screen = s.Run("press Undo");
            Assert.Equal(85, Hud(screen, "Score"));
            Assert.Contains("rows: R1 0 R2 10", screen);
            Assert.Equal("## ## ## ## 2♠", P(s, "1"));

            // 85 - 130 - 10 - 5: no score left (without the 130 it would be 70).
            screen = s.Run("press Undo");
            Assert.Equal(0, Hud(screen, "Score"));
            Assert.Contains("F1 -", screen);
            Assert.Equal("## ## ## ## ## K♠ Q♠ J♠ 10♠ 9♠ 8♠ 7♠ 6♠ 5♠ 4♠ 3♠ 2♠", P(s, "1"));
            Assert.Equal("## ## ## ## (9♠) A♠", P(s, "7"));

            // The restored run is laid out in its pile again: the ace finishes it once more.
            screen = s.Run("tap 7");
            Assert.DoesNotContain("WrongMove", screen);
            Assert.Contains("F1 K♠(13)", screen);
            // The score was 0, so 0 + 10 + 130 = 140 rather than 190.
            Assert.Equal(140, Hud(screen, "Score"));
        }

        [Fact]
        public void RestrictedUndoStopsAtDealAndRun()
        {
            var s = Game.Playing();
            // Pressing UnrestrictedUndo switches to the rule where undo cannot go back past a deal
            // or a finished run, as the refused undos below show.
            Settings(s, "UnrestrictedUndo");
            Game.Deal(s, new[] { "K♠", "J♠", "9♠", "7♠", "5♠", "3♠", "9♠" }, new[] { "Q♠ 10♠ 8♠ 6♠ 4♠ 2♠ A♠" });
            s.Run("tap R5");
            s.Run("tap 2 6");
            Assert.Contains("Sound: UndoMove", s.Run("press Undo"));
            Assert.Equal("## ## ## ## ## J♠ 10♠", P(s, "2"));

            // This undo would take back the deal, so it is refused without the UndoMove sound and
            // R1 stays at 0.
            var screen = s.Run("press Undo");
            Assert.DoesNotContain("UndoMove", screen);
            Assert.Contains("rows: R1 0", screen);
            Assert.Equal("## ## ## ## ## K♠ Q♠", P(s, "1"));

            s.Run("tap 2 6");
            s.Run("tap 3 6");
            s.Run("tap 4 6");
            s.Run("tap 5 5");
            s.Run("tap 6 5");
            s.Run("tap 7");
            screen = s.Run("press Undo");
            Assert.DoesNotContain("UndoMove", screen);
            Assert.Contains("F1 K♠(13)", screen);
        }
    }
}
