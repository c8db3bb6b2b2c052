/*
 * Shows one article saved for offline reading and lets the user delete it or switch a night-mode
 * look for this page. The details come from the local store through OfflineArticleService, keyed
 * by the first navigation parameter and the logged-in user's LoginID. KeyID keeps the stored row's
 * key so DeleteCommand removes that exact row. After a delete it sends "Refresh" so
 * OfflineArticleViewModel rebuilds its list. On the "Logout" message, if no user is logged in, it
 * goes back to Home.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class OfflineArticleDetailsViewModel : BaseViewModel
    {
        #region Properties
        private ArticleModel _articleDetails;
        /// <summary>
        /// Set from the stored row in LoadArticleDetails and read by OnDeleteCommandExecuted.
        /// Before a load it has its default of 0.
        /// </summary>
        int KeyID { get; set; }
        /// <summary>
        /// This page's own toggle, separate from ApplicationSettings.NightMode. It starts false, so
        /// NightModeImage starts as "DayLight.png".
        /// </summary>
        private bool _localNightMode;
        #endregion

        #region Constructor
        public OfflineArticleDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
                         : base(navigationService, dialogService)
        {
            ArticleDetails = new ArticleModel();
            DeleteCommand = new DelegateCommand(async () => await OnDeleteCommandExecuted());
            ChangeNightModeCommand = new DelegateCommand<string>(OnChangeNightModeCommandExecuted);

            MessagingCenter.Subscribe<BurgerMenuViewModel>(this, "Logout", async (sender) =>
            {
                try
                {
                    if (!ApplicationSettings.IsLoggedIn)
                    {
                        // An absolute Prism path starting with "/" resets the navigation stack, so
                        // a logged-out user cannot go back to the offline article.
                        await _navigationService.NavigateAsync("/Navigation/Home");
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });

        }
        #endregion

        public ArticleModel ArticleDetails
        {
            get
            {
                return _articleDetails;
            }
            set
            {
                SetProperty(ref _articleDetails, value);
            }
        }

        public string DeleteOfflineImage
        {
            get
            {
                // This image follows ApplicationSettings.NightMode, not LocalNightMode, but
                // LocalNightMode's setter still raises a change for it.
                return ApplicationSettings.NightMode ? "DeleteNight.png" : "Delete.png";
            }
        }

        public string NightModeImage
        {
            get
            {
                return LocalNightMode ? "NightMode.png" : "DayLight.png";
            }
        }

        public bool LocalNightMode
        {
            get
            {
                return _localNightMode;
            }
            set
            {
                // Both image properties are computed getters with no backing field, so they must
                // be raised by hand after each change.
                SetProperty(ref _localNightMode, value);
                RaisePropertyChanged("DeleteOfflineImage");
                RaisePropertyChanged("NightModeImage");
            }
        }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("OfflineArticleDetail_Title");
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                await LoadArticleDetails(parameters);
            }
        }

        async Task LoadArticleDetails(INavigationParameters parameters)
        {

            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                if (parameters != null && parameters.Any())
                {
                    ErrorMessage = string.Empty;

                    // The first parameter's value is used as the article ID text.
                    // OfflineArticleViewModel passes ("ArticleID", item.ID). A null result makes
                    // the next line throw, and that exception goes to ErrorMessage.
                    SQLiteModel.ArticleTable storedArticle = await new OfflineArticleService().GetArticlesById(Convert.ToString(parameters.First().Value), ApplicationSettings.LoginID);

                    ArticleDetails.Title = storedArticle.Title;
                    ArticleDetails.PublishingPageImageArray = storedArticle.PublishingPageImageArray;
                    ArticleDetails.Content = storedArticle.Content;
                    ArticleDetails.ShowDisclaimer = storedArticle.ShowDisclaimer;
                    KeyID = storedArticle.KeyID;
                    RaisePropertyChanged("ArticleDetails");
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region Command
        public DelegateCommand DeleteCommand { get; }
        async Task OnDeleteCommandExecuted()
        {
            try
            {
                bool answer = await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Warning"), TranslateExtension.GetValue("OfflineArticleDelete_Message"), TranslateExtension.GetValue("Yes"), TranslateExtension.GetValue("No"));

                if (answer)
                {
                    await new OfflineArticleService().RemoveArticle(KeyID);
                    // The "Refresh" message makes OfflineArticleViewModel show its delete-success
                    // alert and rebuild its list. It is sent before GoBackAsync so the list is
                    // reloading when the user returns to it.
                    MessagingCenter.Send(this, "Refresh");
                    await _navigationService.GoBackAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DelegateCommand<string> ChangeNightModeCommand { get; }
        /// <summary>
        /// The string parameter is not used. Each call flips LocalNightMode and passes the new
        /// value to SetStyleinArticleDetails.
        /// </summary>
        void OnChangeNightModeCommandExecuted(string param)
        {
            try
            {
                LocalNightMode = !LocalNightMode;
                SetStyleinArticleDetails(LocalNightMode);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        #endregion
    }
}
