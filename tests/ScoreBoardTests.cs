/*
 * Checks HSTopScoreListContainer's rules directly: order and ties, one entry per gamertag, the
 * 1000-entry cap, paging with one-based ranks, lists filtered to a gamer and friends, the page
 * that holds a gamertag, and a save and load round trip. boards builds a four-board container from
 * tag and score pairs. fullList flattens one board into "tag:score" strings for comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Hacky_Sack;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules of HSTopScoreListContainer, on containers of their own, without a game.
    /// </summary>
    public class ScoreBoardTests
    {
        /// <summary>
        /// Arguments are read as tag and score pairs. An odd count throws IndexOutOfRangeException
        /// at i + 1, and a wrong type throws InvalidCastException.
        /// </summary>
        static HSTopScoreListContainer boards(int board, params object[] tagsAndScores)
        {
            HSTopScoreListContainer container = new HSTopScoreListContainer(4, 1000);
            for (int i = 0; i < tagsAndScores.Length; i += 2)
                container.addEntry(board, new TopScoreEntry((string)tagsAndScores[i], (int)tagsAndScores[i + 1]), null);
            return container;
        }

        static List<string> fullList(HSTopScoreListContainer container, int board)
        {
            // Sizes one page to the whole board, so page 0 holds every entry. On an empty board,
            // Math.Max gives a one-slot page whose null entry is skipped, returning an empty list.
            TopScoreEntry[] page = new TopScoreEntry[Math.Max(1, container.getFullListSize(board))];
            container.fillPageFromFullList(board, 0, page);
            List<string> list = new List<string>();
            foreach (TopScoreEntry entry in page)
                if (entry != null)
                    list.Add(entry.Gamertag + ":" + entry.Score);
            return list;
        }

        [Fact]
        public void boardIsOrderedHighestFirstAndTiesKeepTheEarlierEntryAhead()
        {
            HSTopScoreListContainer container = boards(2, "a", 5, "b", 50, "c", 20, "d", 20, "e", 1);

            // c and d both score 20. c was added first and stays ahead.
            Assert.Equal(new[] { "b:50", "c:20", "d:20", "a:5", "e:1" }, fullList(container, 2));
        }

        [Fact]
        public void gamertagKeepsOneEntryReplacedOnlyByAHigherScore()
        {
            HSTopScoreListContainer container = boards(0, "a", 30, "b", 20);

            // A lower score (10) or an equal one (30) for "a" changes nothing.
            container.addEntry(0, new TopScoreEntry("a", 10), null);
            container.addEntry(0, new TopScoreEntry("a", 30), null);
            Assert.Equal(new[] { "a:30", "b:20" }, fullList(container, 0));

            // A higher score replaces b's entry and moves it to the top.
            container.addEntry(0, new TopScoreEntry("b", 40), null);
            Assert.Equal(new[] { "b:40", "a:30" }, fullList(container, 0));
        }

        [Fact]
        public void boardHoldsAtMostTheCapDroppingTheLowest()
        {
            HSTopScoreListContainer container = new HSTopScoreListContainer(4, 1000);
            // Scores 10 to 10000 fill the board to its cap of 1000. The last place is p1 with 10.
            for (int i = 1; i <= 1000; i++)
                container.addEntry(1, new TopScoreEntry("p" + i, i * 10), null);
            Assert.Equal(1000, container.getFullListSize(1));

            // Below the last place: not added.
            container.addEntry(1, new TopScoreEntry("low", 5), null);
            // Above it: added, and the lowest (p1, 10) drops off.
            container.addEntry(1, new TopScoreEntry("high", 15), null);

            List<string> list = fullList(container, 1);
            Assert.Equal(1000, list.Count);
            Assert.Equal("p1000:10000", list[0]);
            // "high" at 15 is above the old last place of 10, so it enters at the bottom after p1
            // drops off.
            Assert.Equal("high:15", list[999]);
            Assert.DoesNotContain("p1:10", list);
            Assert.DoesNotContain("low:5", list);
        }

        [Fact]
        public void pageHoldsItsSliceWithOneBasedRanksAndNullsPastTheEnd()
        {
            HSTopScoreListContainer container = new HSTopScoreListContainer(4, 1000);
            for (int i = 0; i < 25; i++)
                container.addEntry(0, new TopScoreEntry("p" + i, 100 - i), null);
            TopScoreEntry[] page = new TopScoreEntry[10];

            // Page 1 of a 10-slot page covers entries 10 to 19, with ranks 11 to 20.
            container.fillPageFromFullList(0, 1, page);
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal("p" + (10 + i), page[i].Gamertag);
                Assert.Equal(11 + i, page[i].RankAtLastPageFill);
            }

            // Page 2 holds the last five entries, ranked 21 to 25. The other slots are null.
            container.fillPageFromFullList(0, 2, page);
            for (int i = 0; i < 5; i++)
                Assert.Equal(21 + i, page[i].RankAtLastPageFill);
            for (int i = 5; i < 10; i++)
                Assert.Null(page[i]);

            // A page past the end and an empty board both give all nulls.
            container.fillPageFromFullList(0, 3, page);
            Assert.All(page, entry => Assert.Null(entry));
            container.fillPageFromFullList(1, 0, page);
            Assert.All(page, entry => Assert.Null(entry));
        }

        [Fact]
        public void filteredListHoldsTheGamerAndFriendsRankedOnThatList()
        {
            HSTopScoreListContainer container = boards(0, "x1", 90, "friendA", 80, "x2", 70, "me", 60, "x3", 50, "friendB", 40);
            SignedInGamer me = new SignedInGamer("me", "friendA", "friendB", "friendC");
            TopScoreEntry[] page = new TopScoreEntry[2];

            // Counts only entries on the board: friendA, me and friendB. friendC has none, and
            // board 1 is empty.
            Assert.Equal(3, container.getFilteredListSize(0, me));
            Assert.Equal(0, container.getFilteredListSize(1, me));

            container.fillPageFromFilteredList(0, 0, page, me);
            Assert.Equal("friendA", page[0].Gamertag);
            // Ranks are positions within the filtered list, not on the full board: friendA is
            // second overall but first here.
            Assert.Equal(1, page[0].RankAtLastPageFill);
            Assert.Equal("me", page[1].Gamertag);
            Assert.Equal(2, page[1].RankAtLastPageFill);

            container.fillPageFromFilteredList(0, 1, page, me);
            Assert.Equal("friendB", page[0].Gamertag);
            Assert.Equal(3, page[0].RankAtLastPageFill);
            Assert.Null(page[1]);

            // Without friends only the gamer's own entry is on it.
            SignedInGamer loner = new SignedInGamer("x2");
            Assert.Equal(1, container.getFilteredListSize(0, loner));
            container.fillPageFromFilteredList(0, 0, page, loner);
            Assert.Equal("x2", page[0].Gamertag);
            Assert.Equal(1, page[0].RankAtLastPageFill);
            Assert.Null(page[1]);
        }

        [Fact]
        public void gamertagPageIsThePageHoldingItsEntryOrTheFirstPage()
        {
            HSTopScoreListContainer container = new HSTopScoreListContainer(4, 1000);
            for (int i = 0; i < 25; i++)
                container.addEntry(0, new TopScoreEntry("p" + i, 100 - i), null);
            TopScoreEntry[] page = new TopScoreEntry[10];

            // p13 has index 13, which falls on page 13 / 10 = 1. That page starts with p10 at rank
            // 11.
            container.fillPageThatContainsGamertagFromFullList(0, page, "p13");
            Assert.Equal("p10", page[0].Gamertag);
            Assert.Equal(11, page[0].RankAtLastPageFill);
            Assert.Equal("p13", page[3].Gamertag);
            Assert.Equal(14, page[3].RankAtLastPageFill);

            container.fillPageThatContainsGamertagFromFullList(0, page, "p24");
            // p24 is the fifth entry on page 2, so slot 5 and the slots after it are null.
            Assert.Equal("p24", page[4].Gamertag);
            Assert.Null(page[5]);

            // A gamertag not on the board gives the first page.
            container.fillPageThatContainsGamertagFromFullList(0, page, "nobody");
            Assert.Equal("p0", page[0].Gamertag);
            Assert.Equal(1, page[0].RankAtLastPageFill);
            Assert.Equal("p9", page[9].Gamertag);
        }

        [Fact]
        public void savedBoardsLoadBackTheSame()
        {
            HSTopScoreListContainer container = boards(0, "a", 30, "b", 20, "c", 20);
            container.addEntry(3, new TopScoreEntry("Ünïcode tag", 7), null);
            MemoryStream stream = new MemoryStream();
            container.save(new BinaryWriter(stream));

            // Rewinds so the reader starts at the first written byte.
            stream.Position = 0;
            HSTopScoreListContainer loaded = new HSTopScoreListContainer(new BinaryReader(stream));

            // The loader must read exactly what save wrote, no more and no less.
            Assert.Equal(stream.Length, stream.Position);
            for (int board = 0; board < 4; board++)
                Assert.Equal(fullList(container, board), fullList(loaded, board));
            Assert.Equal(new[] { "a:30", "b:20", "c:20" }, fullList(loaded, 0));
            // A non-ASCII gamertag survives the round trip.
            Assert.Equal(new[] { "Ünïcode tag:7" }, fullList(loaded, 3));
        }
    }
}
