using System;
using System.IO;
using System.Windows;
using CustomBA.Properties;

namespace CustomBA.Misc
{
    public class Utils
    {
        /// <summary>
        /// Launching is on until the UI turns it off. Data removal stays off until the user opts
        /// in.
        /// </summary>
        private static bool startApp = true;
        private static bool removeData = false;

        public static void NavigateToUrl(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch
            {
                // do not want to stop install because the site is not present for example
            }
        }

        public static void LaunchApp(string filename)
        {
            // Only the program waits on the startApp choice: web pages open whatever it is.
            if (!startApp)
            {
                return;
            }

            NavigateToUrl(filename);
        }

        public static void setStartApp(bool newStartApp)
        {
            startApp = newStartApp;
        }

        public static bool getStartApp()
        {
            return startApp;
        }

        public static void NavigateToUrlByResource(string urlResName)
        {
            try
            {
                NavigateToUrl(CustomBA.Properties.Resources.ResourceManager.GetString(urlResName));
            }
            catch
            {
                // do not want to stop install because the site is not present for example
            }
        }

        public static void setRemoveData(bool newRemoveData)
        {
            removeData = newRemoveData;
        }

        public static bool getRemoveData()
        {
            return removeData;
        }

        public static void RemovePrivateData()
        {
            if (!removeData)
            {
                return;
            }

            // The all-users folder goes first, then the current user's. A failure on one never
            // skips the other, since removeDirectory swallows errors.
            string directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            directory = Path.Combine(directory, CustomBA.Properties.Resources.ApplicationName);
            removeDirectory(directory);
            
            directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            directory = Path.Combine(directory, CustomBA.Properties.Resources.ApplicationName);
            removeDirectory(directory);
        }

        public static void removeDirectory(string newDirectory)
        {
            DirectoryInfo di = new DirectoryInfo(newDirectory);
            try
            {
                // Deletes recursively. A missing or locked folder is silently left alone.
                di.Delete(true);
            }
            catch
            {
                // if this is not working then do not care
            }
        }
    }
}
