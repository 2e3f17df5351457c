using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void DealHelperLaysOutPilesAndRows()
        {
            var session = Game.Playing();
            Game.Deal(session, new[] { "K♠ Q♠ J♠ 10♠ 9♠ 8♠" }, new[] { "7♠ 6♠" });
            Assert.Equal("## ## ## ## ## 8♠", Game.Pile(session, "1"));
            session.Run("tap R1");
            Assert.Equal("## ## ## ## ## 8♠ 7♠", Game.Pile(session, "1"));
            Assert.EndsWith("6♠", Game.Pile(session, "2"));
        }
    }
}
