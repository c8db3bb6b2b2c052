using System;
using System.IO;
using Rg.Plugins.Popup.Services;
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

        /// <summary>
        /// The device's back button. When the app lets the press go on, the popup on top is closed,
        /// else the page on top is popped; false when nothing is left to pop, where a phone leaves
        /// the app. A press the app does not let go on is swallowed.
        /// </summary>
        public static bool BackButtonPressed()
        {
            if (!App.Current.CanHardwareGoBack())
                return true;
            if (PopupNavigation.PopupStack.Count > 0)
                PopupNavigation.PopAsync();
            else if (!App.Current.MainPage.SendBackButtonPressed())
            {
                Console.WriteLine("back: the app would be left");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The device was turned: the page on top redraws its title.
        /// </summary>
        public static void Rotated() => App.Current.RefreshTitleOnRotate();
    }
}
