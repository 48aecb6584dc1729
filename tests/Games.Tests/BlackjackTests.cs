using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Games.Tests
{
    /// <summary>The blackjack table's rules (the table jobs follow once the table's classes are in the build).</summary>
    public class BlackjackTests
    {
        static int C(int suit, int rank) { return suit * 13 + rank - 1; }

        [Fact]
        public void HandValuesAndPayouts()
        {
            Func<int[], List<int>> cards = r => r.Select(x => C(0, x)).ToList();
            Assert.Equal(17, Server.Point(cards(new[] { 1, 6 })));
            Assert.Equal(17, Server.Point(cards(new[] { 1, 6, 10 })));
            Assert.Equal(21, Server.Point(cards(new[] { 1, 1, 9 })));
            Assert.Equal(12, Server.Point(cards(new[] { 1, 1, 10 })));
            Assert.Equal(25, Server.Point(cards(new[] { 13, 12, 5 })));
            Server.Hand bj = new Server.Hand { bet = 100, cards = cards(new[] { 1, 13 }) }, split21 = new Server.Hand { bet = 100, split = true, cards = cards(new[] { 1, 13 }) };
            Server.Hand bust = new Server.Hand { bet = 100, cards = cards(new[] { 10, 6, 9 }) }, twenty = new Server.Hand { bet = 200, cards = cards(new[] { 10, 10 }) };
            Assert.True(Server.Blackjack(bj));
            Assert.False(Server.Blackjack(split21));
            Assert.Equal(150, Server.Win(bj, cards(new[] { 10, 9 })));
            Assert.Equal(0, Server.Win(split21, cards(new[] { 10, 1, 10 })));
            Assert.Equal(100, Server.Win(split21, cards(new[] { 10, 10 })));
            Assert.Equal(0, Server.Win(bj, cards(new[] { 1, 12 })));
            Assert.Equal(-200, Server.Win(twenty, cards(new[] { 1, 12 })));
            Assert.Equal(-100, Server.Win(bust, cards(new[] { 10, 6, 8 })));
            Assert.Equal(200, Server.Win(twenty, cards(new[] { 10, 6, 8 })));
            Assert.Equal(0, Server.Win(twenty, cards(new[] { 10, 5, 5 })));
            Assert.Equal(400, Server.LevelExp(2));
            Assert.Equal(1600, Server.LevelExp(3));
        }
    }
}
