/*
 * Drives a tabbed home screen in which the private HomePageState picks the visible section and its
 * icons. OnNavigatedTo can trim the navigation stack and restore the language from the stored user
 * preference. It then hands its burger menu to App and calls LoadHomePage, which hides every
 * section, sets the title, shows the current section and fetches that section's data from
 * SharePointConnector. RefreshTabCommand changes the state and reloads the same way. Detail
 * navigation passes the chosen item's ID as NewsID, ArticleID or EventID. One randomly picked tool
 * tile is shared by RandomToolsImageSource, ToolsTileRandom and RandomToolNavigateCommand through
 * _currentToolTile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using JALRIFEN.SQLiteModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Written through the HomePageState property in this class, so every change also refreshes
        /// the tab icons.
        /// </summary>
        HomePageState _homeState;

        #region Fields

        /// <summary>
        /// Tab icon file names. RefreshIcon sets each one to its _select variant for the active
        /// section and to its plain or dark variant otherwise.
        /// </summary>
        string _homeImage;
        string _newsImage;
        string _healthTipsImage;
        string _eventsImage;
        string _applicationImage;
        string _diseaseImage;
        /// <summary>
        /// Section visibility flags. ResetVisibility clears all five before LoadHomePage sets the
        /// one for the current state. HealthTips and Disease share ShowHealthTipsDiseases and the
        /// same ArticleList.
        /// </summary>
        bool _showHome;
        bool _showNews;
        bool _showHealthTipsDiseases;
        bool _showApplication;
        bool _showEvents;
        /// <summary>
        /// Replaced with fresh collections by LoadHomePage. The property setters raise no change,
        /// so LoadHomePage raises the names itself after filling the collections.
        /// </summary>
        ObservableCollection<NewsModel> _newsList;
        ObservableCollection<ArticleModel> _articleList;
        /// <summary>
        /// Created when state is restored in OnNavigatedTo, then published to App.Current on every
        /// visit.
        /// </summary>
        BurgerMenuViewModel _burgerMenuViewModel;

        #endregion


        #region Constructor


        /// <summary>
        /// Each tuple holds the tile image file, the navigation path given to NavigateCommand, and
        /// the name of a property of this view model that is read by reflection for the tile's
        /// text. For example, index 4 shows AppBMI.jpg, navigates to "Bmi", and takes its text from
        /// the property named "BMI_App".
        /// </summary>
        readonly List<Tuple<string, string, string>> _toolTiles = new List<Tuple<string, string, string>>()
        {
                                    new Tuple<string, string, string>("AppSymptomChecker.jpg", "SymptomChecker", "SymptomChecker_Menu"),
                                    new Tuple<string, string, string>("AppThreeDQuiz.jpg", "ThreeDQuiz", "ThreeDQuiz_Menu"),
                                    new Tuple<string, string, string>("AppThreeDBody.jpg", "ThreeDBody", "ThreeDAnatomy_App"),
                                    new Tuple<string, string, string>("AppCardio.jpg", "CardioVascular", "CardioVascular_App"),
                                    new Tuple<string, string, string>("AppBMI.jpg", "Bmi", "BMI_App")
                                };

        public HomeViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // NavigateCommand takes a navigation path, ReadMoreCommand takes the tapped list item,
            // and RefreshTabCommand takes a section name that is parsed into HomePageState.
            NavigateCommand = new DelegateCommand<string>(async (param) => await OnNavigateCommandExecuted(param));
            ReadMoreCommand = new DelegateCommand<object>(async (param) => await OnReadMoreCommandExecuted(param));
            RefreshTabCommand = new DelegateCommand<object>(async (param) => await OnRefreshTabCommandExecuted(param));
            try
            {
                // Assigning through the property runs RefreshIcon, so the first icons show Home as
                // selected.
                HomePageState = HomePageState.Home;
            }
            catch (Exception ex)
            {
            }
        }

        public override bool IsArabicBackButton
        {
            get
            {
                try
                {
                    // With this page as the only page on the stack (or none), no back button is
                    // shown. Otherwise the Arabic-side button shows in right-to-left mode. If
                    // reading the stack throws, the code falls through to the direction check.
                    if (App.Current.MainPage.Navigation.NavigationStack.Count <=1)
                    {
                        return false;
                    }
                } catch(Exception _){}
                return ApplicationSettings.RTL;
            }
        }

        public override bool IsEnglishBackButton
        {
            get
            {
                try
                {
                    // Same stack check as IsArabicBackButton, but true only in left-to-right mode,
                    // so at most one of the two back buttons is visible.
                    if (App.Current.MainPage.Navigation.NavigationStack.Count <=1)
                    {
                        return false;
                    }
                } catch(Exception _){}
                return !ApplicationSettings.RTL;
            }
        }

        /// <summary>
        /// The setter updates the icons at once but loads no data. Callers run LoadHomePage
        /// afterwards, as OnRefreshTabCommandExecuted does.
        /// </summary>
        HomePageState HomePageState
        {
            get { return _homeState; }
            set
            {
                _homeState = value;
                RefreshIcon(_homeState);
            }
        }

        /// <summary>
        /// Bound icon file names. RefreshIcon writes them each time HomePageState is assigned, and
        /// SetProperty notifies the view.
        /// </summary>
        public string HomeImage
        {
            get { return _homeImage; }
            set
            {
                SetProperty(ref _homeImage, value);
            }
        }
        public string NewsImage
        {
            get { return _newsImage; }
            set
            {
                SetProperty(ref _newsImage, value);
            }
        }
        public string HealthTipsImage
        {
            get { return _healthTipsImage; }
            set
            {
                SetProperty(ref _healthTipsImage, value);
            }
        }
        public string EventsImage
        {
            get { return _eventsImage; }
            set
            {
                SetProperty(ref _eventsImage, value);
            }
        }
        public string ApplicationImage
        {
            get { return _applicationImage; }
            set
            {
                SetProperty(ref _applicationImage, value);
            }
        }
        public string DiseaseImage
        {
            get { return _diseaseImage; }
            set
            {
                SetProperty(ref _diseaseImage, value);
            }
        }

        /// <summary>
        /// Properties with [Translatable] are found by reflection in OnNavigatedTo and LoadHomePage
        /// and re-raised after a language change. A new label with this attribute refreshes without
        /// adding its name to those lists.
        /// </summary>
        [Translatable]
        public string HomeText
        {
            get { return TranslateExtension.GetValue("Home_Home"); }
        }

        [Translatable]
        public string AllHealthTips
        {
            get { return TranslateExtension.GetValue("AllHealthTipsHomeButton"); }
        }

        [Translatable]
        public string AllDiseaseHome
        {
            get { return TranslateExtension.GetValue("AllDiseaseHomeButton"); }
        }

        [Translatable]
        public string AllToolButton
        {
            get { return TranslateExtension.GetValue("AllTools"); }
        }

        [Translatable]
        public string Read_All 
        {
            get { return TranslateExtension.GetValue("ReadAllNews"); }
        }


        

        /// <summary>
        /// These section labels have no [Translatable], so OnNavigatedTo and LoadHomePage raise
        /// them by name instead. A new unmarked label would need the same treatment.
        /// </summary>
        public string NewsText
        {
            get { return TranslateExtension.GetValue("News_Home"); }
        }
        public string HealthTipsText
        {
            get { return TranslateExtension.GetValue("HealthTips_Home"); }
        }
        public string EventsText
        {
            get { return TranslateExtension.GetValue("Events"); }
        }
        public string ApplicationText
        {
            get { return TranslateExtension.GetValue("Application_Home"); }
        }
        public string DiseaseText
        {
            get { return TranslateExtension.GetValue("Diseases_Home"); }
        }

        public bool ShowHome
        {
            get { return _showHome; }
            set
            {
                SetProperty(ref _showHome, value);
            }
        }
        public bool ShowNews
        {
            get { return _showNews; }
            set
            {
                SetProperty(ref _showNews, value);
            }
        }
        public bool ShowHealthTipsDiseases
        {
            get { return _showHealthTipsDiseases; }
            set
            {
                SetProperty(ref _showHealthTipsDiseases, value);
            }
        }
        public bool ShowApplication
        {
            get { return _showApplication; }
            set
            {
                SetProperty(ref _showApplication, value);
            }
        }
        public bool ShowEvents
        {
            get { return _showEvents; }
            set
            {
                SetProperty(ref _showEvents, value);
            }
        }

        /// <summary>
        /// The getter builds an empty collection when the field is null, so a binding reading it
        /// gets a collection rather than null.
        /// </summary>
        public ObservableCollection<NewsModel> NewsList
        {
            get
            {
                return _newsList ??(_newsList = new ObservableCollection<NewsModel>());
            }
            set { _newsList = value; }
        }
        public ObservableCollection<ArticleModel> ArticleList
        {
            get
            {
                return _articleList ?? (_articleList = new ObservableCollection<ArticleModel>());
            }
            set { _articleList = value; }
        }

        #endregion

        public DelegateCommand<string> NavigateCommand { get; }

        /// <summary>
        /// Resolves the path relative to the current page through the Prism navigation service.
        /// </summary>
        async Task OnNavigateCommandExecuted(string path)
        {
            await _navigationService.NavigateAsync(path);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters != null)
                {
                    // Only the presence of the ClearStack key matters; its value is not read.
                    if (parameters.Any(x => x.Key == "ClearStack"))
                    {
                        // Forces the language restore below, so a cleared-stack arrival always
                        // reloads the user's preference.
                        ShouldRestoreState = true;
                        var navigation = App.Current.MainPage.Navigation;
                        if (navigation != null)
                        {
                            if (navigation.NavigationStack.Any())
                            {
                                // Keeps this Home, on top, and removes every page below it, the
                                // old root included. The list is copied first because removing
                                // pages while enumerating the live stack would break the enumeration.
                                var pageStack = navigation.NavigationStack.Reverse().Skip(1).ToList();
                                // For example, with a stack of [Splash, Login, Home], reversing
                                // and skipping one leaves Login and Splash to remove.
                                foreach (var page in pageStack)
                                {
                                    navigation.RemovePage(page);
                                }
                            }
                        }
                    }
                }
                // Cleared straight away so that later visits skip the reload unless something sets
                // the flag again.
                if (ShouldRestoreState)
                {
                    ShouldRestoreState = false;
                    // The stored preference decides the direction. With no stored row, the app
                    // falls back to Arabic, right-to-left.
                    UserPreferenceTable preference = await new UserPreferenceService().GetPreference();
                    if (preference != null)
                    {
                        ApplicationSettings.RTL = !preference.IsEnglish;
                    }
                    else
                    {
                        ApplicationSettings.RTL = true;
                    }

                    // The culture follows RTL so that TranslateExtension lookups return text in
                    // the matching language.
                    TranslateExtension.ApplicationCulture = ApplicationSettings.RTL
                        ? new System.Globalization.CultureInfo("ar-SA")
                        : new System.Globalization.CultureInfo("en-US");

                    // Changing Language
                    ApplicationSettings.CurrentLanguage = ApplicationSettings.RTL ? "ar" : "en";
                    // Re-raises layout, language and label bindings so the page redraws in the
                    // restored language.
                    RaisePropertyChanged("HorizontalOptions");
                    RaisePropertyChanged("HorizontalTextAlignment");
                    RaisePropertyChanged("IsArabic");
                    RaisePropertyChanged("IsEnglish");
                    RaisePropertyChanged("NewsText");
                    RaisePropertyChanged("HealthTipsText");
                    RaisePropertyChanged("EventsText");
                    RaisePropertyChanged("ApplicationText");
                    RaisePropertyChanged("DiseaseText");
                    RaisePropertyChanged(nameof(Title));

                    // Finds every property on the runtime type that carries TranslatableAttribute
                    // and raises a change for each one.
                    GetType().GetRuntimeProperties().Where(o => o.CustomAttributes.Any(a=> a.AttributeType == typeof(TranslatableAttribute))).ForEach(o => RaisePropertyChanged(o.Name));
                    // A new menu is made only on restore. On other visits the menu from the last
                    // restore is reused.
                    _burgerMenuViewModel = new BurgerMenuViewModel(_navigationService, _dialogService );
                }
                // The menu this Home made is handed back on every visit, a return after a pop
                // included, so the menu navigates from the Home that is shown.
                if (_burgerMenuViewModel != null)
                    App.Current.BurgerMenuViewModelSingleton = _burgerMenuViewModel;

                // Stack depth may differ on each visit, so the back button visibility is
                // recomputed every time.
                RaisePropertyChanged("IsArabicBackButton");
                RaisePropertyChanged("IsEnglishBackButton");

            }
            catch (Exception ex)
            {
                // Any failure above is kept in ErrorMessage, and the base call and the page load
                // below still run.
                ErrorMessage = ex.Message;
            }
            // Passes null, so the base handler receives none of this navigation's parameters.
            base.OnNavigatedTo(null);
            // The current section is reloaded on every visit, not only the first.
            await LoadHomePage();
        }

        public LayoutOptions HorizontalCulturedOrientation
        {
            // Start in right-to-left mode and End in left-to-right mode.
            get { return ApplicationSettings.RTL ? LayoutOptions.Start : LayoutOptions.End; }
        }


        

        /// <summary>
        /// Plain auto-properties with no notification. UpdateHomeDataLayoutAsync raises them and
        /// their Is*Available companions by name once all fetches finish.
        /// </summary>
        public NewsModel TopNews { get; set; }
        public bool IsTopNewsAvailable
        {
            get { return TopNews != null; }
        }
        public ArticleModel HealthTip { get; set; }
        public bool IsHealTipAvailable
        {
            get { return HealthTip != null; }
        }
        public ArticleModel DiseasesList { get; set; }
        public bool IsDiseaseListAvailable
        {
            get { return DiseasesList != null; }
        }

        /// <summary>
        /// Fetches the top news, the top disease and the top health tip in sequence, each waiting
        /// for the one before. A response with a non-empty ErrorMessage leaves the item already
        /// held unchanged.
        /// </summary>
        public async Task UpdateHomeDataLayoutAsync()
        {
            await Task.Delay(0);
            NewsContainerModel topNewsResponse = await SharePointConnector.GetTopNews();
            if (string.IsNullOrEmpty(topNewsResponse.ErrorMessage))
            {
                // An empty or null list clears TopNews, so IsTopNewsAvailable becomes false and
                // the view can hide the card.
                if (topNewsResponse.NewsList != null && topNewsResponse.NewsList.Any())
                {
                    TopNews = topNewsResponse.NewsList.First();
                }
                else
                {
                    TopNews = null;
                }
            }

            ArticleContainerModel topDiseasesResponse = await SharePointConnector.GetTopArticle(ServiceConstants.GET_DISEASES_TOP);
            if (string.IsNullOrEmpty(topDiseasesResponse.ErrorMessage))
            {
                if (topDiseasesResponse.ArticleList != null && topDiseasesResponse.ArticleList.Any())
                {
                    DiseasesList = topDiseasesResponse.ArticleList.First();
                }
                else
                {
                    DiseasesList = null;
                }
            }

            ArticleContainerModel topHealtTipResponse = await SharePointConnector.GetTopArticle(ServiceConstants.GET_HEALTHY_LIFESTYLE_TOP);
            if (string.IsNullOrEmpty(topHealtTipResponse.ErrorMessage))
            {
                if (topHealtTipResponse.ArticleList != null && topHealtTipResponse.ArticleList.Any())
                {
                    HealthTip = topHealtTipResponse.ArticleList.First();
                }
            }

            // Raised together after all three fetches. Raising RandomToolsImageSource makes the
            // binding read it again, which picks a new random tool tile.
            RaisePropertyChanged("TopNews");
            RaisePropertyChanged("IsTopNewsAvailable");

            RaisePropertyChanged("RandomToolsImageSource");
            RaisePropertyChanged("DiseasesList");
            RaisePropertyChanged("IsDiseaseListAvailable");
            RaisePropertyChanged("HealthTip");
            RaisePropertyChanged("IsHealTipAvailable");
        }

        

        public async Task OpenHealthTipDetail()
        {
            // Reads the property once, so the null check and the ID come from the same item. Does
            // nothing when no tip has been loaded.
            var article = HealthTip;
            if (article != null)
            {
                var parameters = new NavigationParameters();
                parameters.Add("ArticleID", article.ID);
                await _navigationService.NavigateAsync("HealthyLifestyleDetails", parameters);
            }
        }

        public async Task OpenNewsDetail()
        {
            // Same pattern as OpenHealthTipDetail, passing the item's ID as NewsID to NewsDetails.
            var news = TopNews;
            if (news != null)
            {
                var parameters = new NavigationParameters();
                parameters.Add("NewsID", news.ID);
                await _navigationService.NavigateAsync("NewsDetails", parameters);
            }
        }

        public async Task OpenDiseaseDetails()
        {
            // Same pattern, passing the item's ID as ArticleID to DiseaseDetails.
            var disease = DiseasesList;
            if (disease != null)
            {
                var parameters = new NavigationParameters();
                parameters.Add("ArticleID", disease.ID);
                await _navigationService.NavigateAsync("DiseaseDetails", parameters);
            }
        }

        public ImageSource RandomToolsImageSource
        {
            get
            {
                // Each read picks a new tile. Next(5) gives an index from 0 to 4, and the tile is
                // stored in _currentToolTile for the text and the command. Raising ToolsTileRandom
                // here keeps the tile's text in step with its image.
                _currentToolTile = _toolTiles.ElementAt(_randomizer.Next(_toolTiles.Count));
                RaisePropertyChanged(nameof(ToolsTileRandom));
                return ImageSource.FromFile(_currentToolTile.Item1);
            }
        }

        public string ToolsTileRandom
        {
            get
            {
                // Empty until RandomToolsImageSource has been read once, because _currentToolTile
                // starts as null.
                var propertyName = _currentToolTile?.Item3;
                if (string.IsNullOrEmpty(propertyName))
                {
                    return "";
                }

                // Looks up the property named in the tile's third item on this runtime type and
                // casts its value to string.
                return (string)GetType().GetRuntimeProperty(propertyName).GetValue(this);
            }
        }

        /// <summary>
        /// State shared by RandomToolsImageSource, which writes it, and by ToolsTileRandom and
        /// RandomToolNavigateCommand, which read it.
        /// </summary>
        private Tuple<string, string, string> _currentToolTile;
        public ICommand RandomToolNavigateCommand
        {
            // A new Command is built on each read. It navigates to the path of the tile most
            // recently picked by RandomToolsImageSource.
            get { return new Command(() =>
            {
                NavigateCommand.Execute(_currentToolTile.Item2);
            }); }
        }

        public ICommand OpenAllHealthTipsPage
        {
            // Like the commands below, this one is rebuilt on each read and navigates to a fixed
            // page name.
            get { return new Command(async () =>
            {
                await _navigationService.NavigateAsync("HealthyLifeSubMenu"); 
            });}
        }

        public ICommand OpenAllDiseasePage
        {
            get { return new Command(async () =>
            {
                await _navigationService.NavigateAsync("DiseasesSubMenu");
            });}
        }

         public ICommand OpenAllResourcesPage
        {
            get { return new Command(async () =>
            {
                await _navigationService.NavigateAsync("MoreResourcesSubMenu");
            });}
        }

        public ICommand OpenAllNewsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigationService.NavigateAsync("News");
                });
            }
        }

        /// <summary>
        /// Shows the section for the current HomePageState and loads its data. IsBusy is cleared in
        /// finally, so it resets even when a step throws.
        /// </summary>
        private async Task LoadHomePage()
        {
            try
            {
                IsBusy = true;
                // Clearing every flag first means only the current section's flag is true after
                // the switch.
                ResetVisibility();
                SetTitle();
                switch (HomePageState)
                {
                    case HomePageState.Home:
                        // The Home section fills its cards first and only then becomes visible.
                        await UpdateHomeDataLayoutAsync();
                        ShowHome = true;
                        break;

                    case HomePageState.News:
                        // The section is shown before the fetch, and the list fills once the
                        // response arrives.
                        ShowNews = true;
                        NewsList = new ObservableCollection<NewsModel>();
                        NewsContainerModel news = await SharePointConnector.GetTopNews();
                        if (string.IsNullOrEmpty(news.ErrorMessage))
                        {
                            if (news.NewsList != null)
                            {
                                foreach (var item in news.NewsList)
                                {
                                    NewsList.Add(item);
                                }
                            }
                            // A null or empty list sets ShowNoDataFound. A service error goes to
                            // ErrorMessage instead.
                            if (news.NewsList == null || !news.NewsList.Any())
                            {
                                ShowNoDataFound = true;
                            }
                        }
                        else
                        {
                            ErrorMessage = news.ErrorMessage;
                        }
                        RaisePropertyChanged("NewsList");
                        break;

                    // Same flow as News, but it fills the shared ArticleList from the
                    // healthy-lifestyle top endpoint.
                    case HomePageState.HealthTips:
                        ShowHealthTipsDiseases = true;
                        ArticleList = new ObservableCollection<ArticleModel>();
                        ArticleContainerModel articles = await SharePointConnector.GetTopArticle(ServiceConstants.GET_HEALTHY_LIFESTYLE_TOP);
                        if (string.IsNullOrEmpty(articles.ErrorMessage))
                        {
                            if (articles.ArticleList != null)
                            {
                                foreach (var item in articles.ArticleList)
                                {
                                    ArticleList.Add(item);
                                }
                            }
                            if (articles.ArticleList == null || !articles.ArticleList.Any())
                            {
                                ShowNoDataFound = true;
                            }
                        }
                        else
                        {
                            ErrorMessage = articles.ErrorMessage;
                        }
                        RaisePropertyChanged("ArticleList");
                        break;

                    case HomePageState.Events:
                        ShowEvents = true;
                        // Loads events for today's year and month, passing false as the third
                        // argument.
                        await LoadEvents(DateTime.Now.Year, DateTime.Now.Month, false);                        
                        break;

                    case HomePageState.Application:
                        // Only switches visibility; this section fetches no data.
                        ShowApplication = true;
                        break;

                    case HomePageState.Disease:
                        // Same flow as HealthTips, but it uses the diseases top endpoint.
                        ShowHealthTipsDiseases = true;
                        ArticleList = new ObservableCollection<ArticleModel>();
                        ArticleContainerModel diseases = await SharePointConnector.GetTopArticle(ServiceConstants.GET_DISEASES_TOP);
                        if (string.IsNullOrEmpty(diseases.ErrorMessage))
                        {
                            if (diseases.ArticleList != null)
                            {                            
                                foreach (var item in diseases.ArticleList)
                                {
                                    ArticleList.Add(item);
                                }                            
                            }
                            if (diseases.ArticleList == null || !diseases.ArticleList.Any())
                            {
                                ShowNoDataFound = true;
                            }
                        }
                        else
                        {
                            ErrorMessage = diseases.ErrorMessage;
                        }
                        RaisePropertyChanged("ArticleList");
                        break;
                }
                // Labels, title and layout bindings are raised after every load, so a language
                // change since the last visit is picked up.
                RaisePropertyChanged("NewsText");
                RaisePropertyChanged("HealthTipsText");
                RaisePropertyChanged("EventsText");
                RaisePropertyChanged("ApplicationText");
                RaisePropertyChanged("DiseaseText");
                RaisePropertyChanged(nameof(Title));
                GetType().GetRuntimeProperties().Where(o => o.CustomAttributes.Any(a=> a.AttributeType == typeof(TranslatableAttribute))).ForEach(o => RaisePropertyChanged(o.Name));
                RaisePropertyChanged("HorizontalOptions");
                RaisePropertyChanged("HorizontalTextAlignment");
                RaisePropertyChanged("IsArabic");
                RaisePropertyChanged("IsEnglish");
            }
            catch (Exception ex)
            {
                // Any failure, including a failed fetch, is shown through ErrorMessage.
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        void ResetVisibility()
        {
            // Sets all five section flags to false. LoadHomePage calls this before choosing the
            // section to show.
            ShowNews = false;
            ShowApplication = false;
            ShowHealthTipsDiseases = false;
            ShowEvents = false;
            ShowHome = false;
        }

        #region Command Execution


        public DelegateCommand<object> ReadMoreCommand { get; }
        /// <summary>
        /// Static, so all instances draw from one generator.
        /// </summary>
        private static Random _randomizer = new Random();

        /// <summary>
        /// Chooses the detail page from the current section and the type of the tapped item. An
        /// item of the wrong type, or the Home or Application state, navigates nowhere.
        /// </summary>
        async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                switch (HomePageState)
                {
                    case HomePageState.News:
                        {
                            if (param is NewsModel)
                            {
                                var news = param as NewsModel;
                                var parameters = new NavigationParameters();
                                parameters.Add("NewsID", news.ID);
                                await _navigationService.NavigateAsync("NewsDetails", parameters);
                            }
                            break;
                        }

                    case HomePageState.HealthTips:
                        {
                            if (param is ArticleModel)
                            {
                                var article = param as ArticleModel;
                                var parameters = new NavigationParameters();
                                parameters.Add("ArticleID", article.ID);
                                await _navigationService.NavigateAsync("HealthyLifestyleDetails", parameters);
                            }
                            break;
                        }
                        case HomePageState.Events:
                        {
                            if (param is EventModel)
                            {
                                var eventModel = param as EventModel;
                                var parameters = new NavigationParameters();
                                parameters.Add("EventID", eventModel.EventID);
                                await _navigationService.NavigateAsync("EventDetails", parameters);
                            }
                            break;
                        }

                    case HomePageState.Disease:
                        {
                            if (param is ArticleModel)
                            {
                                var article = param as ArticleModel;
                                var parameters = new NavigationParameters();
                                parameters.Add("ArticleID", article.ID);
                                await _navigationService.NavigateAsync("DiseaseDetails", parameters);
                            }
                            break;
                        }
                        
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DelegateCommand<object> RefreshTabCommand { get; }
        async Task OnRefreshTabCommandExecuted(object param)
        {
            try
            {
                // The parameter's text must match an enum name exactly. For example, "News" sets
                // HomePageState.News and updates the icons before LoadHomePage runs. An unknown
                // name, or a null parameter, throws before the state changes, and the error lands
                // in ErrorMessage.
                HomePageState = (HomePageState)Enum.Parse(typeof(HomePageState), param.ToString());
                await LoadHomePage();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Sets Title from the translated key for the current section. Any other state leaves Title
        /// unchanged.
        /// </summary>
        void SetTitle()
        {
            switch (HomePageState)
            {
                case HomePageState.Home:
                    Title = TranslateExtension.GetValue("Home_Title");
                    break;

                case HomePageState.News:
                    Title = TranslateExtension.GetValue("TopNews_Title");
                    break;

                case HomePageState.HealthTips:
                    Title = TranslateExtension.GetValue("TopHealthTips_Title");
                    break;

                case HomePageState.Events:
                    Title = TranslateExtension.GetValue("TopEvents_Title");
                    break;

                case HomePageState.Application:
                    Title = TranslateExtension.GetValue("Application_Title");
                    break;

                case HomePageState.Disease:
                    Title = TranslateExtension.GetValue("TopDiseases_Title");
                    break;

                default:
                    return;
            }
        }


        /// <summary>
        /// Exactly one icon gets its _select variant: the one matching homeState. For example,
        /// Events gives Events_select.png while the other five take their unselected files.
        /// </summary>
        void RefreshIcon(HomePageState homeState)
        {
            HomeImage = homeState == HomePageState.Home ? "HomeImage_Select.png" : "HomeImage.png";
            NewsImage = homeState == HomePageState.News ? "NewsHomeTab_select.png" : "NewsHomeTab.png";
            HealthTipsImage = homeState == HomePageState.HealthTips ? "HealthLifestye_select.png" : "HealthLifestye_dark.png";
            EventsImage = homeState == HomePageState.Events ? "Events_select.png" : "Events_dark.png";
            ApplicationImage = homeState == HomePageState.Application ? "application_select.png" : "application_dark.png";
            DiseaseImage = homeState == HomePageState.Disease ? "diseases_select.png" : "diseases_dark.png";
        }
        #endregion
        
    }
}
