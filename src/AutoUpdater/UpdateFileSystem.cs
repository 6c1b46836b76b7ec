using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Skieer.AutoUpdater
{
    /// <summary>
    /// The program "appName.exe" in the current folder, and its pending update: the folder Update/
    /// there, which holds the new files in the program's own layout.
    /// </summary>
    public class UpdateFileSystem
    {
        private const string UpdateFolder = "Update";
        private readonly string appName;

        public UpdateFileSystem(string appName)
        {
            this.appName = appName;
        }

        public event EventHandler UpdateCompleted;

        public event EventHandler<FileUpdatedEventArgs> FileUpdated;

        public bool UpdateExists
        {
            get { return Directory.Exists(UpdateFolder) && Directory.GetFiles(UpdateFolder, "*", SearchOption.AllDirectories).Length > 0; }
        }

        /// <summary>
        /// Copies the update on a foreground thread, which keeps the process alive until it is done.
        /// </summary>
        public void Update()
        {
            new Thread(CopyUpdate).Start();
        }

        public void StartMainProgram()
        {
            Process.Start(Path.GetFullPath(appName + ".exe"));
        }

        private void CopyUpdate()
        {
            // The files of a running program can't be replaced. Mono's WaitForExit doesn't wait for a
            // process that isn't its child, so this polls.
            foreach (var process in Process.GetProcessesByName(appName))
                while (!process.HasExited)
                    Thread.Sleep(100);

            var files = Directory.GetFiles(UpdateFolder, "*", SearchOption.AllDirectories);
            for (var i = 0; i < files.Length; i++)
            {
                var target = files[i].Substring(UpdateFolder.Length + 1);
                var folder = Path.GetDirectoryName(target);
                if (folder.Length > 0)
                    Directory.CreateDirectory(folder);
                File.Copy(files[i], target, true);
                FileUpdated?.Invoke(this, new FileUpdatedEventArgs(i + 1, files.Length));
            }
            Directory.Delete(UpdateFolder, true);
            UpdateCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
