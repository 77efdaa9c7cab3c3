using System.IO;
using Hacky_Sack;
using Microsoft.Xna.Framework.GamerServices;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The scoreboards' jobs as Game1 joins them: a round's score goes onto its board and
    /// into savegame.sav, comes back when the boards are loaded again, shows under Y on the main
    /// menu and in the next round's banner.
    /// </summary>
    public class ScoreBoardJobTests
    {
        GameFixture fixture = GameFixture.get();

        [Fact]
        public void aRoundsScoreIsSavedLoadedBackShownUnderYAndInTheNextBanner()
        {
            string me = System.Environment.UserName;
            HighScoresDisplay ui = Game1.title.highScoresUI;
            // Ten lower scores, so that the board has a second page; the boards are there once
            // setup has run.
            fixture.toMainMenu();
            fixture.onGame(() =>
            {
                for (int i = 1; i <= 10; i++)
                    Game1.globalScoreBoards.addEntry(1, new TopScoreEntry("filler " + i, i), null);
            });

            // A round scoring 25 touches, ended with B.
            fixture.toRound();
            fixture.onGame(() => { Game1.gamePlay.updateCurrentScore(25); VirtualPad.press("B"); }, () => { VirtualPad.release("B"); });
            TopScoreEntry[] top = new TopScoreEntry[1];
            Assert.True(fixture.waitFor(() => Game1.globalScoreBoards.getFullListSize(1) == 11, 300));
            // The save follows in the same frame.
            fixture.step(1);
            string[] saved = Directory.GetFiles(GameFixture.dataHome, "savegame.sav", SearchOption.AllDirectories);
            Assert.Single(saved);

            // Loaded again from the file, as on the next start.
            HSTopScoreListContainer before = Game1.globalScoreBoards;
            fixture.onGame(() => { Game1.storage.DoLoadGame(); Game1.globalScoreBoards.fillPageFromFullList(1, 0, top); });
            Assert.NotSame(before, Game1.globalScoreBoards);
            Assert.Equal(me + " 25", top[0].Gamertag + " " + top[0].Score);
            Assert.Equal(11, Game1.globalScoreBoards.getFullListSize(1));

            // Y on the main menu opens board 0; right is board 1, with the round's score on top.
            fixture.onGame(() => { Game1.returnToTitleMainMenu(); });
            Assert.True(fixture.waitFor(() => GameFixture.field(Game1.title, "state").ToString() == "title", 300));
            fixture.tap("Y");
            Assert.True(fixture.waitFor(() => GameFixture.field(Game1.title, "state").ToString() == "displayHighScores", 300));
            Assert.Equal(0, GameFixture.field(ui, "scoreBoardIndex"));
            fixture.tap("DPADRIGHT");
            Assert.Equal(me + " 25", ui.getGamerTag(0) + " " + ui.getGamerScore(0));
            Assert.Equal("filler 10", ui.getGamerTag(1));
            fixture.tap("DPADDOWN");
            Assert.Equal("filler 1 1", ui.getGamerTag(0) + " " + ui.getGamerScore(0));
            Assert.Equal(".....", ui.getGamerTag(1));
            fixture.tap("DPADUP");
            Assert.Equal(me, ui.getGamerTag(0));
            // The friends filter: only the gamer, who has no friends here; Y again, all of them.
            fixture.tap("Y");
            Assert.Equal(".....", ui.getGamerTag(1));
            Assert.Equal(me, ui.getGamerTag(0));
            // Down on its last page leaves the filter on: no page of the full list follows.
            fixture.tap("DPADDOWN");
            fixture.tap("DPADDOWN");
            Assert.Equal(me, ui.getGamerTag(0));
            fixture.tap("Y");
            Assert.Equal("filler 10", ui.getGamerTag(1));
            fixture.tap("DPADLEFT");
            Assert.Equal(0, GameFixture.field(ui, "scoreBoardIndex"));
            fixture.tap("B");
            Assert.True(fixture.waitFor(() => GameFixture.field(Game1.title, "state").ToString() == "title" && fixture.titleState() == StandardTitle.State.main, 300));

            // The next round's banner reads the board: the world record and the player's best.
            fixture.toRound();
            Assert.Equal(me, GameFixture.field(Game1.gamePlay, "worldRecordName"));
            Assert.Equal("25", GameFixture.field(Game1.gamePlay, "worldRecordScore"));
            Assert.Equal(25, GameFixture.field(Game1.gamePlay, "personalBest"));
            fixture.onGame(() => { Game1.returnToTitleMainMenu(); });
        }

        /// <summary>
        /// Y and the round's banner open a board on its first page, also when that page is full.
        /// </summary>
        [Fact]
        public void aBoardOfExactlyOnePageOpensOnThatPage()
        {
            HighScoresDisplay ui = Game1.title.highScoresUI;
            HSTopScoreListContainer boards = Game1.globalScoreBoards;
            string full = null, filtered = null;
            fixture.onGame(() =>
            {
                Game1.globalScoreBoards = new HSTopScoreListContainer(Game1.numberScoreBoards, Game1.scoresPerBoard);
                try
                {
                    for (int i = 0; i < 10; i++)
                        Game1.globalScoreBoards.addEntry(2, new TopScoreEntry("p" + i, 100 - i), null);
                    ui.setUpPage(2, 0);
                    full = ui.getGamerTag(0) + " " + ui.getGamerTag(9);
                    ui.setUpFilteredPage(2, 0, new SignedInGamer("p0", "p1", "p2", "p3", "p4", "p5", "p6", "p7", "p8", "p9"));
                    filtered = ui.getGamerTag(0) + " " + ui.getGamerTag(9);
                }
                finally { Game1.globalScoreBoards = boards; }
            });

            Assert.Equal("p0 p9", full);
            Assert.Equal("p0 p9", filtered);
        }
    }
}
