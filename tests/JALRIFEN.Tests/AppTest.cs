using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using JALRIFEN.Controls;
using JALRIFEN.Helpers;
using JALRIFEN.Linux;
using JALRIFEN.Server;
using JALRIFEN.Service;
using JALRIFEN.ViewModels;
using JALRIFEN.Views;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Console;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALRIFEN.Tests
{
    /// <summary>
    /// Runs the app as its head does, against the server stand-in started in this process on
    /// 127.0.0.1; each test starts from its own data folder, and acts through the page shown.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        static readonly WebApplication Server = StartServer();
        protected readonly string DataFolder = Directory.CreateTempSubdirectory("jalrifen").FullName;

        static WebApplication StartServer()
        {
            var server = JalrifenServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            server.StartAsync().Wait();
            return server;
        }

        protected static string ServerUrl => Server.Urls.First();

        protected static readonly HttpClient Http = new HttpClient();

        protected static List<Xamarin.Forms.Internals.AlertArguments> Alerts => ConsolePlatform.Alerts;

        protected static Page Page => ConsolePlatform.CurrentPage;

        protected static T ViewModel<T>() where T : class => Page.BindingContext as T;

        /// <summary>
        /// Starts the app as a new process would (the data folder is kept between starts) and
        /// waits until Home has loaded and shows its content.
        /// </summary>
        protected async Task<HomeViewModel> Start()
        {
            Environment.SetEnvironmentVariable("JALRIFEN_DATA", DataFolder);
            foreach (var field in typeof(ApplicationSettings).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(f => !f.IsInitOnly && !f.IsLiteral))
                field.SetValue(null, null);
            // The device's culture (not Arabic here) until Home restores the saved language
            TranslateExtension.ApplicationCulture = null;
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            while (PopupNavigation.PopupStack.Count > 0)
                await PopupNavigation.PopAsync();
            Alerts.Clear();
            ConsolePlatform.OpenedUris.Clear();
            ConsolePlatform.Answers.Clear();
            LinuxPlatform.Init();
            ServiceConstants.BASE_URL = ServerUrl.TrimEnd('/');
            var app = new App();
            ConsolePlatform.LoadApplication(app);
            var home = ViewModel<HomeViewModel>();
            Assert.True(await ConsolePlatform.WaitUntil(() => home.ShowHome && !home.IsBusy || Alerts.Any(), 15000));
            return home;
        }

        /// <summary>
        /// Waits until the condition holds, failing the test after the timeout.
        /// </summary>
        protected static async Task Until(Func<bool> condition, int timeout = 10000)
        {
            Assert.True(await ConsolePlatform.WaitUntil(condition, timeout), "timed out");
        }

        protected static async Task<T> Opened<T>() where T : Page
        {
            await Until(() => Page is T && !((Page.BindingContext as BaseViewModel)?.IsBusy ?? false));
            return (T)Page;
        }

        /// <summary>
        /// Waits until the page on top has a view model of type T that is not busy.
        /// </summary>
        protected static async Task<T> Shown<T>() where T : BaseViewModel
        {
            await Until(() => Page.BindingContext is T vm && !vm.IsBusy);
            return (T)Page.BindingContext;
        }

        /// <summary>
        /// The server's answer to a GET (no body) or a POST of the body, on the path after ServerUrl.
        /// </summary>
        protected static async Task<T> Ask<T>(string path, object body = null)
        {
            var url = ServerUrl + path;
            var answer = body == null ? await Http.GetStringAsync(url)
                : await (await Http.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body)))).Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<T>(answer);
        }

        /// <summary>
        /// Opens the burger menu from the page header; returns the popup.
        /// </summary>
        protected static async Task<PopupPage> OpenMenu()
        {
            var count = PopupNavigation.PopupStack.Count;
            Tap(nameof(BaseViewModel.BurgerMenuCommand));
            await Until(() => PopupNavigation.PopupStack.Count == count + 1);
            return PopupNavigation.PopupStack.Last();
        }

        /// <summary>
        /// Opens the burger menu and taps its row that leads to target (a page, or log in or out).
        /// </summary>
        protected static async Task MenuRow(string target)
        {
            var popup = await OpenMenu();
            var menu = (BurgerMenuViewModel)popup.BindingContext;
            var row = menu.BurgerTopMenuList.Concat(menu.BurgerMiddleMenuList).Concat(menu.BurgerBottomMenuList).Single(m => m.NavigateParameter == target);
            Tap(nameof(menu.MenuNavigateCommand), row, popup);
        }

        /// <summary>
        /// The Login page (opened from the menu unless shown); with a user, types it and the
        /// password, submits and waits until logged in and back on the page before, loaded.
        /// </summary>
        protected static async Task<LoginViewModel> LogIn(string user = null, string password = null, bool remember = true)
        {
            if (!(Page is Login))
                await MenuRow("LoginCommand");
            var login = (LoginViewModel)(await Opened<Login>()).BindingContext;
            if (user != null)
            {
                login.UserID = user;
                login.Password = password;
                login.IsRememberMe = remember;
                Tap(nameof(login.SubmitCommand));
                await Until(() => ApplicationSettings.IsLoggedIn && !(Page is Login) && Page.BindingContext is BaseViewModel back && !back.IsBusy);
            }
            return login;
        }

        /// <summary>
        /// Every element under the root, gesture recognizers included.
        /// </summary>
        protected static IEnumerable<object> Tree(Element root)
        {
            yield return root;
            if (root is View view)
                foreach (var gesture in view.GestureRecognizers)
                    yield return gesture;
            foreach (var child in ((IElementController)root).LogicalChildren)
                foreach (var item in Tree(child))
                    yield return item;
        }

        /// <summary>
        /// Finds the visible control on the page whose command is bound to the view-model member of
        /// that name (with this parameter, when given) and runs it as a tap would; a list passes the
        /// tapped item.
        /// </summary>
        protected static void Tap(string command, object parameter = null, Element root = null)
        {
            foreach (var item in Tree(root ?? Page).OfType<BindableObject>())
            {
                var property = item is Button ? Button.CommandProperty
                    : item is TapGestureRecognizer ? TapGestureRecognizer.CommandProperty
                    : item is CustomListView ? CustomListView.ItemTapCommandProperty
                    : item is ExtendedListView ? ExtendedListView.ItemTapCommandProperty : null;
                if (property == null || BindingPath(item, property) != command || !Visible((Element)item))
                    continue;
                var isList = item is ListView;
                var bound = isList ? parameter : item.GetValue(item is Button ? Button.CommandParameterProperty : TapGestureRecognizer.CommandParameterProperty);
                if (parameter != null && !Equals(bound, parameter)
                    || isList && !((ListView)item).ItemsSource.Cast<object>().Contains(parameter))
                    continue;
                ((ICommand)item.GetValue(property)).Execute(bound);
                return;
            }
            Assert.Fail("no visible control on " + Page.GetType().Name + " runs " + command);
        }

        // Neither the element nor any parent up to its page or popup is hidden.
        static bool Visible(Element item) => item == null || item is Page || (!(item is VisualElement view) || view.IsVisible) && Visible(item.Parent);

        static string BindingPath(BindableObject item, BindableProperty property)
        {
            var context = typeof(BindableObject).GetMethod("GetContext", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { property });
            var binding = context?.GetType().GetField("Binding")?.GetValue(context) as Binding;
            return binding?.Path;
        }

        /// <summary>
        /// The texts the page shows.
        /// </summary>
        protected static string Screen(Element root = null) => string.Join("\n", ConsolePlatform.Render(root ?? Page));

        public void Dispose()
        {
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
