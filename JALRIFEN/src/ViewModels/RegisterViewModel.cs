/*
 * Collects an email and a password twice for a new account and checks them on every edit, so
 * ValidationErrorMessage always shows the first rule that fails. Submit checks them once more,
 * calls RegisterUser behind a loading popup, and on success goes back and sends the credentials in
 * a "RegisterCompleted" message. Cancel only goes back.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using JALRIFEN.Service;
using JALRIFEN.Views;

namespace JALRIFEN.ViewModels
{
    public class RegisterViewModel : BaseViewModel
    {
        /// <summary>
        /// The password must contain at least one of these characters, space included. The doubled
        /// backslashes are C# escapes, so the backslash itself is in the set, and repeated
        /// characters make no difference to IndexOfAny.
        /// </summary>
        static readonly char[] SpecialChars = " !@#$%^&*()_+\\-=\\[\\]{};':\\\\|,.<>\\/?\"".ToCharArray();


        string _userID = null;
        /// <summary>
        /// Each of the three input setters runs Validate, so the message updates as the user types.
        /// </summary>
        public string UserID
        {
            get { return _userID; }
            set
            {
                SetProperty(ref _userID, value);
                Validate();
            }
        }

        string _password = null;
        public string Password
        {
            get { return _password; }
            set
            {
                SetProperty(ref _password, value);
                Validate();
            }
        }

        string _confirmPassword = null;
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                SetProperty(ref _confirmPassword, value);
                Validate();
            }
        }

        string _validationErrorMessage = null;
        public string ValidationErrorMessage
        {
            get { return _validationErrorMessage; }
            set { SetProperty(ref _validationErrorMessage, value); }
        }

        public RegisterViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            SubmitCommand = new DelegateCommand(async () =>
            {
                await OnSubmitCommandExecuted();
            });

            CancelCommand = new DelegateCommand(async () =>
            {
                await OnCancelCommandExecuted();
            });
        }

        public DelegateCommand SubmitCommand { get; }
        /// <summary>
        /// On success the page is left before the message is sent, so subscribers get the
        /// credentials after this page is gone.
        /// </summary>
        async Task OnSubmitCommandExecuted()
        {
            try
            {
                if (!Validate())
                    return;

                await App.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), false);

                var result = await SharePointConnector.RegisterUser(new RegisterUserRequestModel
                {
                    UserID = UserID,
                    Password = Password
                });
                await App.Current.MainPage.Navigation.PopPopupAsync(false);
                // The popup is already closed, so each branch only has to handle navigation or
                // messages.
                if (result.Success)
                {
                    await _navigationService.GoBackAsync();
                    MessagingCenter.Send<RegisterViewModel, RegisterUserRequestModel>(this, "RegisterCompleted", new RegisterUserRequestModel
                    {
                        UserID = UserID,
                        Password = Password
                    });
                }
                else
                {
                    // Both the error and the warning text from the service are shown, and the user
                    // stays on the page.
                    ErrorMessage = result.ErrorMessage;
                    WarningMessage = result.WarningMessage;
                }
            }
            catch (Exception ex)
            {
                await App.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }
        }
        public DelegateCommand CancelCommand { get; }
        /// <summary>
        /// Navigation errors are shown through ErrorMessage and do not escape the command.
        /// </summary>
        async Task OnCancelCommandExecuted()
        {
            try
            {
                await _navigationService.GoBackAsync();
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        bool Validate()
        {
            if (UserID.IsBlank() || !UserID.IsValidEmail())
            {
                ValidationErrorMessage = TranslateExtension.GetValue("InvalidUserEmail");
                return false;
            }

            if (Password.IsBlank())
            {
                ValidationErrorMessage = TranslateExtension.GetValue("InvalidPassword");
                return false;
            }

            if (InvalidPassword(Password))
            {
                ValidationErrorMessage = TranslateExtension.GetValue("ValidPassword");
                return false;
            }

            // string.Compare with no options is case-sensitive, so "Abc!def" and "abc!def" do not
            // match.
            if (string.Compare(Password, ConfirmPassword) != 0)
            {
                ValidationErrorMessage = TranslateExtension.GetValue("InvalidConfirmPassword");
                return false;
            }

            ValidationErrorMessage = string.Empty;
            return true;

        }

        /// <summary>
        /// Returns true when the password is invalid: fewer than 7 characters, or no character from
        /// SpecialChars. "abcdefg" fails for lack of a special character, while "abcdef!" passes.
        /// </summary>
        bool InvalidPassword(string password)
        {
            if (password.Length < 7)
                return true;

            if (password.IndexOfAny(SpecialChars) == -1)
                return true;
            return false;
        }
    }
}
