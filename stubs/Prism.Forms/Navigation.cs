// Stand-in for Prism.Forms navigation (Prism, Prism.Ioc, Prism.DryIoc, Prism.Navigation, Prism.Services):
// registers pages by name, creates them with their view model by the Views.X -> ViewModels.XViewModel
// convention, pushes and pops them on the NavigationPage and calls the navigation callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page;
    }

    internal class ContainerRegistry : IContainerRegistry
    {
        internal static readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();

        public IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            Pages[name ?? typeof(TView).Name] = typeof(TView);
            return this;
        }
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var registry = new ContainerRegistry();
            ContainerRegistry.Pages.Clear();
            initializer?.RegisterTypes(registry);
            RegisterTypes(registry);
            NavigationService = new PageNavigationService(null);
            OnInitialized();
        }

        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

namespace Prism.Navigation
{
    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);

        IEnumerable<string> Keys { get; }

        object this[string key] { get; }
    }

    public class NavigationParameters : List<KeyValuePair<string, object>>, INavigationParameters
    {
        // Insertion order is kept: receivers read parameters.First().Value.
        public void Add(string key, object value) => Add(new KeyValuePair<string, object>(key, value));

        public IEnumerable<string> Keys => this.Select(x => x.Key);

        public object this[string key] => this.FirstOrDefault(x => x.Key == key).Value;
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    public interface INavigationService
    {
        Task<bool> NavigateAsync(string name);

        Task<bool> NavigateAsync(string name, INavigationParameters parameters);

        Task<bool> GoBackAsync();
    }

    public class PageNavigationService : INavigationService
    {
        readonly Page _page;

        // A service bound to no page (the application's own) acts on the page on top of MainPage.
        public PageNavigationService(Page page)
        {
            _page = page;
        }

        public Task<bool> NavigateAsync(string name) => NavigateAsync(name, null);

        public async Task<bool> NavigateAsync(string name, INavigationParameters parameters)
        {
            parameters = parameters ?? new NavigationParameters();
            var app = Application.Current;
            var segments = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var from = TopPage(app.MainPage);
            var first = CreatePage(segments[0]);
            if (first is NavigationPage || name.StartsWith("/") || app.MainPage == null)
            {
                // A path with a NavigationPage, an absolute path or the first navigation replaces MainPage.
                var pages = new List<Page> { first };
                foreach (var segment in segments.Skip(1))
                    pages.Add(CreatePage(segment));
                var shown = pages.Last();
                Call<INavigatingAware>(shown, x => x.OnNavigatingTo(parameters));
                var root = pages[0];
                foreach (var page in pages.Skip(1))
                    await root.Navigation.PushAsync(page, false);
                app.MainPage = root;
                Call<INavigatedAware>(from, x => x.OnNavigatedFrom(parameters));
                Call<INavigatedAware>(shown, x => x.OnNavigatedTo(parameters));
                return true;
            }
            // A relative path pushes only its first segment and drops any further segments,
            // whereas Prism pushes each segment in turn.
            Call<INavigatingAware>(first, x => x.OnNavigatingTo(parameters));
            await (_page ?? from).Navigation.PushAsync(first, false);
            Call<INavigatedAware>(from, x => x.OnNavigatedFrom(parameters));
            Call<INavigatedAware>(first, x => x.OnNavigatedTo(parameters));
            return true;
        }

        public async Task<bool> GoBackAsync()
        {
            var page = _page ?? TopPage(Application.Current.MainPage);
            if (page.Navigation.NavigationStack.Count < 2)
                return false;
            var parameters = new NavigationParameters();
            _goingBack = true;
            await page.Navigation.PopAsync(false);
            _goingBack = false;
            var back = TopPage(Application.Current.MainPage);
            Call<INavigatedAware>(page, x => x.OnNavigatedFrom(parameters));
            Call<INavigatingAware>(back, x => x.OnNavigatingTo(parameters));
            Call<INavigatedAware>(back, x => x.OnNavigatedTo(parameters));
            return true;
        }

        static Page TopPage(Page page) => page is NavigationPage navigationPage ? navigationPage.CurrentPage : page;

        static void Call<T>(Page page, Action<T> action) where T : class
        {
            if (page?.BindingContext is T aware)
                action(aware);
        }

        static Page CreatePage(string name)
        {
            // A segment is looked up whole, so a query string such as Name?key=value finds no page
            // and throws, whereas Prism reads it as parameters.
            if (!ContainerRegistry.Pages.TryGetValue(name, out var type))
                throw new InvalidOperationException("No page registered for navigation as " + name);
            var page = (Page)Activator.CreateInstance(type);
            if (page.BindingContext == null)
                Autowire(page, page);
            if (page is NavigationPage navigationPage)
                navigationPage.Popped += (sender, e) => SystemGoBack(navigationPage, e.Page);
            return page;
        }

        static bool _goingBack;

        // A pop not made by GoBackAsync (device back, or RemovePage of the current page, which pops;
        // on a device it ends after the navigation that asked for it): the page shown is navigated to.
        static void SystemGoBack(NavigationPage navigationPage, Page popped)
        {
            if (_goingBack)
                return;
            var parameters = new NavigationParameters();
            Call<INavigatedAware>(popped, x => x.OnNavigatedFrom(parameters));
            Call<INavigatedAware>(navigationPage.CurrentPage, x => x.OnNavigatedTo(parameters));
        }

        // Views.X gets ViewModels.XViewModel, built with a navigation service bound to the page and a dialog service.
        internal static void Autowire(BindableObject view, Page page)
        {
            var type = view.GetType();
            var name = type.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel";
            var viewModelType = type.Assembly.GetType(name);
            if (viewModelType == null)
                return;
            // Only the first public constructor is used, and a parameter of any other type gets
            // null, whereas Prism resolves each parameter from its container.
            var arguments = viewModelType.GetConstructors()[0].GetParameters()
                .Select(p => p.ParameterType == typeof(INavigationService) ? new PageNavigationService(page)
                    : p.ParameterType == typeof(IPageDialogService) ? (object)new PageDialogService() : null)
                .ToArray();
            view.BindingContext = Activator.CreateInstance(viewModelType, arguments);
        }
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);

        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
    }

    public class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
            => Application.Current.MainPage.DisplayAlert(title, message, cancelButton);

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
            => Application.Current.MainPage.DisplayAlert(title, message, acceptButton, cancelButton);
    }
}
