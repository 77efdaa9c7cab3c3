/*
 * Drives the shared running game with the virtual pad to check two screens: the box-art catalog
 * reached through MORE's OTHER GAMES, and the pause menu's how-to-play page during a round. Each
 * test steps the game with the fixture's taps and reads private fields by reflection. Each then
 * backs out, so the next test starts from a known screen.
 */
using Hacky_Sack;
using Microsoft.Xna.Framework;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    public class CatalogAndPauseTests
    {
        GameFixture fixture = GameFixture.get();

        [Fact]
        public void otherGamesFromMoreMovesBetweenTheBoxArtsAndBGoesBackToTheMoreList()
        {
            fixture.toMainMenu();
            StandardMoreMenu more = Game1.title.more;
            // MORE keeps its highlight between visits: up to CREDITS, then down to OTHER GAMES.
            foreach (string button in new[] { "DPADDOWN", "A", "DPADUP", "DPADUP", "DPADUP", "DPADDOWN", "DPADDOWN", "A" }) fixture.tap(button);
            Assert.Equal(StandardMoreMenu.State.catalog, more.getState);

            fixture.tap("DPADRIGHT");
            // selection is the catalog's highlighted box art: DPADRIGHT from 0 gives 1, and
            // DPADLEFT brings it back to 0.
            Assert.Equal(1, GameFixture.field(more.catalog, "selection"));
            fixture.tap("DPADLEFT");
            Assert.Equal(0, GameFixture.field(more.catalog, "selection"));

            // The first B leaves the catalog for MORE's list; the second B backs out again and is
            // not checked.
            fixture.tap("B");
            Assert.Equal(StandardMoreMenu.State.browse, more.getState);
            fixture.tap("B");
        }

        [Fact]
        public void startInARoundPausesAndTheHowToPlayPageDrawsWrappedTextInsideItsBox()
        {
            // Read before toRound, which also clears firstGame and paused so a session's first
            // round skips its controls page.
            Gameplay gamePlay = Game1.gamePlay;
            fixture.toRound();

            fixture.tap("START");
            // pauseState can take frames to reach 1 after START, so it is waited for, at most 300
            // frames, not read at once.
            Assert.True(fixture.waitFor(() => (int)GameFixture.field(gamePlay, "pauseState") == 1, 300));
            // RESUME, CONTROLS, HOW TO PLAY: KEEPY-UPPY.
            foreach (string button in new[] { "DPADDOWN", "DPADDOWN", "A" }) fixture.tap(button);
            Assert.Equal(2, GameFixture.field(gamePlay, "pauseDisplayState"));

            float scale = (float)GameFixture.field(gamePlay, "basicsScale");
            Rectangle box = (Rectangle)GameFixture.field(gamePlay, "pauseHUDStringBox");
            // Each pair is a text field and the field holding the position the text is drawn from.
            foreach (string[] drawn in new[] { new[] { "keepUpBasics1", "textVect1" }, new[] { "keepUpBasics2", "textVect3" }, new[] { "keepUpBasics3", "textVect4" } })
            {
                string text = (string)GameFixture.field(gamePlay, drawn[0]);
                Vector2 at = (Vector2)GameFixture.field(gamePlay, drawn[1]);
                // A newline shows the text was wrapped rather than merely short.
                Assert.Contains("\n", text);
                foreach (string line in text.Split('\n'))
                    Assert.InRange(at.X + Game1.font1.MeasureString(line).X * scale, box.X, box.Right);
                Assert.True(at.X >= box.X);
            }

            // Two B presses leave the page and then the pause; the wait confirms the round runs
            // again before going back to the main menu.
            fixture.tap("B");
            fixture.tap("B");
            Assert.True(fixture.waitFor(() => !(bool)GameFixture.field(gamePlay, "paused"), 300));
            fixture.onGame(Game1.returnToTitleMainMenu);
        }
    }
}
