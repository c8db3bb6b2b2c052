/*
 * Shared base for the app's page view models: it holds the Prism navigation and dialog services,
 * busy and error state whose setters pop alert dialogs, right-to-left layout values and translated
 * menu labels. It also drives a year/month event picker. The constructor fills YearColor with five
 * entries and MonthColor with twelve. LoadEvents then recolours the entry matching the chosen year
 * and month by index and replaces EventsList with the events fetched from SharePointConnector.
 * Subclasses override OnNavigatingTo to load their own data, wrapping each load with IsBusy and
 * ErrorMessage.
 */
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using SharedModel.Response;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class BaseViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware
    {
        /// <summary>
        /// Created on first read by the EventsList getter, so bindings never see null.
        /// </summary>
        private ObservableCollection<EventModel> _eventsList;
        private ObservableCollection<string> _yearColor;
        private bool _isDisplayHomeLoading;
        private ObservableCollection<string> _monthColor;
        private List<int> _month;
        protected INavigationService _navigationService { get; }
        protected IPageDialogService _dialogService { get; }
        public string _title;
        private bool _isBusy;

        public BaseViewModel(INavigationService navigationService, IPageDialogService dialogService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            // Subclass OnNavigatingTo overrides load only while this is true and then clear it, so
            // a page instance fetches its data once even if navigation events repeat.
            ShouldRestoreState = true;
            // Each handler is an async lambda passed as a plain action, so Execute returns at the
            // handler's first await and the rest finishes later on the UI context.
            BurgerMenuCommand = new DelegateCommand(async () => await OnBurgerMenuCommandExecuted());
            BackButtonCommand = new DelegateCommand(async () => await OnBackButtonCommandExecuted());
            WomenHealthCommand = new DelegateCommand(async () => await OnWomenHealthCommandExecuted());
            YearChangeCommand = new DelegateCommand<object>(async (param) => { await OnYearChangeCommandExecuted(param); });
            MonthChangeCommand = new DelegateCommand<object>(async (param) => { await OnMonthChangeCommandExecuted(param); });

            try
            {
                // Both colour lists must exist before any LoadEvents call, because LoadEvents
                // assigns into them by index rather than adding.
                LoadYearColor();
                LoadMonthColor();
            }
            catch (Exception ex)
            {

            }
            // Starts true; LoadEvents turns it off for the duration of a fetch and back on in its
            // finally block.
            IsDisplayHomeLoading = true;
        }

        /// <summary>
        /// The setter raises no change notification, so LoadEvents raises "EventsList" itself after
        /// swapping in a new collection.
        /// </summary>
        public ObservableCollection<EventModel> EventsList
        {
            get
            {
                if (_eventsList == null)
                    _eventsList = new ObservableCollection<EventModel>();
                return _eventsList;
            }
            set
            {
                _eventsList = value;
            }
        }

        public ObservableCollection<string> YearColor
        {
            get
            {
                return _yearColor;
            }
            set
            {
                SetProperty(ref _yearColor, value);
            }
        }
        /// <summary>
        /// Rebuilt from the clock on every read: for current year N it returns N, N+1, N+2, N+3,
        /// N+4. Position i matches YearColor position i.
        /// </summary>
        public List<int> Year
        {
            get
            {
                List<int> year = new List<int>();
                year.Add(DateTime.Now.Year);
                year.Add(DateTime.Now.AddYears(1).Year);
                year.Add(DateTime.Now.AddYears(2).Year);
                year.Add(DateTime.Now.AddYears(3).Year);
                year.Add(DateTime.Now.AddYears(4).Year);
                return year;
            }
        }
        /// <summary>
        /// Gives slot 1, the current year, the selected colour and the other four the unselected
        /// colour, matching the five entries of Year.
        /// </summary>
        void LoadYearColor()
        {
            YearColor = new ObservableCollection<string>();
            for (int slot = 1; slot <= 5; slot++)
            {
                if (slot == 1)
                {
                    YearColor.Add("#2d3e50");

                }
                else
                {
                    YearColor.Add("#C0C0C0");
                }
            }
        }

        /// <summary>
        /// Both stay 0 until the first LoadEvents call. Each change command reuses the other value
        /// as it currently stands.
        /// </summary>
        public int SelectedMonth { get; set; }

        public int SelectedYear { get; set; }

        public bool IsDisplayHomeLoading
        {
            get
            {
                return _isDisplayHomeLoading;
            }
            set
            {
                SetProperty(ref _isDisplayHomeLoading, value);
            }
        }
        public DelegateCommand<object> YearChangeCommand { get; }
        /// <summary>
        /// The bound parameter may be a string or a boxed number; Convert.ToInt32 handles both.
        /// showMessage is true, so an empty month raises the no-data alert.
        /// </summary>
        async Task OnYearChangeCommandExecuted(object param)
        {
            int year = Convert.ToInt32(param);
            await LoadEvents(year, SelectedMonth, true);
        }
        public ObservableCollection<string> MonthColor
        {
            get
            {
                return _monthColor;
            }
            set
            {
                SetProperty(ref _monthColor, value);
            }
        }
        /// <summary>
        /// Built once and cached. Index i holds month i+1, so it lines up with MonthColor, where
        /// month 3 sits at index 2.
        /// </summary>
        public List<int> Month
        {
            get
            {
                if (_month == null)
                {
                    _month = new List<int>();
                    for (int index = 1; index <= 12; index++)
                    {
                        _month.Add(index);
                    }
                }
                return _month;
            }
        }
        /// <summary>
        /// The current calendar month gets the selected colour at index month-1; for month 3 that
        /// is index 2.
        /// </summary>
        void LoadMonthColor()
        {
            MonthColor = new ObservableCollection<string>();
            for (int month = 1; month <= 12; month++)
            {
                if (month == DateTime.Now.Month)
                {
                    MonthColor.Add("#75a1d2");
                }
                else
                {
                    MonthColor.Add("#C0C0C0");
                }
            }
        }
        public DelegateCommand<object> MonthChangeCommand { get; }
        async Task OnMonthChangeCommandExecuted(object param)
        {
            int month = Convert.ToInt32(param);
            await LoadEvents(SelectedYear, month, true);
        }

        /// <summary>
        /// Records year and month as the selection, recolours both pickers, then fetches events
        /// starting on day 1 of that month. Results replace EventsList. An error text from the
        /// connector, or any exception, goes to ErrorMessage, which shows an alert.
        /// </summary>
        public async Task LoadEvents(int year, int month, bool showMessage)
        {
            try
            {
                // Turned off during the fetch and restored in finally, even when the fetch throws.
                IsDisplayHomeLoading = false;
                IsBusy = true;
                ErrorMessage = string.Empty;
                SelectedMonth = month;
                SelectedYear = year;
                // Year is rebuilt from the clock, so a year outside N..N+4 matches no slot and all
                // five get the unselected colour.
                for (int index = 0; index < Year.Count; index++)
                {
                    if (Year[index] == SelectedYear)
                    {
                        YearColor[index] = "#2d3e50";
                    }
                    else
                    {
                        YearColor[index] = "#C0C0C0";
                    }
                }
                // The indexed assignments already raise collection changes; raising the property
                // too makes bindings to the whole list read it again.
                RaisePropertyChanged("YearColor");

                for (int index = 0; index < Month.Count; index++)
                {
                    if (Month[index] == SelectedMonth)
                    {
                        MonthColor[index] = "#75a1d2";
                    }
                    else
                    {
                        MonthColor[index] = "#C0C0C0";
                    }
                }
                RaisePropertyChanged("MonthColor");

                // new DateTime throws for a month outside 1..12, for example 0 before any month
                // was chosen. The catch below turns that into an ErrorMessage alert.
                var events = await SharePointConnector.GetEvents(new SharedModel.Request.EventRequestModel { StartDateTime = new DateTime(year, month, 1) });
                // A fresh collection per call, so events from the previous month never remain. On
                // the error path it stays empty.
                EventsList = new ObservableCollection<EventModel>();
                if (string.IsNullOrEmpty(events.ErrorMessage))
                {
                    foreach (var row in events.EventList)
                    {
                        EventsList.Add(row);
                    }
                    // Callers that pass false get an empty list with no alert.
                    if (events.EventList.Count == 0 && showMessage)
                    {
                        ShowNoDataFound = true;
                    }
                }
                else
                {
                    // The alert shows a generic localized message; this text is only kept on the
                    // property.
                    ErrorMessage = events.ErrorMessage;
                }
                RaisePropertyChanged("EventsList");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
                IsDisplayHomeLoading = true;
            }
        }
        /// <summary>
        /// Read from ApplicationSettings.RTL on every get, with no change notification; a binding
        /// sees a new value only when it reads again.
        /// </summary>
        public bool IsArabic => ApplicationSettings.RTL;
        public bool IsEnglish => !IsArabic;

        /// <summary>
        /// Virtual so a page can override the back-button arrangement apart from IsArabic.
        /// </summary>
        public virtual bool IsArabicBackButton => ApplicationSettings.RTL;
        public virtual bool IsEnglishBackButton => !ApplicationSettings.RTL;

        public bool ShouldRestoreState { get; set; }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Guards the IsBusy setter so that concurrent callers are serialized.
        /// </summary>
        private readonly object _lock = new object();

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                lock (_lock)
                {
                    // The callback runs only when the value actually changes, so IsNotBusy is
                    // announced together with real transitions.
                    SetProperty(ref _isBusy, value, () => RaisePropertyChanged(nameof(IsNotBusy)));
                }
            }
        }

        public bool IsNotBusy
        {
            get
            {
                return !IsBusy;
            }
        }
        private string _message;

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }


        private string _errorMessage;

        /// <summary>
        /// Null or empty clears without a dialog. Any other text shows a fixed localized error
        /// message, not the text itself. The alert task is not awaited, so the setter returns
        /// immediately.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                try
                {
                    SetProperty(ref _errorMessage, value);
                    if (!string.IsNullOrEmpty(value))
                    {
                        _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Error"), TranslateExtension.GetValue("UserErrorMessage"), TranslateExtension.GetValue("OK"));
                    }

                }
                catch (Exception ex)
                {

                }
            }
        }
        private string _loginErrorMessage;
        /// <summary>
        /// Unlike ErrorMessage, the alert body is the assigned text itself.
        /// </summary>
        public string LoginErrorMessage
        {
            get { return _loginErrorMessage; }
            set
            {
                try
                {
                    SetProperty(ref _loginErrorMessage, value);
                    if (!string.IsNullOrEmpty(value))
                    {
                        _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Error"), value, TranslateExtension.GetValue("OK"));
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }
        private string _warningMessage;

        /// <summary>
        /// Same pattern, with a warning title and the given text. An exception from the dialog call
        /// reaches the caller here, because there is no try/catch.
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
            set
            {
                SetProperty(ref _warningMessage, value);
                if (!string.IsNullOrEmpty(value))
                {
                    _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Warning"), value, TranslateExtension.GetValue("OK"));
                }
            }
        }

        private bool _showNoDataFound;

        /// <summary>
        /// The check reads the field, not SetProperty's result, so every assignment of true shows
        /// the dialog, even when the field was already true. false never shows one.
        /// </summary>
        public bool ShowNoDataFound
        {
            get { return _showNoDataFound; }
            set
            {
                try
                {
                    SetProperty(ref _showNoDataFound, value);
                    if (_showNoDataFound)
                    {
                        _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("NoDataMessage"), TranslateExtension.GetValue("OK"));
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// In right-to-left mode content is pushed to the end side, otherwise to the start side, so
        /// it hugs the reading-start edge.
        /// </summary>
        public LayoutOptions HorizontalOptions => (JALRIFEN.Helpers.ApplicationSettings.RTL) ? LayoutOptions.EndAndExpand : LayoutOptions.StartAndExpand;

        public TextAlignment HorizontalTextAlignment => (JALRIFEN.Helpers.ApplicationSettings.RTL) ? TextAlignment.End : TextAlignment.Start;
        /// <summary>
        /// Each label is looked up again on every read. OnNavigatingTo raises these names so the
        /// text follows a language change.
        /// </summary>
        [Translatable]
        public string SymptomChecker_Menu => TranslateExtension.GetValue("SymptomChecker_Menu");
        [Translatable]
        public string WomenHealth_Menu => TranslateExtension.GetValue("WomenHealth_Menu");
        [Translatable]
        public string ThreeDQuiz_Menu => TranslateExtension.GetValue("ThreeDQuiz_Menu");
        [Translatable]
        public string ThreeDAnatomy_App => TranslateExtension.GetValue("ThreeDAnatomy_App");
        [Translatable]
        public string CardioVascular_App => TranslateExtension.GetValue("CardioVascular_App");
        [Translatable]
        public string BMI_App => TranslateExtension.GetValue("BMI_App");
        public DelegateCommand BurgerMenuCommand { get; }
        /// <summary>
        /// The flag is set before the popup is pushed; while it stays true, further taps do
        /// nothing. This method never clears it.
        /// </summary>
        async Task OnBurgerMenuCommandExecuted()
        {
            try
            {
                if (App.Current.HasMenuOpen == false)
                {
                    App.Current.HasMenuOpen = true;
                    await App.Current.MainPage.Navigation.PushPopupAsync(App.Current.BurgerMenuView, false);
                }
            }
            catch (Exception ex)
            {

            }
        }
        public DelegateCommand BackButtonCommand { get; }
        async Task OnBackButtonCommandExecuted()
        {
            try
            {
                await _navigationService.GoBackAsync();
            }
            catch (Exception ex)
            {

            }
        }

        public DelegateCommand WomenHealthCommand { get; }
        /// <summary>
        /// Shows a loading popup, fetches the women's health menu and removes the popup on every
        /// path. It then opens "HealthyLifestyle" with the first entry's ID and MenuText.
        /// </summary>
        async Task OnWomenHealthCommandExecuted()
        {
            // Declared outside the try so the second block can inspect the result. It stays null
            // if the fetch threw.
            ArticleMenuContainerModel articleMenuContainerModel = null;
            try
            {
                await App.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);
                articleMenuContainerModel = await SharePointConnector.GetWomentHealthMenu();
                if (articleMenuContainerModel.Success && articleMenuContainerModel.ArticleMenuList != null)
                {
                    await App.Current.MainPage.Navigation.PopPopupAsync(false);
                }
                else
                {
                    await App.Current.MainPage.Navigation.PopPopupAsync(false);
                    ErrorMessage = articleMenuContainerModel.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                await App.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }

            // Runs after the popup is gone; a failed fetch has shown its error already, and only an
            // answer with no entries and no error falls to the no-data message.
            try
            {
                if (articleMenuContainerModel != null && articleMenuContainerModel.ArticleMenuList != null && articleMenuContainerModel.ArticleMenuList.Count > 0)
                {
                    var firstValue = articleMenuContainerModel.ArticleMenuList[0];
                    if (firstValue != null)
                    {
                        NavigationParameters nav = new NavigationParameters();
                        nav.Add("MenuID", firstValue.ID);
                        nav.Add("MenuText", firstValue.MenuText);
                        await _navigationService.NavigateAsync("HealthyLifestyle", nav);
                    }
                }
                else if (articleMenuContainerModel != null && string.IsNullOrEmpty(articleMenuContainerModel.ErrorMessage))
                {
                    // Routed through ErrorMessage, so the user sees the generic error alert rather
                    // than this text.
                    ErrorMessage = TranslateExtension.GetValue("NoDataMessage");
                }
               
                
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// true writes the night set and false the day set. Both branches write the same seven
        /// application resource keys, so switching back restores every one.
        /// </summary>
        public void SetStyleinArticleDetails(bool localNightMode)
        {

            if (localNightMode)
            {

                App.Current.Resources["ArticleBackgroundDefault"] = "#000000";
                App.Current.Resources["ArticleBackground1"] = "#000000";
                App.Current.Resources["ArticleOutlineColor"] = "#000000";
                App.Current.Resources["ArticleLabelTextDefault"] = "#ffffff";
                App.Current.Resources["ArticleLabelText1"] = "#ffffff";
                App.Current.Resources["ArticleLabelText2"] = "#ffffff";
                App.Current.Resources["ArticleLabelGray"] = "#ffffff";

            }
            else
            {
                App.Current.Resources["ArticleBackgroundDefault"] = "#F3F3F3";
                App.Current.Resources["ArticleBackground1"] = "#ffffff";
                App.Current.Resources["ArticleOutlineColor"] = "#999999";
                App.Current.Resources["ArticleLabelTextDefault"] = "#000000";
                App.Current.Resources["ArticleLabelText1"] = "#2d3e50";
                App.Current.Resources["ArticleLabelText2"] = "#666666";
                App.Current.Resources["ArticleLabelGray"] = "#626567";

            }

        }

        /// <summary>
        /// Re-announces the translated menu labels so bound text is read again after a language
        /// change.
        /// </summary>
        public virtual void OnNavigatingTo(INavigationParameters parameters)
        {
            try
            {
                RaisePropertyChanged("SymptomChecker_Menu");
                RaisePropertyChanged("WomenHealth_Menu");
                RaisePropertyChanged("ThreeDQuiz_Menu");
                RaisePropertyChanged("ThreeDAnatomy_App");
                RaisePropertyChanged("CardioVascular_App");
                RaisePropertyChanged("BMI_App");
            }
            catch { }
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {

        }
    }
}
