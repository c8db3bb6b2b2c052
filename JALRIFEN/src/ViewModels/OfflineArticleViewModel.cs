/*
 * Lists the current user's offline-saved articles, read through OfflineArticleService by
 * ApplicationSettings.LoginID, and opens one in OfflineArticleDetails. Three messages drive
 * reloads. "Login" from LoginViewModel appends the user's articles, "Logout" from
 * BurgerMenuViewModel returns to Home when no one is logged in, and "Refresh" from
 * OfflineArticleDetailsViewModel rebuilds the list after a delete. LoadOfflineArticles does all
 * loading, and its flag picks between appending to the current list and starting a new one.
 */
using System;
using System.Collections.ObjectModel;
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
    public class OfflineArticleViewModel : BaseViewModel
    {
        #region Properties
        private ObservableCollection<ArticleModel> _articleList;
        #endregion

        #region Constructor
        public OfflineArticleViewModel(INavigationService navigationService, IPageDialogService dialogService)
                          : base(navigationService, dialogService)
        {
            ReadMoreCommand = new DelegateCommand<object>(async (x) => await OnReadMoreCommandExecuted(x));

            MessagingCenter.Subscribe<LoginViewModel>(this, "Login", async (sender) =>
            {
                try
                {
                    if (ApplicationSettings.IsLoggedIn)
                    {
                        // true keeps the current items and appends the stored ones after them.
                        await LoadOfflineArticles(true);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });

            MessagingCenter.Subscribe<BurgerMenuViewModel>(this, "Logout", async (sender) =>
            {
                try
                {
                    if (!ApplicationSettings.IsLoggedIn)
                    {
                        await _navigationService.NavigateAsync("/Navigation/Home");
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });

            MessagingCenter.Subscribe<OfflineArticleDetailsViewModel>(this, "Refresh", async (sender) =>
            {
                try
                {
                    // Dropping the field makes the getter create a new collection. The false
                    // argument then replaces it again before adding items.
                    _articleList = null;
                    await LoadOfflineArticles(false);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });
        }
        #endregion

        public ObservableCollection<ArticleModel> ArticleList
        {
            get
            {
                if (_articleList == null)
                {
                    _articleList = new ObservableCollection<ArticleModel>();
                }
                return _articleList;
            }
            set
            {
                _articleList = value;
            }
        }

        /// <summary>
        /// Loads once per instance. ShouldRestoreState is cleared before the load, and later visits
        /// depend on the "Login" and "Refresh" messages to reload.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("OfflineArticle_Title");
            try
            {
                if (ShouldRestoreState)
                {
                    ShouldRestoreState = false;
                    await LoadOfflineArticles(true);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        async Task LoadOfflineArticles(bool keepEarlierData)
        {
            try
            {
                // This check comes before the login check, so a busy instance returns without the
                // not-logged-in warning.
                if (IsBusy)
                    return;

                // A logged-out user gets a warning and the list is left as it is. IsBusy is not
                // set on this path.
                if (!ApplicationSettings.IsLoggedIn)
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Warning"), TranslateExtension.GetValue("UserNotLoginOffline"), TranslateExtension.GetValue("OK"));
                    return;
                }

                IsBusy = true;
                ErrorMessage = string.Empty;

                // Only the "Refresh" path passes false. It shows the delete-success alert and then
                // a new, empty collection that the stored articles fill.
                if (!keepEarlierData)
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("OfflineDeleteSuccess_Message"), TranslateExtension.GetValue("OK"));
                    ArticleList = new ObservableCollection<ArticleModel>();
                }

                var offlineArticles = await new OfflineArticleService().GetAllArticles(ApplicationSettings.LoginID);

                if (offlineArticles != null && offlineArticles.Any())
                {
                    foreach (SQLiteModel.ArticleTable offlineArticle in offlineArticles)
                    {
                        // PageID is converted to an int for ID. OnReadMoreCommandExecuted passes
                        // that int on, and the details view turns it back into text with
                        // Convert.ToString before the lookup.
                        ArticleList.Add(new ArticleModel
                        {
                             ID = Convert.ToInt32(offlineArticle.PageID),
                             SubContent = offlineArticle.SubContent,
                             PublishDate = offlineArticle.PublishDate,
                             PublishingPageImageArray = offlineArticle.PublishingPageImageArray,
                             Title = offlineArticle.Title
                        });
                    }
                }
                else
                {
                    // Set when the store returns null or no rows. The items already in ArticleList
                    // are not removed on this path.
                    ShowNoDataFound = true;
                }

                // The ArticleList setter raises no notification, and the collection may have been
                // replaced above, so the binding is told here.
                RaisePropertyChanged("ArticleList");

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
        public DelegateCommand<object> ReadMoreCommand { get; }
        async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                ArticleModel item = param as ArticleModel;

                if (item != null)
                {
                    NavigationParameters p = new NavigationParameters();
                    // OfflineArticleDetailsViewModel uses only the first parameter's value, so
                    // "ArticleID" must be the only entry.
                    p.Add("ArticleID", item.ID);
                    await _navigationService.NavigateAsync("OfflineArticleDetails", p);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        #endregion
    }
}
