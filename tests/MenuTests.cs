/*
 * Drives MORE's entries, the mode screen and rounds with the virtual pad, checking credit
 * scrolling, volume steps, tell friends, the trial's challenge prompt and the full game's five-Y
 * secret. The constructor swaps console output for a StringWriter and Dispose restores it, so each
 * test reads only what the Guide wrote during it. Tests that switch to the full game set
 * Guide.IsTrialMode back to true and return to the title's main menu in finally. That way a failed
 * assert does not leave later tests in the full game or mid-round.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Hacky_Sack;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MORE's credits, options and tell friends, the trial's buy prompt and the full game's festive
    /// secret, through the title's menus and the virtual pad. The Guide stand-in writes to standard
    /// output, which each test here reads.
    /// </summary>
    public class MenuTests : IDisposable
    {
        GameFixture fixture = GameFixture.get();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with an empty writer.
        /// </summary>
        public MenuTests() { Console.SetOut(output); }

        public void Dispose() { Console.SetOut(console); }

        /// <summary>MORE, and A on its entry (0 CREDITS, 1 OPTIONS, 3 TELL FRIENDS); the menu keeps its highlight between visits.</summary>
        void openMore(int entry)
        {
            fixture.toMainMenu();
            // DPADDOWN and A open MORE, then three DPADUPs move its kept highlight back up, so the
            // entry's DPADDOWNs count from CREDITS.
            foreach (string button in new[] { "DPADDOWN", "A", "DPADUP", "DPADUP", "DPADUP" }) fixture.tap(button);
            for (int i = 0; i < entry; i++) fixture.tap("DPADDOWN");
            fixture.tap("A");
        }

        /// <summary>PLAY, KEEPY-UPPY: the mode screen; the full game only once past the splash, where it would start score syncing.</summary>
        void toModeScreen(bool fullGame)
        {
            fixture.toMainMenu();
            // Trial mode is set only once the main menu is reached; the two A taps then pick PLAY
            // and KEEPY-UPPY.
            Guide.IsTrialMode = !fullGame;
            fixture.tap("A");
            fixture.tap("A");
        }

        float firstCredit()
        {
            // Y of the first line of the first credit module; it gets smaller as the credits move
            // up the screen.
            return ((Credits.CreditModule[])GameFixture.field(Game1.title.more.credits, "credits"))[0].creditVects[0].Y;
        }

        [Fact]
        public void creditsScrollByThemselvesUpAndDownHeldScrollThemAndAOrBGoesBack()
        {
            openMore(0);
            Assert.Equal(StandardMoreMenu.State.credits, Game1.title.more.getState);
            float start = firstCredit();
            // They wait 2 s, then move up 1.5 pixels a frame.
            fixture.step(150);
            float scrolled = firstCredit();
            // At 60 frames a second, 150 frames are about 120 of waiting and 30 of movement, about
            // 45 pixels; 10 to 80 leaves room for timing.
            Assert.InRange(start - scrolled, 10, 80);

            // Held, 10 pixels a frame.
            VirtualPad.press("DPADUP");
            fixture.step(10);
            VirtualPad.release("DPADUP");
            float up = firstCredit();
            // Ten held frames at 10 pixels would be about 100; asking only for more than 60 allows
            // for frames before the press is read.
            Assert.True(scrolled - up > 60);
            VirtualPad.press("DPADDOWN");
            fixture.step(3);
            VirtualPad.release("DPADDOWN");
            // DPADDOWN moves the credits back down, so Y grows again.
            Assert.True(firstCredit() > up);

            fixture.tap("B");
            Assert.Equal(StandardMoreMenu.State.browse, Game1.title.more.getState);
            // A opens CREDITS again and a second A leaves it, showing A also goes back.
            fixture.tap("A");
            fixture.tap("A");
            Assert.Equal(StandardMoreMenu.State.browse, Game1.title.more.getState);
        }

        [Fact]
        public void creditsHeldDownStopAtTheFirstAndHeldUpStartAgainFromBelowAfterTheLast()
        {
            openMore(0);
            // Thirty held frames are enough to reach the stop at the first credit's starting
            // place.
            VirtualPad.press("DPADDOWN");
            fixture.step(30);
            VirtualPad.release("DPADDOWN");
            // The first credit starts at the screen's centre.
            Assert.True(firstCredit() <= 360);

            VirtualPad.press("DPADUP");
            try
            {
                // Held up, the first credit leaves the top (Y below 0) and then comes back from
                // below the screen's centre after the last one.
                Assert.True(fixture.waitFor(() => firstCredit() < 0, 300));
                Assert.True(fixture.waitFor(() => firstCredit() > 360, 600));
            }
            finally
            {
                // Released and backed out in finally, so a failed wait does not leave the pad held
                // or the credits open.
                VirtualPad.release("DPADUP");
                fixture.tap("B");
            }
        }

        [Fact]
        public void optionsLeftAndRightStepTheVolumesByTenShownInTheEntries()
        {
            openMore(1);
            // The array is read once, so the later asserts depend on the menu updating these same
            // strings.
            string[] entries = (string[])GameFixture.field(GameFixture.field(Game1.title.more, "options"), "strings");
            // Game1 sets music 20 and SFX 50.
            Assert.Equal(new[] { "SFX VOLUME: 50%", "MUSIC VOLUME: 20%" }, entries);

            fixture.tap("DPADRIGHT");
            Assert.Equal("SFX VOLUME: 60%", entries[0]);
            // Compared to 3 decimal places; each step of 10 in the entry is 0.1 of MasterVolume.
            Assert.Equal(0.6f, SoundEffect.MasterVolume, 3);
            fixture.tap("DPADDOWN");
            fixture.tap("DPADLEFT");
            Assert.Equal("MUSIC VOLUME: 10%", entries[1]);
            Assert.Equal(0.1f, MediaPlayer.Volume, 3);

            // DPADRIGHT puts music back to 20, DPADUP and DPADLEFT put SFX back to 50, and B
            // returns to MORE's list.
            foreach (string button in new[] { "DPADRIGHT", "DPADUP", "DPADLEFT", "B" }) fixture.tap(button);
            Assert.Equal(StandardMoreMenu.State.browse, Game1.title.more.getState);
        }

        [Fact]
        public void volumesStopAtZeroAndAHundred()
        {
            openMore(1);
            string[] entries = (string[])GameFixture.field(GameFixture.field(Game1.title.more, "options"), "strings");
            Action<string, int> taps = (button, count) => { for (int i = 0; i < count; i++) fixture.tap(button); };

            // From 50, five steps reach 100 and the sixth shows the cap; eleven down from 100
            // reach 0 with one to spare; five up restore 50.
            taps("DPADRIGHT", 6);
            Assert.Equal("SFX VOLUME: 100%", entries[0]);
            Assert.Equal(1f, SoundEffect.MasterVolume);
            taps("DPADLEFT", 11);
            Assert.Equal("SFX VOLUME: 0%", entries[0]);
            Assert.Equal(0f, SoundEffect.MasterVolume);
            taps("DPADRIGHT", 5);

            fixture.tap("DPADDOWN");
            // Music from 20: eight steps reach 100 and the ninth checks the cap; after 0, two
            // steps restore 20.
            taps("DPADRIGHT", 9);
            Assert.Equal("MUSIC VOLUME: 100%", entries[1]);
            Assert.Equal(1f, MediaPlayer.Volume);
            taps("DPADLEFT", 11);
            Assert.Equal("MUSIC VOLUME: 0%", entries[1]);
            Assert.Equal(0f, MediaPlayer.Volume);
            taps("DPADRIGHT", 2);
            fixture.tap("B");
        }

        [Fact]
        public void tellFriendsWritesTheMessageToFriendsThroughTheGuide()
        {
            openMore(3);

            // The expected line is built from the menu's private tellFriendsMessage, so the check
            // does not depend on the message's wording.
            Assert.Contains("[Guide] Message from One to []: " + GameFixture.field(Game1.title.more, "tellFriendsMessage"), output.ToString());
            // Sending opens no screen of its own: MORE stays on its list.
            Assert.Equal(StandardMoreMenu.State.browse, Game1.title.more.getState);
        }

        [Fact]
        public void inTheTrialEnduranceFiveYAndAOnTheReplayPromptAskToTakeTheChallengeAndNothingIsBought()
        {
            // Counts prompt lines in all output so far, so the totals below add up across the
            // test.
            Func<int> prompts = () => Regex.Matches(output.ToString(), @"\[Guide\] TAKE THE CHALLENGE\?").Count;
            Func<string> round = () => GameFixture.field(Game1.gamePlay, "state").ToString();
            try
            {
                toModeScreen(false);
                // The trial opens on TIME TRIAL.
                Assert.Equal(1, GameFixture.field(Game1.title, "modeSelection"));
                // DPADUP moves to entry 0; A on it in the trial shows the prompt, and the screen
                // stays on selectMode.
                fixture.tap("DPADUP");
                fixture.tap("A");
                Assert.Equal(1, prompts());
                Assert.Equal("selectMode", GameFixture.field(Game1.title, "state").ToString());

                // The box closes with no button chosen, and the screen goes on reading the pad.
                for (int i = 0; i < 4; i++) fixture.tap("Y");
                // Four Y taps add no prompt; the fifth, the same count that gives the full game's
                // secret, shows the prompt again, and easterEgg stays false.
                Assert.Equal(1, prompts());
                fixture.tap("Y");
                Assert.Equal(2, prompts());
                Assert.False(Game1.easterEgg);

                // A round of TIME TRIAL, ended with B.
                fixture.tap("DPADDOWN");
                fixture.tap("A");
                // menus is false because the A above already started the round from the mode
                // screen.
                fixture.toRound(menus: false);
                // B ends the round; up to 30 taps are tried until postGame is reached.
                for (int i = 0; i < 30 && round() != "postGame"; i++) fixture.tap("B");
                // The results, then the replay prompt.
                Assert.True(fixture.waitFor(() => round() == "postGame" && (int)GameFixture.field(Game1.gamePlay, "stage") == 8, 900));
                // YES on the replay prompt shows the challenge prompt a third time.
                fixture.tap("A");
                Assert.Equal(3, prompts());

                // YES still replays.
                Assert.True(fixture.waitFor(() => round() == "preGame", 600));
                // Still the trial, with no Marketplace line: nothing was bought.
                Assert.True(Guide.IsTrialMode);
                Assert.DoesNotContain("[Guide] Marketplace", output.ToString());
            }
            finally { fixture.onGame(Game1.returnToTitleMainMenu); }
        }

        [Fact]
        public void inTheFullGameFiveYOnTheModeScreenGiveARoundWithThePuddingTheWinterBackgroundAndTheSecondTrack()
        {
            try
            {
                toModeScreen(true);
                // Five Y taps in one visit to the mode screen turn on the secret.
                for (int i = 0; i < 5; i++) fixture.tap("Y");
                // The full game opens on ENDURANCE.
                fixture.tap("A");
                Assert.True(fixture.waitFor(() => Game1.state == Game1.State.playingGame, 600));

                string ball = null, background = null;
                Song song = null;
                // Read inside onGame, so the values come from the game's own thread between its
                // Updates.
                fixture.onGame(() =>
                {
                    ball = ((Texture2D)GameFixture.field(Game1.hackySack, "ball")).Name;
                    background = ((Texture2D)GameFixture.field(Game1.background, "currentBackground")).Name;
                    song = MediaPlayer.Queue.ActiveSong;
                });
                Assert.Equal("christmasPud", ball);
                Assert.Equal("grassBackgroundWinter", background);
                // Assert.Same requires the very Song object held in loop2.
                Assert.Same(Game1.loop2, song);
                Assert.False(Game1.timeTrial);

                // Leaving for the menu ends it, back on the first track.
                fixture.onGame(Game1.returnToTitleMainMenu, () => song = MediaPlayer.Queue.ActiveSong);
                // The second action runs a frame after the return to the menu, so by then the
                // track has switched back.
                Assert.False(Game1.easterEgg);
                Assert.Same(Game1.loop1, song);
            }
            finally
            {
                // Restores the trial for later tests even if an assert fails.
                Guide.IsTrialMode = true;
                fixture.onGame(Game1.returnToTitleMainMenu);
            }
        }

        [Fact]
        public void theFestiveSecretNeedsFiveYInOneVisitToTheModeScreenAndBackingOutEndsIt()
        {
            try
            {
                toModeScreen(true);
                // Four Y, then B off the screen and A back on it, start the count again, so one
                // more Y is not enough.
                for (int i = 0; i < 4; i++) fixture.tap("Y");
                fixture.tap("B");
                fixture.tap("A");
                fixture.tap("Y");
                Assert.False(Game1.easterEgg);

                // Four more Y make five in this visit.
                for (int i = 0; i < 4; i++) fixture.tap("Y");
                Assert.True(Game1.easterEgg);
                // B off the mode screen turns the secret off.
                fixture.tap("B");
                Assert.False(Game1.easterEgg);
            }
            finally
            {
                Guide.IsTrialMode = true;
                fixture.onGame(Game1.returnToTitleMainMenu);
            }
        }
    }
}
