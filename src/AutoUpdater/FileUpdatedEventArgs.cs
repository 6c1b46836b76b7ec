using System;

namespace Skieer.AutoUpdater
{
    public class FileUpdatedEventArgs : EventArgs
    {
        public FileUpdatedEventArgs(int updatedFileCount, int total)
        {
            UpdatedFileCount = updatedFileCount;
            Total = total;
        }

        public int UpdatedFileCount { get; }

        /// <summary>
        /// All the files of the update.
        /// </summary>
        public int Total { get; }
    }
}
