using System;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
namespace Hacky_Sack
{
    /// <summary>
    /// Persists Game1.globalScoreBoards through the XNA storage selector and containers. The fields
    /// result and actionRequested carry a selector request across frames.
    /// </summary>
    public class Storage
    {
        IAsyncResult result;
        object stateobj;
        /// <summary>
        /// This struct holds the data that we want to save. You can
        /// add additional fields here to store more stuff.
        /// </summary>
        public struct SaveGameData
        {
            /// <summary>
            /// name of the player who owns the save game
            /// </summary>
            public string PlayerName;

            /// <summary>
            /// location of the avatar
            /// </summary>
            public Vector2 AvatarPosition;

            /// <summary>
            /// level can be used for the unlocking of extra content, as well
            /// as limited only full game
            /// </summary>
            public int Level;

            /// <summary>
            /// score has no relevance to the saving of the game but is a common variable
            /// to have in a game that can be saved
            /// </summary>
            public int Score;
        }
        public Storage()
        {
        }
        GamePadState currentState;
        public StorageDevice device;
        public bool getStorageForAll()
        {
            // The selector is itself a Guide screen, so a request is only started while no Guide
            // is showing. The completion check below still runs, so a pending request can finish
            // while the Guide is up.
            if (!Guide.IsVisible)
            {
                // A second selector is never started while the first is pending; the flag is
                // cleared only on the frame the request completes.
                if (!actionRequested)
                {
                    result = StorageDevice.BeginShowSelector(null, null);
                    actionRequested = true;
                }
            }
            // Returns true only on the frame the selector completes; device holds the selection
            // from then on.
            if (result != null && result.IsCompleted)
            {
                device = StorageDevice.EndShowSelector(result);
                actionRequested = false;
                return true;
            }
            return false;
        }
        static string containerName = "Freestyle Football Save";
        
        /// <summary>
        /// will check for player gamepad presses of A and B
        /// A = save game
        /// B = get device
        /// </summary>
        /// <param name="gameTime"></param>
        /// 
        bool GameSaveRequested = false;
        /// <summary>
        /// A starts a selector that this method finishes itself once result completes. B starts one
        /// that is finished in the GetDevice callback.
        /// </summary>
        protected void Update(GameTime gameTime)
        {
            // The old state is kept so that a press counts only on the frame the button goes from
            // released to pressed.
            GamePadState prevState = currentState;
            
            currentState = GamePad.GetState(PlayerIndex.One);
            if (currentState.Buttons.A == Microsoft.Xna.Framework.Input.ButtonState.Pressed &&
                prevState.Buttons.A == Microsoft.Xna.Framework.Input.ButtonState.Released)
            {
                if (!Guide.IsVisible)
                {
                    // This stops a second A press from starting another selector and overwriting
                    // result before the first completes.
                    if (!GameSaveRequested)
                    {
                        GameSaveRequested = true;
                        result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);
                    }
                }
            }
            // reset the shared device
            if (currentState.Buttons.B == Microsoft.Xna.Framework.Input.ButtonState.Pressed &&
                prevState.Buttons.B == Microsoft.Xna.Framework.Input.ButtonState.Released)
            {
                if (!Guide.IsVisible)
                {
                    // This clears device so that, until GetDevice runs, no code writes to the
                    // previously chosen device.
                    device = null;
                    // call BeginShowSelector
                    stateobj = "GetDevice for Player One";
                    StorageDevice.BeginShowSelector(PlayerIndex.One, GetDevice,
                        stateobj);
                }
            }
            // GameSaveRequested is tested first so that result is never read before an A press has
            // set it; result can be null before the first request.
            if (GameSaveRequested && result.IsCompleted) 
            {
                StorageDevice d = StorageDevice.EndShowSelector(result);
                if (d != null)
                    if (d.IsConnected)
                    {
                        // DoSaveGame and DoLoadGame use the device field, so it takes the choice.
                        device = d;
                        // Order matters: DoOpen opens demobinary.sav with FileMode.Open, so
                        // DoCreate must run before it, and DoDelete runs after DoEnumerate so the
                        // file is listed before it is removed.
                        DoSaveGame();
                        DoLoadGame();
                        DoCreate(d);
                        DoOpen(d);
                        DoEnumerate(d);
                        DoDelete(d);
                        DoOpenFile();
                    }
                // This is cleared even when no usable device came back, so the next A press can
                // try again.
                GameSaveRequested = false;
            }
        }

        // callback used to enumerate StorageDevices
        private void GetDevice(IAsyncResult result)
        {
            device = StorageDevice.EndShowSelector(result);
            if (device != null)
                if (device.IsConnected)
                {
                    DoSaveGame();
                    DoLoadGame();
                    DoCreate(device);
                    DoOpen(device);
                    DoEnumerate(device);
                    DoDelete(device);
                    DoOpenFile();
                }
        }
        public void DoSaveGame()
        {
            StorageContainer container = null;
            Stream stream = null;
            try
            {
                // Open a storage container.
                IAsyncResult result = device.BeginOpenContainer(containerName, null, null);

                // Wait for the WaitHandle to become signaled.
                result.AsyncWaitHandle.WaitOne();

                container = device.EndOpenContainer(result);

                // Close the wait handle.
                result.AsyncWaitHandle.Close();


                // This must match the file name DoLoadGame reads.
                string filename = "savegame.sav";

                // Check to see whether the save exists.
                if (container.FileExists(filename))
                    // Delete it so that we can create one fresh.
                    container.DeleteFile(filename);

                // Create the file.
                stream = container.CreateFile(filename);
                // Write the score boards as binary data into the stream.
                BinaryWriter writer = new BinaryWriter(stream);
                // The byte layout is defined by save here and by the
                // HSTopScoreListContainer(BinaryReader) constructor in DoLoadGame; the two must
                // change together.
                Game1.globalScoreBoards.save(writer);
                // Close the file.
                stream.Close();

                // Dispose the container, to commit changes.
                container.Dispose();
            }
            catch (Exception ex)
            {

                //doesn't care if it wasn't possible to save the game
            }
            finally
            {
                // A write that throws still closes the file and the container.
                if (stream != null)
                    stream.Close();
                if (container != null)
                    container.Dispose();
            }
        }

        /// <summary>
        /// After this returns, Game1.globalScoreBoards is always replaced: either by the loaded
        /// boards or, when the file is missing or anything throws, by a fresh empty set. Any scores
        /// held only in memory are discarded.
        /// </summary>
        public void DoLoadGame()
        {
            StorageContainer container = null;
            Stream stream = null;
            try
            {
                // Open a storage container.
                IAsyncResult result = device.BeginOpenContainer(containerName, null, null);

                // Wait for the WaitHandle to become signaled.
                result.AsyncWaitHandle.WaitOne();

                container = device.EndOpenContainer(result);

                // Close the wait handle.
                result.AsyncWaitHandle.Close();


                string filename = "savegame.sav";

                // Check to see whether the save exists.
                if (!container.FileExists(filename))
                {
                    // If not, dispose of the container and return
                    container.Dispose();
                    // These are the same arguments as the catch fallback, so a missing save and an
                    // unreadable one start from the same empty shape.
                    Game1.globalScoreBoards = new HSTopScoreListContainer(Game1.numberScoreBoards, Game1.scoresPerBoard);
                    return;
                }

                // Open the file.
                stream = container.OpenFile(filename, FileMode.Open);

                // Read the score boards back from the binary data in the stream
                BinaryReader reader = new BinaryReader(stream);
                // The global is replaced only after the constructor finishes reading; if reading
                // throws, the catch installs an empty set instead.
                Game1.globalScoreBoards = new HSTopScoreListContainer(reader);
                // Close the file.
                stream.Close();

                // Dispose the container, to commit changes.
                container.Dispose();
            }
            catch (Exception ex)
            {
                Game1.globalScoreBoards = new HSTopScoreListContainer(Game1.numberScoreBoards, Game1.scoresPerBoard);
                //doesn't care if it wasn't possible to load the game
            }
            finally
            {
                // A read that throws still closes the file and the container.
                if (stream != null)
                    stream.Close();
                if (container != null)
                    container.Dispose();
            }
        }
        /// <summary>
        /// create the container or get access to an existing one
        /// also create the file if it doesnt exist, using resource name (or how would player know what file it is?)
        /// </summary>
        /// <param name="device"></param>
        private static void DoCreate(StorageDevice device)
        {
            // Open a storage container.
            IAsyncResult result =
                device.BeginOpenContainer("StorageDemo", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            // These calls use a container separate from the score save, so DoCreate, DoOpen,
            // DoEnumerate and DoDelete never touch savegame.sav.
            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "demobinary.sav";

            // Check to see whether the save exists.
            if (!container.FileExists(filename))
            {
                // Create the file.
                Stream stream = container.CreateFile(filename);

                // This closes the new empty file straight away so that later calls can open it.
                stream.Close();
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }
        /// <summary>
        /// opens a file that exists, to use the file resource and play with it
        /// </summary>
        /// <param name="device"></param>
        private static void DoOpen(StorageDevice device)
        {
            // Open a storage container.
            IAsyncResult result =
                device.BeginOpenContainer("StorageDemo", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // FileMode.Open throws if the file is absent. There is no try here, so the exception
            // reaches Update or GetDevice; the file is expected to come from DoCreate earlier in
            // the same sequence.
            string filename = "demobinary.sav";
            // Open the file.
            Stream stream = container.OpenFile(filename, FileMode.Open);


            // Close the file.
            stream.Close();
            container.Dispose();
        }
        /// <summary>
        /// can loop through the files available for a particular container
        /// </summary>
        /// <param name="device"></param>
        private static void DoEnumerate(StorageDevice device)
        {
            // Open a storage container.
            IAsyncResult result =
                device.BeginOpenContainer("StorageDemo", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // Get all of the file names.
            string[] files = container.GetFileNames();
            // Iterate over the file names. This enables us to determine the files.
            foreach (string file in files)
                Console.WriteLine(file);

            container.Dispose();
        }

        /// <summary>
        /// if resource exists as a file, this will remove it
        /// </summary>
        /// <param name="device"></param>
        private static void DoDelete(StorageDevice device)
        {
            // Open a storage container.
            IAsyncResult result =
                device.BeginOpenContainer("StorageDemo", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // After this runs the container no longer holds the file, so the next run of the
            // sequence creates it again in DoCreate.
            string filename = "demobinary.sav";

            // Check to see whether the save exists.
            if (container.FileExists(filename))
            {
                // Delete it so that we can create one fresh.
                container.DeleteFile(filename);
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }
        /// <summary>
        /// open and read a file as a stream
        /// </summary>
        static void DoOpenFile()
        {
            try
            {
                // Only FileNotFoundException is caught; any other failure opening or reading the
                // title file propagates.
                Stream stream = TitleContainer.OpenStream("ship.dds");
                StreamReader reader = new StreamReader(stream);

                Console.WriteLine("File Size: " + stream.Length);

                stream.Close();
            }
            catch (FileNotFoundException ex)
            {
                // If the file does not exist, do whatever is required if that happens.
            }
        }

        bool actionRequested = false;
    }
}
