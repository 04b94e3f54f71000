// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage, which MonoGame does not have: the one
// storage device is this machine's disk, each container a folder under the user's save folder
// (LocalApplicationData, so $XDG_DATA_HOME/gravity_game on Linux).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        static string SaveFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "gravity_game"); }
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public long FreeSpace
        {
            get { return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(SaveFolder))).AvailableFreeSpace; }
        }

        public StorageContainer OpenContainer(string name)
        {
            return new StorageContainer(Directory.CreateDirectory(Path.Combine(SaveFolder, name)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path;

        public StorageContainer(string path)
        {
            Path = path;
        }

        // the folder the game runs from, where its Content/ is
        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }

        public void Dispose()
        {
        }
    }
}
