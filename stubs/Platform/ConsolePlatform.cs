// Stand-in for the Xamarin.Forms platform (device + renderer) on a console: the device services
// Xamarin.Forms needs to run, a "screen" that marks the pages it shows as platform-enabled and writes
// their texts as lines, and the user who answers alerts (with the accept button unless an answer was
// queued) and whose browser is the console ("open <uri>").
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Console
{
    public static class ConsolePlatform
    {
        static readonly object Subscriber = new object();
        static bool _initialized;

        // Every alert shown, in order (Title, Message, Accept, Cancel).
        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();

        // Answers for the next alerts (true = accept); when empty, the accept button is pressed if there is one.
        public static ConcurrentQueue<bool> Answers { get; } = new ConcurrentQueue<bool>();

        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        // Like Forms.Init on a device: the device services and the alert answerer. Safe to call again.
        public static void Init()
        {
            if (!_initialized)
            {
                _initialized = true;
                Device.PlatformServices = new ConsoleServices();
                DependencyService.Register<ISystemResourcesProvider, ConsoleResources>();
            }
            // Subscribed anew on every call, so the answerer survives a cleared MessagingCenter.
            MessagingCenter.Unsubscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, alert) =>
            {
                lock (Alerts)
                    Alerts.Add(alert);
                var answer = Answers.TryDequeue(out var queued) ? queued : alert.Accept != null;
                System.Console.WriteLine("alert: " + alert.Title + " | " + alert.Message + " [" + alert.Accept + "] [" + alert.Cancel + "] -> "
                    + (answer ? alert.Accept : alert.Cancel));
                alert.SetResult(answer);
            });
        }

        // Like LoadApplication in a head: shows the app's pages now and whenever one is set or pushed.
        public static void LoadApplication(Application application)
        {
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(application.MainPage);
            };
            application.DescendantAdded += (sender, e) => Show(e.Element as Page);
            application.ModalPushed += (sender, e) => Show(e.Modal);
            Show(application.MainPage);
        }

        static void Show(Page page)
        {
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            foreach (var child in page.LogicalChildren.OfType<Page>())
                Show(child);
        }

        // The page on top: the last modal page, else the current page of a NavigationPage, else MainPage.
        public static Page CurrentPage
        {
            get
            {
                var page = Application.Current?.MainPage;
                page = page?.Navigation.ModalStack.LastOrDefault() ?? page;
                return page is NavigationPage navigationPage ? navigationPage.CurrentPage : page;
            }
        }

        // Waits until the condition holds (checked every 20 ms); false if it still fails after the timeout.
        public static async Task<bool> WaitUntil(Func<bool> condition, int timeoutMilliseconds = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    return false;
                await Task.Delay(20);
            }
            return true;
        }

        // What the screen shows of an element: its title, the visible texts and the rows of lists, in tree order.
        public static List<string> Render(Element element)
        {
            var lines = new List<string>();
            Render(element, lines);
            return lines;
        }

        static void Render(Element element, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            if (element is Page page && !string.IsNullOrEmpty(page.Title))
                lines.Add("title: " + page.Title);
            var text = element is Label label ? label.FormattedText?.ToString() ?? label.Text
                : element is Button button ? button.Text
                : (element as InputView)?.Text;
            if (!string.IsNullOrEmpty(text))
                lines.Add(element.GetType().Name + ": " + text);
            var items = (element as ListView)?.ItemsSource ?? (element as ItemsView)?.ItemsSource;
            foreach (var item in items ?? new object[0])
                lines.Add("row: " + (item.GetType().GetProperty("Title")?.GetValue(item) ?? item));
            foreach (var child in element.LogicalChildren)
                Render(child, lines);
        }

        class ConsoleResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        // The application's own storage: a folder in the temporary directory.
        class FolderStore : IIsolatedStorageFile
        {
            static readonly string Root = Path.Combine(Path.GetTempPath(), "Xamarin.Forms.Console");

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Path.Combine(Root, path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(Root, path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(Root, path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTime(Path.Combine(Root, path)));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
                => Task.FromResult((Stream)new FileStream(Path.Combine(Root, path), mode, access, share));
        }

        class ConsoleTicker : Ticker
        {
            Timer _timer;

            protected override void EnableTimer() => _timer = new Timer(_ => SendSignals(), null, 0, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }

        // A console has no UI thread: work for "the main thread" runs on the caller's thread.
        class ConsoleServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => "Linux";

            public void BeginInvokeOnMainThread(Action action) => action();

            public Ticker CreateTicker() => new ConsoleTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }

            public Color GetNamedColor(string name) => Color.Default;

            // Phone font sizes in points, in NamedSize order (Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption).
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
                => new double[] { 14, 10, 12, 17, 22, 16, 14, 20, 16, 12 }[(int)size];

            // Nothing is drawn, so nothing takes room.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            // UriImageSource keeps its image cache in this store.
            public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore();

            public void OpenUriAction(Uri uri)
            {
                lock (OpenedUris)
                    OpenedUris.Add(uri);
                System.Console.WriteLine("open " + uri);
            }

            public void QuitApplication() => Environment.Exit(0);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
                => Task.Run(async () =>
                {
                    do
                        await Task.Delay(interval);
                    while (callback());
                });
        }
    }
}
