using System;

namespace Skieer.AutoUpdater
{
    public class FileUpdatedEventArgs : EventArgs
    {
        public FileUpdatedEventArgs(int updatedFileCount, int tatol)
        {
            UpdatedFileCount = updatedFileCount;
            Tatol = tatol;
        }

        public int UpdatedFileCount { get; }

        /// <summary>
        /// All the files of the update.
        /// </summary>
        public int Tatol { get; }
    }
}
