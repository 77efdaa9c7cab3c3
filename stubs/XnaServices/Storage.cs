// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage: the console's storage devices (hard
// drive, memory unit), which are not here. There is one device, a folder named after the game
// under the user's local application data folder (on Linux $XDG_DATA_HOME, else ~/.local/share),
// and each container is a folder in it. The files are real files on the local disk. No selector
// screen is shown. Only the members the game calls are here.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        private readonly string folder;

        private StorageDevice(string folder) { this.folder = folder; }

        /// <summary>Picks the one device at once, with no selector screen.</summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(MakeDevice(), callback, state);
        }

        /// <summary>Picks the one device at once, with no selector screen.</summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(MakeDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result) => (StorageDevice)ValueOf(result);

        /// <summary>True while the device's folder exists or can be made.</summary>
        public bool IsConnected
        {
            get
            {
                if (folder == null)
                    return false;
                try
                {
                    Directory.CreateDirectory(folder);
                    return true;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        /// <summary>Opens the container, a folder of the device, making it if it is not there.</summary>
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            if (string.IsNullOrEmpty(displayName))
                throw new ArgumentNullException(nameof(displayName));
            if (displayName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || displayName == "." || displayName == "..")
                throw new ArgumentException("Not a container name: " + displayName, nameof(displayName));
            if (!IsConnected)
                throw new IOException("The storage device's folder cannot be made: " + folder);
            string containerFolder = Path.Combine(folder, displayName);
            Directory.CreateDirectory(containerFolder);
            return CompletedAsyncResult.Complete(new StorageContainer(containerFolder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result) => (StorageContainer)ValueOf(result);

        // The folder is read each time a device is picked, so a test can set XDG_DATA_HOME first.
        private static StorageDevice MakeDevice()
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.DoNotVerify);
            string game = Assembly.GetEntryAssembly()?.GetName().Name ?? "XnaGame";
            return new StorageDevice(string.IsNullOrEmpty(root) ? null : Path.Combine(root, game));
        }

        private static object ValueOf(IAsyncResult result)
        {
            if (result is CompletedAsyncResult completed)
                return completed.Value;
            throw new ArgumentException("Not a result of this storage device.", nameof(result));
        }
    }

    /// <summary>A container: a folder of files. Files are written straight to disk.</summary>
    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;
        private bool disposed;

        internal StorageContainer(string folder) { this.folder = folder; }

        public bool FileExists(string file) => File.Exists(PathOf(file));

        public void DeleteFile(string file) => File.Delete(PathOf(file));

        /// <summary>Creates the file, or empties it if it is there.</summary>
        public Stream CreateFile(string file) => File.Create(PathOf(file));

        public Stream OpenFile(string file, FileMode mode) => File.Open(PathOf(file), mode);

        /// <summary>The names of the container's files, without their folder.</summary>
        public string[] GetFileNames()
        {
            string[] files = Directory.GetFiles(PathOf(""));
            for (int i = 0; i < files.Length; i++)
                files[i] = Path.GetFileName(files[i]);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        public void Dispose() { disposed = true; }

        private string PathOf(string file)
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            if (file == null)
                throw new ArgumentNullException(nameof(file));
            return Path.Combine(folder, file);
        }
    }
}
