/*
 * Tests the choices Utils keeps in static fields: LaunchApp starts a program only while the
 * start-app choice is on, NavigateToUrl starts its target either way, and RemovePrivateData
 * deletes the user's application-data folder only after opting in. Each test works in a fresh temp
 * folder with shell scripts that leave a marker file when started; Dispose resets both choices and
 * deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CustomBA.Misc;
using Xunit;

namespace CustomBA.Tests
{
    // Utils keeps the user's choices in static fields, so its tests share one class and run in turn.
    public class UtilsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public UtilsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Utils.setStartApp(true);
            Utils.setRemoveData(false);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// An executable script that leaves the file name + ".ran" behind when it is started.
        /// </summary>
        private string Script(string name)
        {
            string path = Path.Combine(folder, name);
            // $0 is the script's own path, so starting it creates that path plus ".ran", the file
            // Ran looks for.
            File.WriteAllText(path, "#!/bin/sh\ntouch \"$0.ran\"\n");
            // Waiting for chmod makes sure the script is executable before a test starts it.
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        private static bool Ran(string script)
        {
            // The script runs in its own process, so this polls up to 100 times at 100 ms, about
            // ten seconds.
            for (int i = 0; i < 100 && !File.Exists(script + ".ran"); i++)
            {
                Thread.Sleep(100);
            }
            return File.Exists(script + ".ran");
        }

        [Fact]
        public void LaunchAppStartsTheProgramWhileTheChoiceIsOn()
        {
            string app = Script("app");
            Utils.setStartApp(true);

            Utils.LaunchApp(app);

            Assert.True(Ran(app));
        }

        [Fact]
        public void DecliningStopsTheProgramButNotTheLinks()
        {
            string app = Script("app");
            string link = Script("link");
            Utils.setStartApp(false);

            Utils.LaunchApp(app);
            Utils.NavigateToUrl(link);

            Assert.True(Ran(link));
            Assert.False(File.Exists(app + ".ran"));
        }

        [Fact]
        public void RemovePrivateDataRemovesTheUsersAppFolderOnlyOnceOptedIn()
        {
            string saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // On Unix .NET resolves ApplicationData from XDG_CONFIG_HOME, so this moves the
            // app-data folder into the temp folder; finally restores the old value.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Name");
                Directory.CreateDirectory(Path.Combine(appData, "settings"));
                File.WriteAllText(Path.Combine(appData, "settings", "user.xml"), "data");

                // The choice is expected to be off here, as Dispose leaves it after each test.
                Utils.RemovePrivateData();
                Assert.True(File.Exists(Path.Combine(appData, "settings", "user.xml")));

                Utils.setRemoveData(true);
                Utils.RemovePrivateData();
                Assert.False(Directory.Exists(appData));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
            }
        }
    }
}
