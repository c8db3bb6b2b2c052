/*
 * Sets up the Prism application. On start it calls CheckAndCreateTable on three services and then
 * opens Home inside a NavigationPage, and RegisterTypes maps each page type to a navigation name.
 * App also builds the burger menu popup, choosing one of four pages by login state and RTL setting
 * while all of them bind to one shared view model that callers can replace. CanHardwareGoBack
 * reads and clears HasMenuOpen before it looks at the navigation stack. TranslateExtension fetches
 * localized strings from an embedded resource set for XAML and code, and falls back to the key
 * itself when no string is found.
 */
using System;
using System.Linq;
using Xamarin.Forms.Xaml;
using JALRIFEN.Views;
using JALRIFEN.Service;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Prism.Ioc;
using Prism;
using Prism.DryIoc;
using Xamarin.Forms;
using JALRIFEN.ViewModels;
using JALRIFEN.Helpers;

namespace JALRIFEN
{
    public partial class App: PrismApplication
    {
        /// <summary>
        /// The initializer is passed on to PrismApplication so a platform project can add its own
        /// registrations; it may be null.
        /// </summary>
        public App(IPlatformInitializer initializer = null) : base(initializer) {}

        /// <summary>
        /// Evaluates to null when the running Application is not this App type.
        /// </summary>
        public static App Current => Application.Current as App;

        /// <summary>
        /// InitializeComponent runs first so the XAML resources exist before any page is created.
        /// The three CheckAndCreateTable calls run before navigation, so a page that opens on Home
        /// finds them already done.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeComponent();
            try
            {
                new OfflineArticleService().CheckAndCreateTable();
                new LoginRememberService().CheckAndCreateTable();
                new UserPreferenceService().CheckAndCreateTable();
                // "Navigation/Home" resolves through the names set in RegisterTypes: a
                // NavigationPage registered as "Navigation" with Home pushed inside it. The task
                // is not awaited.
                NavigationService.NavigateAsync("Navigation/Home");
            }
            catch (Exception ex)
            {
                // Home opens all the same, and the pages that cannot read the tables show the error.
                NavigationService.NavigateAsync("Navigation/Home");
            }
        }

        /// <summary>
        /// Prism calls this before OnInitialized. Each page with no explicit name is registered
        /// under its type name, so "Home" in a URI maps to the Home page. A page left out of this
        /// list cannot be reached by name.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>("Navigation");
            containerRegistry.RegisterForNavigation<News>();
            containerRegistry.RegisterForNavigation<Diseases>();
            containerRegistry.RegisterForNavigation<Settings>();
            containerRegistry.RegisterForNavigation<Bmi>();
            containerRegistry.RegisterForNavigation<DiseaseDetails>();
            containerRegistry.RegisterForNavigation<CardioVascular>();
            containerRegistry.RegisterForNavigation<OfflineArticle>();
            containerRegistry.RegisterForNavigation<OfflineArticleDetails>();
            containerRegistry.RegisterForNavigation<HealthyLifestyle>();
            containerRegistry.RegisterForNavigation<NewsDetails>();
            containerRegistry.RegisterForNavigation<HealthyLifestyleDetails>();
            containerRegistry.RegisterForNavigation<Events>();
            containerRegistry.RegisterForNavigation<Login>();
            containerRegistry.RegisterForNavigation<Diagnosis>();
            containerRegistry.RegisterForNavigation<DiagnosisDetails>();
            containerRegistry.RegisterForNavigation<AboutUs>();
            containerRegistry.RegisterForNavigation<ContactUs>();
            containerRegistry.RegisterForNavigation<Favourites>();
            containerRegistry.RegisterForNavigation<Register>();
            containerRegistry.RegisterForNavigation<Profile>();
            containerRegistry.RegisterForNavigation<FavouritesDetails>();
            containerRegistry.RegisterForNavigation<Home>();
            containerRegistry.RegisterForNavigation<DiseasesSubMenu>();
            containerRegistry.RegisterForNavigation<HealthyLifeSubMenu>();
            containerRegistry.RegisterForNavigation<DiagnosisSubMenu>();
            containerRegistry.RegisterForNavigation<NewsEventsSubMenu>();
            containerRegistry.RegisterForNavigation<MoreResourcesSubMenu>();
            containerRegistry.RegisterForNavigation<EventDetails>();
            containerRegistry.RegisterForNavigation<LoadingPage>();
            containerRegistry.RegisterForNavigation<ThreeDBody>();
            containerRegistry.RegisterForNavigation<ThreeDQuiz>();
            containerRegistry.RegisterForNavigation<SearchResult>();
            containerRegistry.RegisterForNavigation<SymptomChecker>();
            containerRegistry.RegisterForNavigation<SymptomCheckerSymtoms>();
            containerRegistry.RegisterForNavigation<SymptomCheckerContent>();
            containerRegistry.RegisterForNavigation<SymptomCheckerBodyParts>();
            containerRegistry.RegisterForNavigation<IslamicHistory>();
            containerRegistry.RegisterForNavigation<IslamicScholars>();
            containerRegistry.RegisterForNavigation<IslamicMedicine>();
            containerRegistry.RegisterForNavigation<IslamicHealthGuide>();
            containerRegistry.RegisterForNavigation<ArabMedicalPhilology>();
            containerRegistry.RegisterForNavigation<ArabHealthLibrary>();
            containerRegistry.RegisterForNavigation<DictionaryMedicalTerminology>();
            containerRegistry.RegisterForNavigation<ArticleDetailsMoreResource>();
            containerRegistry.RegisterForNavigation<ArabHealthPdfList>();
            containerRegistry.RegisterForNavigation<ArabHealthPdfDetails>();
            containerRegistry.RegisterForNavigation<Policy>();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }


        /// <summary>
        /// Backing field for BurgerMenuViewModelSingleton; it stays null until the first get or
        /// set.
        /// </summary>
        private BurgerMenuViewModel _burgerMenuViewModelSingleton;

        /// <summary>
        /// A new popup page is built on every read, so a change to IsLoggedIn or RTL shows up the
        /// next time the menu is opened. All four variants share the same view model.
        /// </summary>
        public Rg.Plugins.Popup.Pages.PopupPage BurgerMenuView
        {
            get
            {
                if (ApplicationSettings.IsLoggedIn)
                {
                    if (ApplicationSettings.RTL)
                        return new BurgerMenuArabic() { BindingContext = BurgerMenuViewModelSingleton };
                    else
                        return new BurgerMenuEnglish() { BindingContext = BurgerMenuViewModelSingleton };
                }
                else
                {
                    if (ApplicationSettings.RTL)
                        return new BurgerMenuArabicAnonymous() { BindingContext = BurgerMenuViewModelSingleton };
                    else
                        return new BurgerMenuEnglishAnonymous() { BindingContext = BurgerMenuViewModelSingleton };
                }
            }
        }

        public BurgerMenuViewModel BurgerMenuViewModelSingleton
        {
            get
            {
                // Created lazily on first read with the application's NavigationService, and then
                // reused until the setter replaces it.
                return _burgerMenuViewModelSingleton ?? (_burgerMenuViewModelSingleton = new BurgerMenuViewModel(this.NavigationService, null));
            }

            // Each Home hands in the view model it made, bound to its own navigation, whenever it
            // is shown, so the menu follows the Home that is shown.
            set
            {
                _burgerMenuViewModelSingleton = value;
            }
        }

        /// <summary>
        /// Set outside this class; CanHardwareGoBack clears it.
        /// </summary>
        public bool HasMenuOpen { get; set; }

        /// <summary>
        /// Trace: with the menu open it clears the flag and returns true without checking the
        /// stack. With two or more pages on the stack it returns true. With one page it returns
        /// true only when that page is Home, otherwise false.
        /// </summary>
        public bool CanHardwareGoBack()
        {

            if (HasMenuOpen)
            {
                HasMenuOpen = false;
                return true;
            }
            else
            {
                if (MainPage.Navigation.NavigationStack.Count > 1)
                {
                    return true;
                }
                else
                {
                    if (typeof(Home) == MainPage.Navigation.NavigationStack[0].GetType())
                    {
                        return true;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Sets Title on the top page's BaseViewModel again, using the value kept in _title. Pages
        /// whose view model is not a BaseViewModel, or whose _title is empty, are skipped. Any
        /// exception is swallowed, so a failure leaves the title as it was.
        /// </summary>
        public void RefreshTitleOnRotate()
        {
            try
            {
                var navigation = App.Current.MainPage.Navigation;
                if (navigation != null && navigation.NavigationStack.Any())
                {
                    var vm = (navigation.NavigationStack.Last()).BindingContext as BaseViewModel;
                    if (vm != null && !string.IsNullOrEmpty(vm._title))
                    {
                        vm.Title = vm._title;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the navigation bar on the given page. Any exception is ignored, so a caller never
        /// sees an error from this call.
        /// </summary>
        public static void BurgerMenuSetup(ContentPage contentPage)
        {
            try
            {
                NavigationPage.SetHasNavigationBar(contentPage, false);
            }
            catch (Exception ex)
            {
            }
        }
    }


    /// <summary>
    /// Marking Text as the content property lets XAML give the key without writing Text=.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// The base name of the embedded resource set that the ResourceManager looks up in this
        /// assembly.
        /// </summary>
        private const string ResourceId = "JALRIFEN.Resx.AppResources";

        /// <summary>
        /// Built once by the static initializer and shared by every instance and by GetValue.
        /// </summary>
        static ResourceManager _resourceManager = InitializeManager();

        public TranslateExtension()
        {

        }
        static ResourceManager InitializeManager()
        {
            var assembly = typeof(TranslateExtension).GetTypeInfo().Assembly;
            return new ResourceManager(ResourceId, assembly);
        }

        /// <summary>
        /// When this is null, ResourceManager uses the current UI culture for the lookup.
        /// </summary>
        public static CultureInfo ApplicationCulture { get; set; }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetValue(Text);
        }

        /// <summary>
        /// A null or empty key gives an empty string without a lookup. A key with no entry in the
        /// resources comes back unchanged: GetValue("Welcome") returns "Welcome" when no string
        /// named Welcome exists, so a missing translation shows the key instead of a blank.
        /// </summary>
        public static string GetValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            string traducao = _resourceManager.GetString(key, ApplicationCulture);
            if (traducao == null)
            {
                traducao = key;
            }
            return traducao;
        }
    }
}
