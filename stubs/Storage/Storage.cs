// Stand-in for XNA 3.1 storage (Microsoft.Xna.Framework.Storage): a working replacement on the file system.
// The device is one folder (VALMERA_STORAGE, default <LocalApplicationData>/ValmeRa); containers are sub-folders.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        readonly string folder;

        public StorageDevice()
        {
            folder = Environment.GetEnvironmentVariable("VALMERA_STORAGE");
            if (string.IsNullOrEmpty(folder))
                folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValmeRa");
            Directory.CreateDirectory(folder);
        }

        public bool IsConnected { get { return Directory.Exists(folder); } }

        public long FreeSpace { get { return new DriveInfo(folder).AvailableFreeSpace; } }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(this, Directory.CreateDirectory(System.IO.Path.Combine(folder, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(StorageDevice device, string path)
        {
            StorageDevice = device;
            Path = path;
        }

        public static string TitleLocation { get { return AppContext.BaseDirectory; } }

        public string Path { get; private set; }

        public StorageDevice StorageDevice { get; private set; }

        /// <summary>
        /// Empty in this stub, because files are written straight to disk, whereas XNA commits a
        /// container's changes when it is disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
