using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Hacky_Sack;
using Microsoft.Xna.Framework;
using MyFirstLibrary;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Tests.ExitLast", "Tests")]

namespace Tests
{
    /// <summary>
    /// One Game1 for the whole test run, made and run as Program.Main does, on a thread of its own,
    /// with the virtual pad as its controller. A component of the test's steps the test along the
    /// game's frames. The storage stand-in writes under a temporary XDG_DATA_HOME.
    /// </summary>
    public class GameFixture : GameComponent
    {
        static GameFixture shared;
        public static GameFixture get()
        {
            if (shared == null) shared = new GameFixture();
            return shared;
        }

        public static Game1 game;
        public readonly List<Game1.State> statesSeen = new List<Game1.State>();
        public static readonly string dataHome = Path.Combine(Path.GetTempPath(), "hackysack-tests-" + Guid.NewGuid());
        public bool closed;
        readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();
        long frames;

        GameFixture() : base(makeGame())
        {
            game.Components.Add(this);
            new Thread(() => { game.Run(); closed = true; }) { IsBackground = true }.Start();
            // With no input the game runs through the logo (a few seconds) and the loading screen
            // (10 s) to the splash.
            waitFor(() => Game1.state == Game1.State.title, 1500);
        }

        static Game1 makeGame()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            VirtualPad.attach();
            game = new Game1();
            return game;
        }

        public override void Update(GameTime gameTime)
        {
            if (statesSeen.Count == 0 || statesSeen[statesSeen.Count - 1] != Game1.state) statesSeen.Add(Game1.state);
            // One action a frame, so that actions called one after another see frames one after another.
            Action action;
            if (work.TryDequeue(out action)) action();
            Interlocked.Increment(ref frames);
        }

        /// <summary>
        /// Runs actions on the game's thread, each after the Update of a frame of its own, in
        /// order, and waits for them.
        /// </summary>
        public void onGame(params Action[] actions)
        {
            Exception error = null;
            using (CountdownEvent done = new CountdownEvent(actions.Length))
            {
                foreach (Action action in actions)
                    work.Enqueue(() => { try { action(); } catch (Exception e) { error = error ?? e; } done.Signal(); });
                if (!done.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("the game stopped running");
            }
            if (error != null) throw new Exception("on the game's thread", error);
        }

        /// <summary>Lets the game run the given number of frames.</summary>
        public void step(int count)
        {
            long end = Interlocked.Read(ref frames) + count;
            DateTime limit = DateTime.Now.AddSeconds(60);
            while (Interlocked.Read(ref frames) < end && !closed && DateTime.Now < limit) Thread.Sleep(2);
        }

        /// <summary>Steps until the condition holds, at most the given number of frames.</summary>
        public bool waitFor(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !closed; i++)
            {
                if (condition()) return true;
                step(1);
            }
            return condition();
        }

        /// <summary>Presses a button of the virtual pad for a few frames, then lets go.</summary>
        public void tap(string button, int framesAfter = 4)
        {
            VirtualPad.press(button);
            step(3);
            VirtualPad.release(button);
            step(framesAfter);
        }

        /// <summary>Reads a private field, for checking state the game keeps to itself.</summary>
        public static object field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Back on the splash, as after B on the main menu.</summary>
        public void toSplash()
        {
            onGame(() => { Game1.returnToSplashScreen(); });
            step(2);
        }

        /// <summary>From the splash, START and on to the main menu once the border is in.</summary>
        public void toMainMenu()
        {
            toSplash();
            tap("START");
            Assert.True(waitFor(() => field(Game1.title, "state").ToString() == "title" && titleState() == StandardTitle.State.main, 600));
        }

        /// <summary>
        /// PLAY, KEEPY-UPPY (or FREESTYLE) and the mode screen's first choice, TIME TRIAL in the
        /// trial, from the main menu; or, with menus false, only what follows a round started
        /// otherwise: A moves the banner on once it is in. The controls page of a session's first
        /// round is left out (firstGame, paused).
        /// </summary>
        public void toRound(bool freestyle = false, bool menus = true)
        {
            onGame(() => { Game1.firstGame = false; typeof(Gameplay).GetField("paused", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Game1.gamePlay, false); });
            if (menus)
            {
                toMainMenu();
                foreach (string button in freestyle ? new[] { "A", "DPADDOWN", "A", "A" } : new[] { "A", "A", "A" }) tap(button);
            }
            Assert.True(waitFor(() => Game1.state == Game1.State.playingGame && field(Game1.gamePlay, "state").ToString() == "preGame" && (int)field(Game1.gamePlay, "stage") == 1, 900));
            tap("A");
            Assert.True(waitFor(() => field(Game1.gamePlay, "state").ToString() == "playingGame", 600));
        }

        public StandardTitle.State titleState()
        {
            return ((StandardTitle)field(Game1.title, "title")).getState;
        }
    }

    /// <summary>The test that closes the game runs after all the others.</summary>
    public class ExitLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName.Contains("Exit") ? 1 : 0);
        }
    }
}
