using System;
using System.Collections.Generic;
using Hacky_Sack;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Two copies of the game in one process: two sync managers, each with its own scoreboards and
    /// its own signed-in gamer, meeting through the in-memory network sessions. The managers are
    /// not added to the running game; the test calls their Update itself, twice a frame as Game1
    /// does. Their game number is their own, so the running game's manager never meets them.
    /// </summary>
    public class OnlineSyncTests
    {
        static int nextGameId = 7000;

        HSTopScoreListContainer aliceBoards = new HSTopScoreListContainer(4, 1000);
        HSTopScoreListContainer bobBoards = new HSTopScoreListContainer(4, 1000);
        OnlineDataSyncManager alice;
        OnlineDataSyncManager bob;
        TimeSpan time = TimeSpan.Zero;

        public OnlineSyncTests()
        {
            Game game = GameFixture.get().Game;
            int gameId = nextGameId++;
            alice = new OnlineDataSyncManager(gameId, game);
            bob = new OnlineDataSyncManager(gameId, game);

            aliceBoards.addEntry(0, new TopScoreEntry("alice", 100), null);
            aliceBoards.addEntry(0, new TopScoreEntry("bob", 10), null);
            aliceBoards.addEntry(1, new TopScoreEntry("alice", 50), null);
            bobBoards.addEntry(0, new TopScoreEntry("bob", 200), null);
            bobBoards.addEntry(0, new TopScoreEntry("alice", 90), null);
            bobBoards.addEntry(3, new TopScoreEntry("bob", 30), null);
        }

        void frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                time += TimeSpan.FromMilliseconds(16);
                GameTime gameTime = new GameTime(time, TimeSpan.FromMilliseconds(16));
                alice.Update(gameTime);
                alice.Update(gameTime);
                bob.Update(gameTime);
                bob.Update(gameTime);
            }
        }

        static string board(HSTopScoreListContainer boards, int index)
        {
            TopScoreEntry[] page = new TopScoreEntry[10];
            boards.fillPageFromFullList(index, 0, page);
            List<string> rows = new List<string>();
            foreach (TopScoreEntry entry in page)
                if (entry != null) rows.Add(entry.Gamertag + " " + entry.Score);
            return string.Join(", ", rows);
        }

        void startBoth()
        {
            alice.start(new SignedInGamer("alice"), aliceBoards);
            bob.start(new SignedInGamer("bob"), bobBoards);
        }

        [Fact]
        public void eachManagerEndsWithTheOthersEntriesMergedByTheBoardsRules()
        {
            Assert.False(alice.Enabled);
            startBoth();
            frames(5);

            foreach (HSTopScoreListContainer boards in new[] { aliceBoards, bobBoards })
            {
                // A gamertag keeps one entry, its higher score; the board stays highest first.
                Assert.Equal("bob 200, alice 100", board(boards, 0));
                Assert.Equal("alice 50", board(boards, 1));
                Assert.Equal("", board(boards, 2));
                Assert.Equal("bob 30", board(boards, 3));
            }
            Assert.True(alice.Enabled && bob.Enabled);
        }

        [Fact]
        public void stopAtOnceLeavesTheExchangeUnderWayAndCallsBackOnce()
        {
            startBoth();
            // Alice hosts; Bob joins, sends his entries and waits for hers.
            frames(1);
            int calls = 0;
            // As Title's EXIT does, stop is called every frame until the game closes.
            for (int i = 0; i < 3; i++)
            {
                bob.stop(delegate { calls++; }, true);
                Assert.Equal(1, calls);
                Assert.False(bob.Enabled);
                Assert.False(bob.isStopping());
                frames(1);
            }
            Assert.Equal(1, calls);
            // Bob left before Alice sent hers; Alice still got his.
            Assert.Equal("bob 200, alice 90", board(bobBoards, 0));
            Assert.Equal("bob 200, alice 100", board(aliceBoards, 0));
        }

        [Fact]
        public void stopAfterTheExchangeFinishesItThenCallsBackOnce()
        {
            startBoth();
            frames(1);
            int calls = 0;
            // As Title does before the splash, which then waits while isStopping() or Enabled.
            bob.stop(delegate { calls++; }, false);
            bob.stop(delegate { calls++; }, false);
            Assert.True(bob.isStopping());
            Assert.True(bob.Enabled);
            Assert.Equal(0, calls);

            frames(3);
            Assert.Equal(1, calls);
            Assert.False(bob.Enabled);
            Assert.False(bob.isStopping());
            Assert.Equal("bob 200, alice 100", board(bobBoards, 0));
            Assert.Equal("bob 200, alice 100", board(aliceBoards, 0));
        }
    }
}
