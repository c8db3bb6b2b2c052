/*
 * Drives the slide-out menu: three lists of menu entries, the signed-in user's name and picture,
 * and commands for navigating, searching, logging out and closing the popup. On construction it
 * reads any saved credential and, if one holds a user ID and password, marks the app as logged in.
 * It then loads the profile in the background, falling back to the name and picture stored with
 * the credential. Menu entries whose NavigateParameter is "LoginCommand" or "LogoutCommand" are
 * handled specially; any other value is passed to Prism navigation as a path. Login state lives in
 * the static ApplicationSettings, which the labels and the bottom list read whenever they are
 * evaluated or rebuilt.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using JALRIFEN.SQLiteModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using SharedModel.Request;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    /// <summary>
    /// View model for the burger menu popup; its commands are created in BuildMenuList, which the
    /// constructor calls.
    /// </summary>
    public class BurgerMenuViewModel : BaseViewModel
    {
        private ObservableCollection<MenuModel> _burgerTopMenuList;
        private ObservableCollection<MenuModel> _burgerMiddleMenuList;
        private ObservableCollection<MenuModel> _burgerBottomMenuList;
        private string _userName;
        private ImageSource _userProfileImage;
        private string _searchText;

        public BurgerMenuViewModel(INavigationService navigationService, IPageDialogService dialogService)
               : base(navigationService, dialogService)
        {
            var loginRememberService = new LoginRememberService();
            // Blocks on the stored-credential lookup so the login state is known before the menus
            // are built.
            var userCredential = loginRememberService.GetCredential().Result;

            // A credential missing either the user ID or the password is ignored and the user
            // stays signed out here.
            if (userCredential != null && !string.IsNullOrEmpty(userCredential.UserID) && !string.IsNullOrEmpty(userCredential.Password))
            {
                ApplicationSettings.LoginID = userCredential.UserID;
                ApplicationSettings.Password = userCredential.Password;
                ApplicationSettings.IsLoggedIn = true;

                // The profile loads in the background; when that fails, the name and picture saved
                // with the credential are shown.
                Task.Run(async () =>
                {
                    try
                    {
                        await LoadProfile();
                    }
                    catch
                    {
                        await LoginActionBurgerMenuRefresh(userCredential.UserFirstName, userCredential.UserProfileImage);
                    }
                });
            }

            // Runs after the login check because the bottom list shows Login or Logout depending
            // on ApplicationSettings.IsLoggedIn.
            BuildMenuList();
        }

        /// <summary>
        /// Computed from IsLoggedIn and UserName, so it raises no notification itself; the refresh
        /// methods raise "Welcome_Label" by name.
        /// </summary>
        public string Welcome_Label
        {
            get
            {               
                return ApplicationSettings.IsLoggedIn ? TranslateExtension.GetValue("Welcome_Label") + " " + UserName : string.Empty;
            }
        }

        public string EditProfile_Label
        {
            get
            {
                return ApplicationSettings.IsLoggedIn ? TranslateExtension.GetValue("EditProfile_Label") : string.Empty;
            }
        }

        /// <summary>
        /// Created empty on first read so bindings never see null. The setter raises no
        /// notification, so BuildMenuList raises it explicitly after assigning.
        /// </summary>
        public ObservableCollection<MenuModel> BurgerTopMenuList
        {
            get
            {
                if (_burgerTopMenuList == null)
                    _burgerTopMenuList = new ObservableCollection<MenuModel>();

                return _burgerTopMenuList;
            }
            set
            {
                _burgerTopMenuList = value;
            }
        }


        public ObservableCollection<MenuModel> BurgerMiddleMenuList
        {
            get
            {
                if (_burgerMiddleMenuList == null)
                    _burgerMiddleMenuList = new ObservableCollection<MenuModel>();

                return _burgerMiddleMenuList;
            }
            set
            {
                _burgerMiddleMenuList = value;
            }
        }

        public ObservableCollection<MenuModel> BurgerBottomMenuList
        {
            get
            {
                if (_burgerBottomMenuList == null)
                    _burgerBottomMenuList = new ObservableCollection<MenuModel>();

                return _burgerBottomMenuList;
            }
            set
            {
                _burgerBottomMenuList = value;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                SetProperty(ref _userName, value);           
            }
        }

        public ImageSource UserProfileImage
        {
            get
            {
                return _userProfileImage;
            }
            set
            {
                SetProperty(ref _userProfileImage, value);
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                SetProperty(ref _searchText, value);
            }
        }

        /// <summary>
        /// Read straight from ApplicationSettings on every get, with no change notification of its
        /// own.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get
            {
                return ApplicationSettings.IsLoggedIn;
            }
        }

        public bool IsUserNotLoggedIn
        {
            get
            {
                return ApplicationSettings.IsLoggedIn == false;
            }
        }

        public DelegateCommand CloseMenuCommand { get; set; }

        /// <summary>
        /// Dismisses the topmost popup without animation and records on App that the menu is
        /// closed.
        /// </summary>
        private async Task OnCloseMenuCommandExecuted()
        {
            try
            {
                await App.Current.MainPage.Navigation.PopPopupAsync(animate: false);
                App.Current.HasMenuOpen = false;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Fetches the profile for ApplicationSettings.LoginID. On success it shows the picture (if
        /// any) and first name and rewrites the stored credential with them. A null response or a
        /// non-empty ErrorMessage throws instead, which the constructor's background task catches
        /// to fall back to stored data.
        /// </summary>
        private async Task LoadProfile()
        {
            var response = await SharePointConnector.GetProfileDetails(new BaseRequest()
            {
                UserID = ApplicationSettings.LoginID
            });

            if (response != null && string.IsNullOrEmpty(response.ErrorMessage))
            {
                if (response.ProfilePicture != null)
                {
                    // The byte array is captured in the factory, which ImageSource.FromStream
                    // calls when the image is loaded.
                    UserProfileImage = ImageSource.FromStream(() => { return ExtensionClass.GetStreamFromByte(response.ProfilePicture); });
                }

                this.UserName = response.FirstName;
                
                var loginRememberService = new LoginRememberService();
                // The stored credential is replaced by removing it and adding a new record. This
                // keeps the saved ID and password and updates the name and picture.
                await loginRememberService.RemoveCredential();
                await loginRememberService.AddCredential(new CredentialTable()
                {
                    UserID = ApplicationSettings.LoginID,
                    Password = ApplicationSettings.Password,
                    UserFirstName = response.FirstName,
                    UserProfileImage = response.ProfilePicture
                });

                // Both labels are computed properties, so they must be raised by name to update
                // the view.
                RaisePropertyChanged("Welcome_Label");
                RaisePropertyChanged("EditProfile_Label");
            }
            else
            {
                // Uses ?. so a null response still produces an exception, with a null message.
                throw new Exception(response?.ErrorMessage);
            }
        }

        /// <summary>
        /// Applies a name and picture after login or as the fallback when the profile load fails.
        /// It refreshes the saved credential only when one already exists.
        /// </summary>
        internal async Task LoginActionBurgerMenuRefresh(string userName, byte[] profilePicture)
        {
            this.UserName = userName;

            if (profilePicture != null)
            {
                UserProfileImage = ImageSource.FromStream(() => { return ExtensionClass.GetStreamFromByte(profilePicture); });
            }

            var loginRememberService = new LoginRememberService();
            // Only a saved ("remember me") credential is refreshed; none is saved otherwise.
            if (await loginRememberService.GetCredential() != null)
            {
                await loginRememberService.RemoveCredential();
                await loginRememberService.AddCredential(new CredentialTable()
                {
                    UserID = ApplicationSettings.LoginID,
                    Password = ApplicationSettings.Password,
                    UserFirstName = userName,
                    UserProfileImage = profilePicture
                });
            }

            RaisePropertyChanged("Welcome_Label");
            RaisePropertyChanged("EditProfile_Label");
        }

        /// <summary>
        /// Clears the displayed user and rebuilds the bottom list, whose Login/Logout entry depends
        /// on IsLoggedIn.
        /// </summary>
        internal void LogoutActionBurgerMenuRefresh()
        {
            this.UserName = string.Empty;
            this.UserProfileImage = null;

            RaisePropertyChanged("Welcome_Label");
            RaisePropertyChanged("EditProfile_Label");

            BuildLoginMenuList();
        }

        public DelegateCommand<object> MenuNavigateCommand { get; set; }

        /// <summary>
        /// Closes the popup first, then acts on the tapped MenuModel. The entry's MenuImage is
        /// stored in ApplicationSettings.BurgerMenuSelected before branching.
        /// </summary>
        private async Task OnMenuNavigateCommandExecuted(object param)
        {
            await OnCloseMenuCommandExecuted();

            // "as" yields null for a non-MenuModel argument, and the next line reads a member of
            // it.
            var menuParam = param as MenuModel;
            ApplicationSettings.BurgerMenuSelected = menuParam.MenuImage;

            if (menuParam.NavigateParameter == "LoginCommand")
            {
                try
                {
                    await _navigationService.NavigateAsync("Login");
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
                   
            }
            else if (menuParam.NavigateParameter == "LogoutCommand")
            {
                try
                {
                    var loginRememberService = new LoginRememberService();
                    // Removes the saved credential and clears ApplicationSettings before
                    // rebuilding the menu, so the rebuilt bottom list reads the cleared settings.
                    await loginRememberService.RemoveCredential();
                    ApplicationSettings.ClearCredential();
                    LogoutActionBurgerMenuRefresh();

                    await App.Current.MainPage.DisplayAlert(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("LogoutSuccess_Message"), TranslateExtension.GetValue("OK"));

                    // Sends a "Logout" message through MessagingCenter with this view model as
                    // sender, to whatever subscribers are registered.
                    MessagingCenter.Send<BurgerMenuViewModel>(this, "Logout");
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            }
            else
            {
                try
                {
                    await _navigationService.NavigateAsync(menuParam.NavigateParameter);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            }
        }

        public DelegateCommand<string> NavigateCommand { get; set; }
        /// <summary>
        /// For links outside the menu lists, so the remembered menu selection is cleared before
        /// navigating to the given path.
        /// </summary>
        private async Task OnNavigateCommandExecuted(string path)
        {
            await OnCloseMenuCommandExecuted();

            ApplicationSettings.BurgerMenuSelected = string.Empty;

            try
            {
                await _navigationService.NavigateAsync(path);
            }
               
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

       
        public DelegateCommand SearchCommand { get; set; }
        /// <summary>
        /// Passes the current SearchText to the "SearchResult" page under the key "SearchText".
        /// </summary>
        private async Task OnSearchCommandExecuted()
        {
            try
            {
                // Popup removal is queued on the main thread and not awaited, so navigation starts
                // without waiting for the menu to close.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.Navigation.PopPopupAsync(animate: false);
                    App.Current.HasMenuOpen = false;
                });

                var parameters = new NavigationParameters();
                parameters.Add("SearchText", SearchText);

                await _navigationService.NavigateAsync("SearchResult", parameters);
            }
            catch (System.Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Creates all four commands and the top and middle lists, then delegates the bottom list
        /// to BuildLoginMenuList. Each list is built as a new collection, assigned and then
        /// announced, because the property setters raise nothing.
        /// </summary>
        internal void BuildMenuList()
        {
            NavigateCommand = new DelegateCommand<string>(async (string param) => await OnNavigateCommandExecuted(param));
            MenuNavigateCommand = new DelegateCommand<object>(async (object param) => await OnMenuNavigateCommandExecuted(param));
            SearchCommand = new DelegateCommand(async () => await OnSearchCommandExecuted());
            CloseMenuCommand = new DelegateCommand(async () => await OnCloseMenuCommandExecuted());

            var topMenuList = new ObservableCollection<MenuModel>();
            // Each NavigateParameter is a navigation path passed unchanged to NavigateAsync by
            // OnMenuNavigateCommandExecuted.
            topMenuList.Add(new MenuModel { MenuImage = "homewhite.png", MenuName = TranslateExtension.GetValue("Home_Menu"), NavigateParameter = "Home" });
            topMenuList.Add(new MenuModel { MenuImage = "diseaseswhite.png", MenuName = TranslateExtension.GetValue("Diseases_Menu"), NavigateParameter = "DiseasesSubMenu" });
            topMenuList.Add(new MenuModel { MenuImage = "HealthLifestyewhite.png", MenuName = TranslateExtension.GetValue("HealthyLifestyle_Menu"), NavigateParameter = "HealthyLifeSubMenu" });
            topMenuList.Add(new MenuModel { MenuImage = "DiagnosisandTreatments_white.png", MenuName = TranslateExtension.GetValue("Diagnosis_Menu"), NavigateParameter = "DiagnosisSubMenu" });
            topMenuList.Add(new MenuModel { MenuImage = "HealthNewswhite.png", MenuName = TranslateExtension.GetValue("NewsEvents_Menu"), NavigateParameter = "NewsEventsSubMenu" });
            topMenuList.Add(new MenuModel { MenuImage = "morewhite.png", MenuName = TranslateExtension.GetValue("MoreResources_Menu"), NavigateParameter = "MoreResourcesSubMenu" });

            BurgerTopMenuList = topMenuList;
            RaisePropertyChanged("BurgerTopMenuList");

            var middleMenuList = new ObservableCollection<MenuModel>();
            middleMenuList.Add(new MenuModel { MenuImage = "aboutus_white.png", MenuName = TranslateExtension.GetValue("AboutUs_Menu"), NavigateParameter = "AboutUs" });
            middleMenuList.Add(new MenuModel { MenuImage = "policy.png", MenuName = TranslateExtension.GetValue("Policy_Menu"), NavigateParameter = "Policy" });
            middleMenuList.Add(new MenuModel { MenuImage = "ContactUs_white.png", MenuName = TranslateExtension.GetValue("ContactUs_Menu"), NavigateParameter = "ContactUs" });
            middleMenuList.Add(new MenuModel { MenuImage = "favoritewhite.png", MenuName = TranslateExtension.GetValue("FavouriteArticles_Menu"), NavigateParameter = "Favourites" });
            middleMenuList.Add(new MenuModel { MenuImage = "OfflineImageNight.png", MenuName = TranslateExtension.GetValue("OfflineArticle_Menu"), NavigateParameter = "OfflineArticle" });

            BurgerMiddleMenuList = middleMenuList;
            RaisePropertyChanged("BurgerMiddleMenuList");

            BuildLoginMenuList();

        }

        /// <summary>
        /// Always two entries: Settings, then Login or Logout chosen from IsLoggedIn at the moment
        /// of the call. It must be called again after the login state changes, as
        /// LogoutActionBurgerMenuRefresh does.
        /// </summary>
        internal void BuildLoginMenuList()
        {
            var bottomMenuList = new ObservableCollection<MenuModel>();          
            bottomMenuList.Add(new MenuModel { MenuImage = "settings_white.png", MenuName = TranslateExtension.GetValue("Settings_Menu"), NavigateParameter = "Settings" });
            bottomMenuList.Add(ApplicationSettings.IsLoggedIn == false ? new MenuModel { MenuImage = "login_white.png", MenuName = TranslateExtension.GetValue("LogIn_Menu"), NavigateParameter = "LoginCommand" } 
            : new MenuModel { MenuImage = "logout_white.png", MenuName = TranslateExtension.GetValue("LogOut_Menu"), NavigateParameter = "LogoutCommand" });        
           

            BurgerBottomMenuList = bottomMenuList;
            RaisePropertyChanged("BurgerBottomMenuList");
        }
      
    }

    /// <summary>
    /// One menu row: display name and image, plus either a navigation path or one of the sentinel
    /// values "LoginCommand" and "LogoutCommand".
    /// </summary>
    public class MenuModel
    {
        public string NavigateParameter { get; set; }
        public string MenuName { get; set; }
        public string MenuImage { get; set; }

    }
}
