// Stand-in for Unity's Application: version, a data folder under the working directory, Quit raising quitting, OpenURL logged.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; } = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");

        public static string version
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// Raised by Quit; the host (example, tests) ends the program.
        /// </summary>
        public static event Action quitting;

        public static void Quit()
        {
            if (quitting != null) quitting();
        }

        public static void OpenURL(string url)
        {
            Debug.Log("[Application] OpenURL " + url);
        }
    }
}
