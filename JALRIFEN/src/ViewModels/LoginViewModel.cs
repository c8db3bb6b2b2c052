/*
 * Runs the sign-in screen: it checks the e-mail and password fields, signs in through
 * SharePointConnector, and offers password reset and registration. Each setter of UserID or
 * Password re-runs Validate, so the two invalid flags follow what the user types. A successful
 * submit stores the credential and may also store it in the remembered-login table. It then
 * refreshes the shared burger menu, sends the "Login" message and goes back. The constructor
 * subscribes to RegisterViewModel's "RegisterCompleted" message, which fills both fields from the
 * new account and submits on the user's behalf. Failures go to LoginErrorMessage and
 * WarningMessage; thrown exceptions go to ErrorMessage.
 */
using System;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using JALRIFEN.SQLiteModel;
using JALRIFEN.Views;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using SharedModel.Request;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        #region Properties
        private string _userID;
        private string _password;
        /// <summary>
        /// Set to true in the constructor, so remembering the login is opt-out.
        /// </summary>
        private bool _isRememberMe;
        private bool _isInvalidUserEmail;
        private bool _isInvalidPassword;
        #endregion

        #region Constructor
        public LoginViewModel(INavigationService navigationService, IPageDialogService dialogService)
                   : base(navigationService, dialogService)
        {
            // Each command wraps an async handler. Every handler catches its own exceptions and
            // writes them to ErrorMessage, so nothing escapes the command.
            SubmitCommand = new DelegateCommand(async () => await OnSubmitCommandExecuted());
            CancelCommand = new DelegateCommand(async () => await OnCancelCommandExecuted());
            ForgetLoginCommand = new DelegateCommand(async () => await OnForgetLoginCommandExecuted());
            RegisterCommand = new DelegateCommand(async () => await OnRegisterCommandExecuted());
            // Set before UserID or Password are touched, so Validate does not run during
            // construction.
            IsRememberMe = true;
            // Raised by RegisterViewModel with the new account's UserID and Password. Assigning
            // the properties runs Validate through their setters, and OnSubmitCommandExecuted then
            // signs in as if the user had pressed submit.
            MessagingCenter.Subscribe<RegisterViewModel, SharedModel.Request.RegisterUserRequestModel>(this, "RegisterCompleted", async (sender, message) =>
            {
                try
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("RegisterSuccess_Message"), TranslateExtension.GetValue("OK"));
                    UserID = message.UserID;
                    Password = message.Password;
                    IsRememberMe = true;
                    await OnSubmitCommandExecuted();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });
        }
        #endregion

        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                SetProperty(ref _userID, value);
                Validate();
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetProperty(ref _password, value);
                Validate();
            }
        }

        public bool IsRememberMe
        {
            get
            {
                return _isRememberMe;
            }
            set
            {
                SetProperty(ref _isRememberMe, value);
            }
        }

        public bool IsInvalidUserEmail
        {
            get
            {
                return _isInvalidUserEmail;
            }
            set
            {
                SetProperty(ref _isInvalidUserEmail, value);
            }
        }

        public bool IsInvalidPassword
        {
            get
            {
                return _isInvalidPassword;
            }
            set
            {
                SetProperty(ref _isInvalidPassword, value);
            }
        }

        public DelegateCommand SubmitCommand { get; }

        async Task OnSubmitCommandExecuted()
        {

            try
            {
                // Validate updates both invalid flags before returning, so an early return still
                // leaves the form showing which fields are wrong.
                if (!Validate())
                    return;
                // The loading popup must be matched by the PopPopupAsync below. The catch block
                // pops again for the case where the call in between throws.
                await App.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());

                SharedModel.Response.ProfileUserModel response = await SharePointConnector.AuthenticateUser(new RegisterUserRequestModel
                {
                    UserID = UserID,
                    Password = Password
                });

                await App.Current.MainPage.Navigation.PopPopupAsync();

                // A failed login is shown through LoginErrorMessage and WarningMessage, not
                // ErrorMessage. ErrorMessage is kept for exceptions.
                if (response.Success)
                {
                    // Only a hash of the password is kept, in memory and in a remembered credential.
                    ApplicationSettings.SetCredential(UserID, Password.ToPasswordHash());
                    // ApplicationSettings.Password is read here rather than the Password field, so
                    // the row gets the value that SetCredential stored just above.
                    if (IsRememberMe)
                        await new LoginRememberService().AddCredential(new CredentialTable
                        {
                            UserID = UserID,
                            Password = ApplicationSettings.Password,
                            UserFirstName = response.FirstName,
                            UserProfileImage = response.ProfilePicture
                        });

                    await App.Current.BurgerMenuViewModelSingleton.LoginActionBurgerMenuRefresh(response.FirstName, response.ProfilePicture);
                    App.Current.BurgerMenuViewModelSingleton.BuildLoginMenuList();
                    // OfflineArticleViewModel listens for this message and reloads its list when
                    // ApplicationSettings.IsLoggedIn is true. The menu refresh above runs first.
                    MessagingCenter.Send(this, "Login");
                    await _navigationService.GoBackAsync();
                }
                else
                {
                    // When RTL is on, a non-empty server message is replaced with a fixed string.
                    // An empty message stays empty, so nothing extra is shown.
                    if (ApplicationSettings.RTL == true && !string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        response.ErrorMessage = "عذراً أسم المستخدم او كلمة المرور غيرصحيحة !";
                    }
                    LoginErrorMessage = response.ErrorMessage;
                    WarningMessage = response.WarningMessage;
                }

            }
            catch (Exception ex)
            {
                // An error after the login answer comes when the popup is closed already. Popping
                // then has nothing to remove, so its own exception is ignored and the error shown.
                try
                {
                    await App.Current.MainPage.Navigation.PopPopupAsync();
                }
                catch (Exception)
                {
                }
                ErrorMessage = ex.Message;
            }
        }

        bool Validate()
        {
            bool isValid = true;

            // A blank value and a non-e-mail value both set the same flag.
            if (UserID.IsBlank() || !UserID.IsValidEmail())
            {
                isValid = false;
                IsInvalidUserEmail = true;
            }
            else
                IsInvalidUserEmail = false;

            // The password is only checked for being blank. It has no format or length rule.
            if (Password.IsBlank())
            {
                isValid = false;
                IsInvalidPassword = true;
            }
            else
                IsInvalidPassword = false;

            return isValid;
        }

        public DelegateCommand CancelCommand { get; }

        async Task OnCancelCommandExecuted()
        {
            try
            {
                await _navigationService.GoBackAsync();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DelegateCommand ForgetLoginCommand { get; }

        /// <summary>
        /// Needs only a valid e-mail, not a password. It shows no loading popup while the request
        /// runs.
        /// </summary>
        async Task OnForgetLoginCommandExecuted()
        {
            try
            {
                // This repeats the e-mail half of Validate, but it only ever sets the flag to
                // true. A later edit of either field clears it through Validate.
                if (UserID.IsBlank() || !UserID.IsValidEmail())
                {
                    IsInvalidUserEmail = true;
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Error"), TranslateExtension.GetValue("ForgetPassword_Validation"), TranslateExtension.GetValue("OK"));
                    return;
                }

                SharedModel.Response.BaseResponse response = await SharePointConnector.ForgetUserPassword(new SharedModel.Request.BaseRequest
                {
                    UserID = UserID
                });

                if (response.Success)
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("ForgetPassword_Success"), TranslateExtension.GetValue("OK"));
                }
                else
                {
                    // A failed reset goes to ErrorMessage, unlike a failed login, which goes to
                    // LoginErrorMessage.
                    ErrorMessage = response.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DelegateCommand RegisterCommand { get; }

        async Task OnRegisterCommandExecuted()
        {
            try
            {
                await _navigationService.NavigateAsync("Register");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
