using System;
using System.Threading.Tasks;
using JALRIFEN.Service;
using JALRIFEN.ViewModels;
using Xamarin.Forms.Platform.Console;

namespace JALRIFEN.Linux
{
    /// <summary>
    /// Starts the app, waits until its first page has loaded, prints what the page shows and ends.
    /// Alerts and opened links are printed by the platform as they come.
    /// </summary>
    public static class Program
    {
        public static async Task Main()
        {
            LinuxPlatform.Init();
            // The server on this machine, unless JALRIFEN_SERVER names another.
            ServiceConstants.BASE_URL = Environment.GetEnvironmentVariable("JALRIFEN_SERVER") ?? "http://127.0.0.1:5085";
            var app = new App();
            ConsolePlatform.LoadApplication(app);

            // Loaded: the page's view model is not busy and has raised no change for a second
            // (its loading may even have ended before this handler is attached).
            var viewModel = ConsolePlatform.CurrentPage?.BindingContext as BaseViewModel;
            var changed = DateTime.UtcNow;
            if (viewModel != null)
                viewModel.PropertyChanged += (sender, e) => changed = DateTime.UtcNow;
            await ConsolePlatform.WaitUntil(() => viewModel == null || !viewModel.IsBusy && DateTime.UtcNow - changed > TimeSpan.FromSeconds(1), 15000);

            Console.WriteLine("page: " + ConsolePlatform.CurrentPage?.GetType().Name);
            foreach (var line in ConsolePlatform.Render(ConsolePlatform.CurrentPage))
                Console.WriteLine(line);
        }
    }
}
