namespace Skieer.AutoUpdater
{
    /// <summary>
    /// Holds the update of the program that is being updated.
    /// </summary>
    public static class UpdaterSystem
    {
        public static UpdateFileSystem UpdateFileSystem { get; private set; }

        public static void SetMainProcess(string appName)
        {
            UpdateFileSystem = new UpdateFileSystem(appName);
        }
    }
}
