// Hints and rotation, played through the host's commands on crafted one-suit deals.
using System.Collections.Generic;
using System.Linq;
using Host;
using LanvaRa;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts from Game.Playing, whose tutorial is closed. Most then lay out a crafted
    /// deal with Game.Deal, where every card left unnamed is a 2♥, so only the named spades can
    /// make useful moves.
    /// </summary>
    public class HintLayoutTests
    {
        [Fact]
        public void HintShowsTheMoveCountAndSlidesACopyOfTheRunToItsPile()
        {
            var session = Game.Playing();
            // Pile 1 shows 9♠ and pile 2 shows 2♠. Row R1 then gives 8♠ to pile 1 and 10♠ to pile
            // 2, so after the tap the only useful move is the run 9♠ 8♠ onto the 10♠.
            Game.Deal(session, new[] { "9♠", "2♠" }, new[] { "8♠ 10♠" });
            session.Run("tap R1");

            var screen = session.Run("press Hint");

            Assert.Contains("Move 1 of 1", screen);
            Assert.Contains("hint: 9♠ 8♠ -> 2", screen);
            // The hint slides a copy, so the real cards stay where they were: pile 1 still ends in
            // the run and pile 2 in the 10♠.
            Assert.EndsWith("9♠ 8♠", Game.Pile(session, "1"));
            Assert.EndsWith("10♠", Game.Pile(session, "2"));
        }

        [Fact]
        public void RepeatedHintsCountThroughTheMovesAndStartOverWhenTheMovesChange()
        {
            var session = Game.Playing();
            // Pile 4 holds 8♠ over a face-down 4♠. Either 10♠ can take the 9♠, and the 8♠ can go
            // onto the 9♠, which makes three moves.
            Game.Deal(session, new[] { "9♠", "10♠", "10♠", "4♠ 8♠", "5♠" });

            // The fourth press wraps back to the first move because the list of moves has not
            // changed.
            var expected = new[] { ("1 of 3", "9♠ -> 2"), ("2 of 3", "9♠ -> 3"), ("3 of 3", "8♠ -> 1"), ("1 of 3", "9♠ -> 2") };
            foreach (var (count, hint) in expected)
            {
                var screen = session.Run("press Hint");
                Assert.Contains("Move " + count, screen);
                Assert.Contains("hint: " + hint, screen);
            }

            // 8♠ joins 9♠ and turns 4♠, which can go on 5♠: still three moves, but other ones.
            session.Run("tap 4");
            Assert.EndsWith("9♠ 8♠", Game.Pile(session, "1"));
            // The new list is 9♠ 8♠ onto pile 2 or 3, plus 4♠ onto 5♠, so counting restarts at 1
            // instead of going on from the earlier count.
            var changed = session.Run("press Hint");
            Assert.Contains("Move 1 of 3", changed);
            Assert.Contains("hint: 9♠ 8♠ -> 2", changed);
        }

        [Fact]
        public void WithoutUsefulMovesTheHintSaysWhatIsLeftToDo()
        {
            var session = Game.Playing();
            // Pile 5 (A 2 3 4 under 5♠) pours onto 6♠ and leaves an empty column.
            Game.Deal(session, new[] { "", "", "", "", "A♠ 2♠ 3♠ 4♠ 5♠", "6♠" });
            // Each tap moves pile 5's top card onto pile 6 and turns the next one up: 5♠, then 4♠
            // down to A♠, five taps in all.
            for (int i = 0; i < 5; i++) session.Run("tap 5");
            Assert.Equal("", Game.Pile(session, "5"));

            var screen = session.Run("press Hint");
            Assert.Contains("Move a card to an empty column", screen);
            Assert.DoesNotContain("hint:", screen);

            // With the default deal rule a row may go out while a column is empty, so R1 fills it.
            // No rows are given, so every dealt card is a 2♥ and no useful move appears.
            session.Run("tap R1");
            screen = session.Run("press Hint");
            Assert.Contains("Deal a new row", screen);
            Assert.DoesNotContain("Move a card to an empty column", screen);

            // Once all five rows are dealt, only the message that no moves remain is left.
            foreach (var row in new[] { "R2", "R3", "R4", "R5" }) session.Run("tap " + row);
            screen = session.Run("press Hint");
            Assert.Contains("No moves left", screen);
            Assert.DoesNotContain("Deal a new row", screen);
            Assert.DoesNotContain("hint:", screen);
        }

        [Fact]
        public void AutoHintComesAfterFifteenIdleSecondsOnlyWithTheSettingOnAndATouchClearsIt()
        {
            var session = Game.Playing();
            Game.Deal(session, new[] { "9♠", "10♠" });

            // Sixteen idle seconds pass the fifteen-second threshold, and the hint appears without
            // a press.
            var screen = session.Run("wait 16");
            Assert.Contains("Move 1 of 1", screen);
            Assert.Contains("hint: 9♠ -> 2", screen);

            // A touch on a card that cannot move clears the hint at once.
            screen = session.Run("tap 3");
            Assert.DoesNotContain("Move 1 of 1", screen);
            Assert.DoesNotContain("hint:", screen);

            session.Run("press Settings");
            // The toggle starts on, so one press shows it cleared.
            Assert.Contains("[ ] AutoHints", session.Run("press AutoHints"));
            session.Run("press Done");
            // With the setting off, the same idle wait brings no hint.
            screen = session.Run("wait 16");
            Assert.DoesNotContain("Move 1 of 1", screen);
            Assert.DoesNotContain("hint:", screen);
        }

        [Fact]
        public void RotationMovesThePilesToTheOtherLayoutFitsTheBackgroundAndLaysTheCardsOutAgain()
        {
            var session = Game.Playing();
            // The rows put K♠ on pile 1 and 8..Q on pile 2 (2..7 under them): Q down to 2 pour onto
            // the K, so pile 1 holds 5 face-down and 17 face-up cards.
            Game.Deal(session, new[] { "", "2♠ 3♠ 4♠ 5♠ 6♠ 7♠" }, new[] { "2♠ 8♠", "2♠ 9♠", "2♠ 10♠", "2♠ J♠", "K♠ Q♠" });
            // The five rows put 2♠ four times and then K♠ on pile 1, and 8♠ up to Q♠ over the 7♠
            // on pile 2.
            foreach (var row in new[] { "R1", "R2", "R3", "R4", "R5" }) session.Run("tap " + row);
            // Each card on pile 2 sits on a lower one, so every tap moves a single card. Q♠ down
            // to 7♠ are already face up, then 6♠ to 2♠ follow as each is turned, eleven taps in
            // all.
            for (int i = 0; i < 11; i++) session.Run("tap 2");
            Assert.EndsWith("K♠ Q♠ J♠ 10♠ 9♠ 8♠ 7♠ 6♠ 5♠ 4♠ 3♠ 2♠", Game.Pile(session, "1"));

            // Portrait positions and step are recorded so the second rotation can be checked to
            // restore them.
            var portrait = Places(session);
            float portraitStep = Step(session);
            AssertLayout(session, false);
            // Pile 2 is now empty, which gives a hint that the rotation has to clear.
            Assert.Contains("Move a card to an empty column", session.Run("press Hint"));

            // Rotating swaps the screen size and closes the open hint.
            var screen = session.Run("rotate");
            Assert.StartsWith("=== 1920x1080", screen);
            Assert.DoesNotContain("Move a card to an empty column", screen);
            AssertLayout(session, true);
            Assert.NotEqual(portrait["1"], Places(session)["1"]);
            // The long pile is squeezed to fit the lower screen.
            Assert.True(Step(session) < portraitStep - 0.01f, "pile 1 not squeezed in landscape: step " + Step(session));

            screen = session.Run("rotate");
            Assert.StartsWith("=== 1080x1920", screen);
            AssertLayout(session, false);
            // Positions are compared as formatted strings, so they must come back identical as
            // text; the step is compared to three decimals.
            Assert.Equal(portrait, Places(session));
            Assert.Equal(portraitStep, Step(session), 3);
        }

        /// <summary>
        /// The ten tableau piles 1-10, the deal rows R1-R5 and the foundations F1-F8, 23 names in
        /// all, walked by both Places and AssertLayout.
        /// </summary>
        private static readonly string[] Names = Enumerable.Range(1, 10).Select(i => i.ToString())
            .Concat(Enumerable.Range(1, 5).Select(i => "R" + i)).Concat(Enumerable.Range(1, 8).Select(i => "F" + i)).ToArray();

        private static Dictionary<string, string> Places(Session session)
        {
            // Each position is stored as its ToString text, so two layouts compare by plain
            // dictionary equality.
            return Names.ToDictionary(name => name, name => session.Pile(name).transform.position.ToString());
        }

        /// <summary>
        /// How far apart pile 1's top two cards lie.
        /// </summary>
        private static float Step(Session session)
        {
            var cards = session.Pile("1").GetCards();
            // Positive when the top card lies below the one under it; a smaller value means a
            // tighter fan.
            return cards[cards.Count - 2].GetTransform().position.y - cards[cards.Count - 1].GetTransform().position.y;
        }

        /// <summary>
        /// Every pile on screen; foundations and deal rows above the tableau in portrait, in columns
        /// left and right of it in landscape; the background covering the camera's view.
        /// </summary>
        private static void AssertLayout(Session session, bool landscape)
        {
            var camera = Camera.main;
            // The orthographic size is half the view height in world units, and half the width
            // follows from the aspect ratio: a size of 5 at 16:9 gives about 8.89.
            float halfHeight = camera.orthographicSize, halfWidth = halfHeight * camera.aspect;
            Vector3 At(string name) => session.Pile(name).transform.position;
            foreach (var name in Names)
            {
                var p = At(name);
                // Each pile's anchor must stay at least 0.5 units inside the left and right edges
                // and 0.7 inside the top and bottom.
                Assert.True(Mathf.Abs(p.x) + 0.5f <= halfWidth && Mathf.Abs(p.y) + 0.7f <= halfHeight, name + " off screen at " + p);
            }
            // The top card of the long pile 1 must keep the same 0.7 margin from the bottom edge,
            // which is what the landscape squeeze has to achieve.
            var top = session.Pile("1").GetCards().Last().GetTransform().position;
            Assert.True(top.y - 0.7f >= -halfHeight, "pile 1 runs off the screen: " + top);

            if (landscape)
            {
                // In landscape the foundations form one column at a single x, more than a unit
                // left of pile 1 and at different heights; the deal rows form a column right of
                // pile 10.
                Assert.Equal(At("F1").x, At("F8").x, 3);
                Assert.True(At("F1").x < At("1").x - 1f && At("F1").y != At("F8").y);
                Assert.Equal(At("R1").x, At("R5").x, 3);
                Assert.True(At("R1").x > At("10").x + 1f);
            }
            else
            {
                // In portrait the foundations share one row, and both they and the deal rows sit
                // more than a unit above the tableau.
                Assert.Equal(At("F1").y, At("F8").y, 3);
                Assert.True(At("F1").y > At("1").y + 1f && At("R1").y > At("1").y + 1f);
            }

            // The background sprite must span the view plus 0.1 units in each direction, checked
            // to two decimals.
            var background = Object.FindObjectOfType<BackgroundBehaviour>().GetComponent<SpriteRenderer>().size;
            Assert.Equal(2 * halfWidth + 0.1f, background.x, 2);
            Assert.Equal(2 * halfHeight + 0.1f, background.y, 2);
        }
    }
}
