/*
 * Integration tests that copy the test output folder into a fresh temporary folder, add an old
 * data.txt and optionally an Update/ folder, then run UpdateCilent.exe under mono and check the
 * files and the captured output. Both /s and /i must copy Update/ over the folder, delete it and
 * start DemoApp. No mode, an unknown mode, or no update must leave everything as it was and start
 * nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace UpdateCilent.Tests
{
    public class UpdateTests
    {
        // A folder as the updated program has it: UpdateCilent.exe, DemoApp.exe, an old data.txt and,
        // with withUpdate, an Update/ that replaces data.txt and adds sub/more.txt.
        private static string MakeAppFolder(bool withUpdate)
        {
            // A random name keeps every test case in its own folder.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The copy brings along the programs that Run starts.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(dir, "data.txt"), "old");
            if (withUpdate)
            {
                // Creating sub also creates Update; the nested file checks that subfolders are
                // recreated in the program folder.
                Directory.CreateDirectory(Path.Combine(dir, "Update", "sub"));
                File.WriteAllText(Path.Combine(dir, "Update", "data.txt"), "new");
                File.WriteAllText(Path.Combine(dir, "Update", "sub", "more.txt"), "more");
            }
            return dir;
        }

        // Runs UpdateCilent.exe from another working folder and returns what it and DemoApp printed.
        private static string Run(string dir, string args)
        {
            // The arguments become the exe path followed by args, such as "DemoApp /s".
            var start = new ProcessStartInfo("mono", Path.Combine(dir, "UpdateCilent.exe") + " " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // A window left open fails the test instead of hanging it.
                Assert.True(process.WaitForExit(60000), "UpdateCilent did not exit");
                Assert.Equal(0, process.ExitCode);
                return process.StandardOutput.ReadToEnd();
            }
        }

        [Theory]
        [InlineData("/s")]
        [InlineData("/i")]
        public void UpdateReplacesTheFilesAndStartsTheProgram(string mode)
        {
            var dir = MakeAppFolder(true);

            var output = Run(dir, "DemoApp " + mode);

            // data.txt going from "old" to "new" shows the existing file was overwritten.
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "data.txt")));
            Assert.Equal("more", File.ReadAllText(Path.Combine(dir, "sub", "more.txt")));
            Assert.False(Directory.Exists(Path.Combine(dir, "Update")));
            Assert.Contains("DemoApp started", output);
        }

        [Theory]
        [InlineData("DemoApp", true)]
        [InlineData("DemoApp /x", true)]
        [InlineData("DemoApp /s", false)]
        public void CallsWithoutAnUpdateToApplyChangeNothing(string args, bool withUpdate)
        {
            var dir = MakeAppFolder(withUpdate);

            var output = Run(dir, args);

            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "data.txt")));
            // With an update present its files must still be there; without one there were none.
            Assert.Equal(withUpdate, File.Exists(Path.Combine(dir, "Update", "data.txt")));
            Assert.DoesNotContain("DemoApp started", output);
        }
    }
}
