/*
 * Drives the running game into rounds and checks play from the outside: the time-trial clock, legs
 * and arms under the virtual pad's sticks and trigger, scoring, foot and ball collision, the X, A
 * and B buttons, the post-game and replay flow, how a round ends, and trick bookkeeping. Every
 * test starts from toRound or toSplash. Most reads and writes of game objects are made inside
 * fixture.onGame. Private fields and methods are reached by reflection through of, set and trick.
 * VirtualPad is static, so any axis a test moves must be put back to zero before it ends.
 */
using System;
using System.IO;
using System.Reflection;
using Hacky_Sack;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    public class RoundTests
    {
        GameFixture fixture = GameFixture.get();

        static object of(object target, string name) { return GameFixture.field(target, name); }
        /// <summary>
        /// GetField with Instance and NonPublic finds only non-public instance fields. A misspelt
        /// or public name gives null, and SetValue then throws NullReferenceException.
        /// </summary>
        static void set(object target, string name, object value) { target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value); }
        /// <summary>
        /// Returns the name of gamePlay's state, which the tests compare with "playingGame" and
        /// "postGame".
        /// </summary>
        static string round() { return of(Game1.gamePlay, "state").ToString(); }
        /// <summary>
        /// The post-game tests wait for stages 2, 4 and 8 by number.
        /// </summary>
        static int stage() { return (int)of(Game1.gamePlay, "stage"); }

        [Fact]
        public void playKeepyUppyTimeTrialShowsItsBannerThenTheClockRuns()
        {
            fixture.toRound();

            Assert.Equal(Game1.GameType.keepUp, Game1.gameType);
            Assert.True(Game1.timeTrial);
            Assert.Equal("MEN'S KEEPY-UPPY: TIME TRIAL", of(Game1.gamePlay, "eventSubType"));
            // Takes secondsLeft once, then waits for a later read to be lower, which shows the
            // clock counts down.
            int left = (int)of(Game1.gamePlay, "secondsLeft");
            Assert.True(fixture.waitFor(() => (int)of(Game1.gamePlay, "secondsLeft") < left, 200));
        }

        [Fact]
        public void eachStickRaisesItsLegAndTheTriggerHoldsItUp()
        {
            fixture.toRound();
            // Each read is made inside onGame. A raised foot has a smaller Y, so "raised by more
            // than 100" means a Y below the start minus 100.
            Func<int, float> height = i => { float y = 0; fixture.onGame(() => y = ((Vector2[])of(Game1.player1, "ankleJoints"))[i].Y); return y; };
            float left = height(0), right = height(1);
            try
            {
                VirtualPad.axis("LEFTY", 0.5f);
                Assert.True(fixture.waitFor(() => height(0) < left - 100, 300));
                VirtualPad.axis("TRIGGERLEFT", 1);
                VirtualPad.axis("LEFTY", 0);
                // Waits until the pad state the game reads shows the left stick at zero. Otherwise
                // the leg could still be held by a stale stick value rather than by the trigger.
                Assert.True(fixture.waitFor(() => Game1.controllingPlayers.current[0].ThumbSticks.Left == Vector2.Zero, 100));
                // Ten more steps with only the trigger held. The leg must stay up.
                fixture.step(10);
                Assert.True(height(0) < left - 100);
                VirtualPad.axis("TRIGGERLEFT", 0);
                // Letting the trigger go returns the left ankle to its exact starting height and
                // sets leftFootDown.
                Assert.True(fixture.waitFor(() => height(0) == left && Game1.player1.leftFootDown, 300));

                VirtualPad.axis("RIGHTY", 0.5f);
                Assert.True(fixture.waitFor(() => height(1) < right - 100, 300));

                // While the right leg is steered, the left stick moves the left arm instead.
                VirtualPad.axis("LEFTX", 0.5f);
                Assert.True(fixture.waitFor(() => ((bool[])of(Game1.player1, "armMoved"))[0], 100));
                Assert.False((bool)of(Game1.player1, "leftAnkleActive"));
            }
            finally
            {
                // Runs even when an assert fails, so no later test starts with a stick or trigger
                // still held.
                foreach (string axis in new[] { "LEFTY", "RIGHTY", "LEFTX", "TRIGGERLEFT" }) VirtualPad.axis(axis, 0);
            }
        }

        [Fact]
        public void aTouchOfTheFallingBallScoresOneOnce()
        {
            fixture.toRound();
            // toRound starts the score at zero, so first must be 1 after one touch.
            int first = 0, again = 0;
            // A touch needs the ball on its way down and clear of both feet; set so, in place of a
            // kick and the ball's fall.
            fixture.onGame(() =>
            {
                set(Game1.hackySack, "ballDescending", true);
                set(Game1.hackySack, "tricking", false);
                Game1.player1.legPath[1] = new Vector2(0, 10);
                Game1.hackySack.kickUp(Game1.player1, 1);
                first = (int)of(Game1.gamePlay, "currentScore");
                // The second kickUp, made in the same state, must leave the score at 1. A touch is
                // counted once.
                Game1.hackySack.kickUp(Game1.player1, 1);
                again = (int)of(Game1.gamePlay, "currentScore");
            });

            Assert.Equal(1, first);
            Assert.Equal(1, again);
        }

        /// <summary>
        /// The ball meets the flat foot where both are drawn, and by the pixels of the ball that is
        /// in play: the toe end overlapped touches, a ball just clear of the heel does not, and a
        /// clear ball selected in place of the football touches nothing.
        /// </summary>
        [Fact]
        public void theFootMeetsTheBallWhereBothAreDrawn()
        {
            fixture.toRound();
            bool toe = false, heel = true, clear = true;
            fixture.onGame(() =>
            {
                Rectangle foot = Game1.player1.trainerRect[1];
                // The second texture is 96 by 96. selectBall(1) switches the sack to it.
                HackySack sack = new HackySack(GameFixture.game.Content.Load<Texture2D>("football"), new Texture2D(Game1.graphics.GraphicsDevice, 96, 96));
                // perPixelCollision is private, so it is fetched once and invoked with the player
                // and foot index 1.
                MethodInfo touches = typeof(HackySack).GetMethod("perPixelCollision", BindingFlags.Instance | BindingFlags.NonPublic);
                Func<bool> touching = () => (bool)touches.Invoke(sack, new object[] { Game1.player1, 1 });
                // Puts the ball's vertical centre on the foot's, so only X decides the overlap.
                sack.boundingRect.Y = foot.Center.Y - sack.boundingRect.Height / 2;
                // The ball's left edge sits 16 pixels inside the foot's right end, giving a
                // 16-pixel-wide overlap.
                sack.boundingRect.X = foot.Right - 16;
                toe = touching();
                // The ball's right edge ends 16 pixels before the foot's left edge. With foot.Left
                // at 200 and a width of w, X is 184 - w and the right edge is 184.
                sack.boundingRect.X = foot.Left - sack.boundingRect.Width - 16;
                heel = touching();
                // Centred on the foot, so any miss here comes from the selected ball's pixels, not
                // from position.
                sack.boundingRect.X = foot.Center.X - sack.boundingRect.Width / 2;
                sack.selectBall(1);
                clear = touching();
            });

            Assert.True(toe);
            Assert.False(heel);
            Assert.False(clear);
        }

        [Fact]
        public void xMakesTheHudSeeThroughThenHidesItThenBringsItBack()
        {
            fixture.toRound();
            Func<bool> still = () => !(bool)of(Game1.gamePlay, "alteringHud");

            // The first X leaves the HUD in place with alpha 175.
            fixture.tap("X");
            Assert.Equal(175, ((Color)of(Game1.gamePlay, "gamePlayHudColor")).A);
            fixture.tap("X");
            // The second X slides the HUD away. The test waits for alteringHud to clear before
            // reading its position, which must then be off the left edge.
            Assert.True(fixture.waitFor(still, 200));
            Assert.True(((Vector2)of(Game1.gamePlay, "gameHudVect1")).X < 0);
            fixture.tap("X");
            Assert.True(fixture.waitFor(still, 200));
            // The third X brings it back to X = 1280 * 0.1 = 128 at full alpha.
            Assert.Equal(1280 * 0.1f, ((Vector2)of(Game1.gamePlay, "gameHudVect1")).X);
            Assert.Equal(255, ((Color)of(Game1.gamePlay, "gamePlayHudColor")).A);
        }

        [Fact]
        public void aPutsTheBallBackOnTheRightFootAndBanksTheRun()
        {
            fixture.toRound();
            // Three touches and a ball moved 300 pixels left, away from the foot, so A has
            // something to move and a run to bank.
            fixture.onGame(() => { Game1.gamePlay.updateCurrentScore(3); Game1.hackySack.boundingRect.X -= 300; });

            fixture.tap("A");

            float foot = 0, ball = 0;
            fixture.onGame(() => { foot = ((Vector2[])of(Game1.player1, "ankleJoints"))[1].X; ball = Game1.hackySack.boundingRect.Center.X; });
            // The ball's centre X must land within 20 pixels of the right ankle.
            Assert.InRange(ball, foot - 20, foot + 20);
            // A resets the current score to 0 and keeps the 3 as the best.
            Assert.Equal(0, of(Game1.gamePlay, "currentScore"));
            Assert.Equal(3, of(Game1.gamePlay, "currentBestScore"));
        }

        [Fact]
        public void bEndsTheRoundWithTheFinalScoreThenTheReplayPrompt()
        {
            fixture.toRound();

            fixture.tap("B");
            // B moves to postGame at once. Stage 8, the replay prompt, comes later.
            Assert.Equal("postGame", round());
            Assert.True(fixture.waitFor(() => stage() == 8, 900));
            Assert.Equal("FINAL SCORE", of(Game1.gamePlay, "worldRecordName"));
            Assert.Equal("FS", of(Game1.gamePlay, "FR"));
            // Joins name and score so a single compare checks both: the user's own name with 0.
            Assert.Equal(Environment.UserName + " 0", of(Game1.gamePlay, "friendRecordName") + " " + of(Game1.gamePlay, "friendRecordScore"));
        }

        [Fact]
        public void aNewRecordOffersTheBragAndYesSendsTheMessageToFriends()
        {
            fixture.toRound();
            // One more than personalBest makes the round a new record, which leads to the brag
            // offer at stage 2.
            fixture.onGame(() => Game1.gamePlay.updateCurrentScore((int)of(Game1.gamePlay, "personalBest") + 1));
            fixture.tap("B");
            Assert.True(fixture.waitFor(() => stage() == 2, 900));
            fixture.tap("A");
            Assert.True(fixture.waitFor(() => stage() == 4, 300));
            Assert.Equal("***NEW RECORD***", of(Game1.gamePlay, "worldRecordName"));

            // The brag message is written to Console, so output is captured here. The finally
            // restores the old writer even if the tap throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { fixture.tap("A"); }
            finally { Console.SetOut(console); }

            Assert.Contains("I just got a new high score", output.ToString());
            Assert.True(fixture.waitFor(() => stage() == 8, 600));
        }

        [Fact]
        public void replayYesStartsTheSameModeAgainAndNoGoesBackToTheMenu()
        {
            // Runs a freestyle time trial so the replay can be checked to keep that mode.
            fixture.toRound(freestyle: true);
            fixture.tap("B");
            Assert.True(fixture.waitFor(() => stage() == 8, 900));
            fixture.tap("A");
            // menus: false because the replay itself starts the round.
            fixture.toRound(menus: false);
            Assert.Equal("MEN'S FREESTYLE: TIME TRIAL", of(Game1.gamePlay, "eventSubType"));

            fixture.tap("B");
            Assert.True(fixture.waitFor(() => stage() == 8, 900));
            // Down moves the replay prompt to its second choice, which leads to the title main
            // menu.
            fixture.tap("DPADDOWN");
            fixture.tap("A");
            Assert.True(fixture.waitFor(() => Game1.state == Game1.State.title && of(Game1.title, "state").ToString() == "title", 600));
            Assert.Equal(StandardTitle.State.main, fixture.titleState());
        }

        [Fact]
        public void onlyTheTimeTrialClockEndsTheRound()
        {
            fixture.toSplash();
            // The trial offers no endurance round; Game1's own call starts one.
            fixture.onGame(() => Game1.startGame(new GameTime(), Game1.GameType.keepUp, false));
            fixture.toRound(menus: false);
            fixture.onGame(() => set(Game1.gamePlay, "secondsLeft", 1));
            // With secondsLeft set to 1, 120 steps still leave the endurance round playing, so its
            // clock does not end it.
            fixture.step(120);
            Assert.Equal("playingGame", round());

            fixture.toRound();
            fixture.onGame(() => set(Game1.gamePlay, "secondsLeft", 1));
            // In the time trial the same setting ends the round, and the timer shows "0 : 00".
            Assert.True(fixture.waitFor(() => round() == "postGame", 200));
            Assert.Equal("0 : 00", of(Game1.gamePlay, "timerString"));
        }

        /// <summary>A trick of the given kind (Delay, Kick, FlyingKick) by a foot turned and placed so.</summary>
        static void trick(string kind, int foot, float rotation, bool crossed)
        {
            // Turns the given foot. crossed puts foot 1 at X 0 and foot 0 at X 100; otherwise the
            // order is reversed. The private method is looked up by name, so a kind with no
            // matching register method gives null and a NullReferenceException on Invoke.
            Game1.player1.trainerRotation[foot] = rotation;
            Game1.player1.trainerRect[crossed ? 1 : 0].X = 0;
            Game1.player1.trainerRect[crossed ? 0 : 1].X = 100;
            typeof(HackySack).GetMethod("register" + kind + "Trick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game1.hackySack, new object[] { Game1.player1, foot });
        }

        [Fact]
        public void theTwoFeetKeepTheirTricksApart()
        {
            fixture.toSplash();
            int combo = 0;
            fixture.onGame(() =>
            {
                Game1.hackySack.resetPosition();
                // A kick on the right foot, then a flying kick on the left. Both count, but
                // repeating the left flying kick adds nothing, so comboCount is 2.
                trick("Kick", 1, 3, false);        // RIGHT SOLE KICK
                trick("FlyingKick", 0, 3, false);  // LEFT FLYING SOLE KICK
                trick("FlyingKick", 0, 3, false);  // the same again
                combo = (int)of(Game1.gamePlay, "comboCount");
            });

            Assert.Equal(2, combo);
        }

        [Fact]
        public void theTrickSetStartsAgainOnceBothFeetHaveDoneAll24()
        {
            fixture.toSplash();
            int combo = 0, after = 0;
            bool[] performed = null;
            fixture.onGame(() =>
            {
                Game1.hackySack.resetPosition();
                // 3 kinds × 2 feet × 2 placements × 4 rotations make 48 distinct tricks, 24 per
                // foot.
                foreach (string kind in new[] { "Delay", "Kick", "FlyingKick" })
                    for (int foot = 0; foot < 2; foot++)
                        foreach (bool crossed in new[] { false, true })
                            foreach (float rotation in new[] { 3f, 1.5f, 0f, -1.5f })
                                trick(kind, foot, rotation, crossed);
                combo = (int)of(Game1.gamePlay, "comboCount");
                // Copied because the next trick call may change the array in place. The copy holds
                // the state right after the 48th trick.
                performed = (bool[])((bool[])of(Game1.hackySack, "tricksPerformed")).Clone();
                trick("Kick", 0, 3, false);
                after = (int)of(Game1.gamePlay, "comboCount");
            });

            // All 48 counted. No flag is left set, so the set has started again.
            Assert.Equal(48, combo);
            Assert.DoesNotContain(true, performed);
            // After the reset, a trick already done counts once more: 49.
            Assert.Equal(49, after);
        }
    }
}
