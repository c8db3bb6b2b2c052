/*
 * Backs the settings page, covering login-dependent profile text, plain page navigation and
 * switching the app between Arabic right-to-left and English. It follows login state through
 * messages sent from the login and burger-menu view models. It also re-reads ApplicationSettings
 * whenever the page is navigated to. A language change updates the global settings and culture,
 * replaces the stored user preference, rebuilds the menu and then goes to Home with the stack
 * cleared.
 */
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using JALRIFEN.SQLiteModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        #region Fields
        bool _isLoggedIn;
        #endregion

        #region Constructor
        public SettingsViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            // Only messages whose sender is a LoginViewModel reach this handler; Logout likewise
            // needs a BurgerMenuViewModel sender.
            MessagingCenter.Subscribe(this, "Login", (LoginViewModel sender) =>
            {
                IsLoggedIn = true;
                // EditProfile_Label has no backing field, so the view rereads it only after this
                // explicit notification.
                RaisePropertyChanged("EditProfile_Label");
            });

            MessagingCenter.Subscribe(this, "Logout", (BurgerMenuViewModel sender) =>
            {
                IsLoggedIn = false;
                RaisePropertyChanged("EditProfile_Label");
            });

            NavigateCommand = new DelegateCommand<string>(async (param) => await OnNavigateCommandExecuted(param));

            LanguageChangeCommand = new DelegateCommand<string>(async (param) => await OnLanguageChangeCommandExecuted(param));
        }
        #endregion

        #region Override Method
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            IsLoggedIn = ApplicationSettings.IsLoggedIn;
            // Raised explicitly because SetProperty stays silent when the value is unchanged,
            // which forces the view to refresh anyway.
            RaisePropertyChanged("IsLoggedIn");

            Title = TranslateExtension.GetValue("Settings_Menu");
        }
        #endregion

        #region Properties
        public bool IsLoggedIn
        {
            get { return _isLoggedIn; }
            set { SetProperty(ref _isLoggedIn, value); }
        }

        public string EditProfile_Label
        {
            get
            {
                // Reads ApplicationSettings directly rather than the IsLoggedIn property, so the
                // label follows the global setting.
                if (ApplicationSettings.IsLoggedIn)
                {
                    return TranslateExtension.GetValue("EditProfile_Label");
                }

                return string.Empty;
            }
        }
        #endregion

        #region NavigateCommand
        public DelegateCommand<string> NavigateCommand { get; set; }
        async Task OnNavigateCommandExecuted(string path)
        {
            try
            {
                await _navigationService.NavigateAsync(path);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        #endregion

        #region LanguageChangeCommand
        public DelegateCommand<string> LanguageChangeCommand { get; set; }
        async Task OnLanguageChangeCommandExecuted(string param)
        {
            try
            {
                // The command parameter is "true" for Arabic and "false" for English; other text
                // throws FormatException, which is caught below.
                bool isRTL = Convert.ToBoolean(param);

                // Selecting the language already in use does nothing, which avoids a needless
                // preference rewrite and Home navigation.
                if (ApplicationSettings.RTL == isRTL)
                    return;

                ApplicationSettings.RTL = isRTL;

                if (ApplicationSettings.RTL)
                {
                    TranslateExtension.ApplicationCulture = new CultureInfo("ar-SA");
                    ApplicationSettings.CurrentLanguage = "ar";
                }
                else
                {
                    TranslateExtension.ApplicationCulture = new CultureInfo("en-US");
                    ApplicationSettings.CurrentLanguage = "en";
                }

                // The colour properties are computed from ApplicationSettings.RTL, so they change
                // only through these notifications.
                RaisePropertyChanged("ArabicBackColor");
                RaisePropertyChanged("ArabicTextColor");
                RaisePropertyChanged("EnglishBackColor");
                RaisePropertyChanged("EnglishTextColor");
                RaisePropertyChanged("EditProfile_Label");

                // Removes the old preference before adding the new one, so storage holds the
                // latest choice.
                await new UserPreferenceService().RemovePreference();

                await new UserPreferenceService().AddPreference(new UserPreferenceTable()
                {
                    IsEnglish = !ApplicationSettings.RTL
                });

                // Rebuilds the shared burger menu so its entries use the new culture.
                App.Current.BurgerMenuViewModelSingleton.BuildMenuList();

                NavigationParameters parameters = new NavigationParameters();
                // ClearStack sends the app Home with no pages behind it that still show the old
                // language.
                parameters.Add("ClearStack", true);
                await _navigationService.NavigateAsync("Home", parameters);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// When RTL is on, the Arabic button gets the dark background and white text; the English
        /// properties mirror this, so exactly one button is highlighted.
        /// </summary>
        public Color ArabicBackColor
        {
            get { return !ApplicationSettings.RTL ? Color.FromHex("#ffffff") : Color.FromHex("#2d3e50"); }
        }

        public Color ArabicTextColor
        {
            get { return !ApplicationSettings.RTL ? Color.FromHex("#999999") : Color.FromHex("#ffffff"); }
        }

        public Color EnglishBackColor
        {
            get { return ApplicationSettings.RTL ? Color.FromHex("#ffffff") : Color.FromHex("#2d3e50"); }
        }

        public Color EnglishTextColor
        {
            get { return ApplicationSettings.RTL ? Color.FromHex("#999999") : Color.FromHex("#ffffff"); }
        }
        #endregion
    }
}
