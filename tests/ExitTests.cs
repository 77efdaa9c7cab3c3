/*
 * Checks that EXIT on the full game's main menu closes the shared game only once online score
 * syncing has stopped, by recording the sync manager's state in the game's Exiting event.
 */
using Hacky_Sack;
using Microsoft.Xna.Framework.GamerServices;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    /// <summary>Closes the shared game, so its collection runs after all the others (ExitLast).</summary>
    [Collection("Exit")]
    public class ExitTests
    {
        GameFixture fixture = GameFixture.get();

        [Fact]
        public void exitInTheFullGameClosesTheGameOnlyOnceSyncingHasStopped()
        {
            OnlineDataSyncManager sync = Game1.onlineDataSyncManager;
            bool? syncingAtClose = null;
            // Syncing starts only in the full game; finally puts the trial back even if an assert
            // fails.
            Guide.IsTrialMode = false;
            try
            {
                // Setup starts syncing for the full game's signed-in gamer.
                fixture.toMainMenu();
                Assert.True(sync.Enabled);
                // Registered on the game's thread; it records true if sync is still enabled or
                // still stopping when the game closes.
                fixture.onGame(() => { fixture.Game.Exiting += delegate { syncingAtClose = sync.Enabled || sync.isStopping(); }; });

                // Two DPADDOWNs and A choose EXIT from the main menu.
                fixture.tap("DPADDOWN");
                fixture.tap("DPADDOWN");
                fixture.tap("A");
                Assert.True(fixture.waitFor(() => fixture.closed, 300));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
            // A null value, meaning Exiting never ran, also fails Assert.False.
            Assert.False(syncingAtClose);
        }
    }
}
