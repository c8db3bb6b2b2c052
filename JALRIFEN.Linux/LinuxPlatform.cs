using System;
using System.IO;
using Xamarin.Forms.Platform.Console;

namespace JALRIFEN.Linux
{
    /// <summary>
    /// The head's setup, shared by Program and the tests: the platform stand-in under Xamarin.Forms;
    /// the head's services are found by their [assembly: Dependency] attributes.
    /// </summary>
    public static class LinuxPlatform
    {
        /// <summary>
        /// JALRIFEN_DATA, else ~/.jalrifen (the same folder as the settings); created on first use.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("JALRIFEN_DATA")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jalrifen");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static void Init()
        {
            ConsolePlatform.Init();
        }
    }
}
