// Stand-in for Rg.Plugins.Popup: a popup page and the stack of open popups, with the
// INavigation extensions the app calls. Popping with no popup open throws, as the real plugin does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        static readonly List<PopupPage> Stack = new List<PopupPage>();

        public static IReadOnlyList<PopupPage> PopupStack => Stack;

        public static Task PushAsync(PopupPage page)
        {
            lock (Stack)
            {
                // Shown over the application, so it resolves app resources and can raise alerts.
                page.Parent = Application.Current;
                page.IsPlatformEnabled = true;
                Stack.Add(page);
            }
            return Task.CompletedTask;
        }

        public static Task PopAsync()
        {
            lock (Stack)
            {
                if (Stack.Count == 0)
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                Stack.RemoveAt(Stack.Count - 1);
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.PushAsync(page);

        public static Task PopPopupAsync(this INavigation sender, bool animate = true) => PopupNavigation.PopAsync();
    }
}
