/*
 * Checks how a pad takes control and how button edges are read: START on pad one from the splash,
 * frame-by-frame pressed and held reads, and a separate ControllingPlayers that sees START on a
 * pad nobody has claimed.
 */
using Hacky_Sack;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    public class ControllingPlayersTests
    {
        GameFixture fixture = GameFixture.get();

        [Fact]
        public void startOnPadOneLeavesTheSplashForTheMainMenuAndBGoesBack()
        {
            fixture.toSplash();
            Assert.Equal(StandardTitle.State.splashScreen, fixture.titleState());

            fixture.toMainMenu();
            // START on pad one records PlayerIndex.One in slot 0, along with a gamer whose tag is
            // the user's name.
            Assert.Equal(PlayerIndex.One, Game1.controllingPlayers.returnControllingPlayer[0]);
            Assert.Equal(System.Environment.UserName, Game1.controllingPlayers.returnGamer[0].Gamertag);
            // The title's inner menu object holds the main menu's highlight.
            StandardTitle title = (StandardTitle)GameFixture.field(Game1.title, "title");
            fixture.tap("DPADDOWN");
            Assert.Equal(1, GameFixture.field(title, "selection"));
            fixture.tap("DPADUP");
            Assert.Equal(0, GameFixture.field(title, "selection"));

            fixture.tap("B");
            Assert.Equal(StandardTitle.State.splashScreen, fixture.titleState());
        }

        [Fact]
        public void aButtonIsPressedOnTheFirstUpdateItIsDownAndHeldWhileItStaysDown()
        {
            fixture.toSplash();
            // pressedAgain starts true, so its assert passes only if the third frame really sets
            // it false.
            bool pressed = false, held = false, pressedAgain = true;
            // Each action runs after a frame of its own, so the press is read on the next frame.
            fixture.onGame(() => { VirtualPad.press("X"); },
                () => { pressed = Game1.controllingPlayers.buttonPressed(0, Buttons.X); },
                () => { pressedAgain = Game1.controllingPlayers.buttonPressed(0, Buttons.X); held = Game1.controllingPlayers.buttonHeld(0, Buttons.X); });
            // Released only after all three actions have run; two more frames let the release be
            // read.
            VirtualPad.release("X");
            fixture.step(2);

            Assert.True(pressed);
            Assert.False(pressedAgain);
            Assert.True(held);
        }

        [Fact]
        public void startOnAPadWithNobodySignedInIsNotTaken()
        {
            ControllingPlayers players = new ControllingPlayers();
            // The array is fetched by reference, so writing Start into pad two's slot fakes a
            // press there without any Update.
            GamePadState[] current = (GamePadState[])GameFixture.field(players, "padCurrent");
            current[(int)PlayerIndex.Two] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Start);

            // Pad two's START takes no slot: the call returns false and slot 0 stays empty.
            Assert.False(players.initialiseControllingPlayer());
            Assert.Null(players.returnGamer[0]);
        }
    }
}
