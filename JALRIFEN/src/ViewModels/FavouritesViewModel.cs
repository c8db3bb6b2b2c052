/*
 * Lists the logged-in user's favourite articles and pages through them ten ids at a time.
 * LoadFavourites fetches articles together with the user's favourite ids and keeps the ids in
 * UserFavouriteList. LoadMoreCommand then drops ids from the front of that list and requests the
 * next ten. The list loads on first navigation and on the Login message, and is rebuilt on the
 * Refresh message sent by an article details view model. Each load and command checks and sets the
 * shared IsBusy flag and reports failures through ErrorMessage.
 */
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class FavouritesViewModel : BaseViewModel
    {
        #region Private Variables

        /// <summary>
        /// This field may be null; the ArticleList getter creates an empty collection when it is
        /// read.
        /// </summary>
        private ObservableCollection<ArticleModel> _articleList;

        #endregion

        #region Constructor

        public FavouritesViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            LoadMoreCommand = new DelegateCommand(async () => await OnLoadMoreCommandExecuted());
            ReadMoreCommand = new DelegateCommand<object>(async (param) => await OnReadMoreCommandExecuted(param));
            // Starts empty so the Count check in OnLoadMoreCommandExecuted works before any load
            // has run.
            UserFavouriteList = new System.Collections.Generic.List<int>();
            MessagingCenter.Subscribe<LoginViewModel>(this, "Login", async (sender) =>
            {
                try
                {
                    if (ApplicationSettings.IsLoggedIn)
                    {
                        // Passing true means the returned articles are appended to whatever the
                        // list already holds.
                        await LoadFavourites(true);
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
                        // The absolute path replaces the navigation stack, so the favourites page
                        // is not left reachable after logout.
                        await _navigationService.NavigateAsync("/Navigation/Home");
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });
            MessagingCenter.Subscribe<ArticleDetailsBaseViewModel>(this, "Refresh", async (sender) =>
            {
                try
                {
                    // Clearing the field first means that, even if the load below returns early,
                    // the next read of ArticleList yields a new empty collection.
                    _articleList = null;
                    // Passing false shows the deletion success alert and replaces the list with
                    // the fresh result.
                    await LoadFavourites(false);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });
        }

        /// <summary>
        /// This property represents the favourite article list to be displayed on the favourites page.
        /// </summary>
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
            // The setter raises no change notification, so any code that replaces the collection
            // must call RaisePropertyChanged itself, as LoadFavourites does.
            set { _articleList = value; }
        }

        /// <summary>
        /// This property holds the ids of the user's favourite articles.
        /// </summary>
        public System.Collections.Generic.List<int> UserFavouriteList { get; set; }

        #endregion

        #region Public Methods

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("Favourites_Title");
            // The flag is cleared first, so only the first navigation to the page triggers a load.
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                await LoadFavourites(true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method will load the data from API call.
        /// </summary>
        /// <returns></returns>
        private async Task LoadFavourites(bool keepEarlierData)
        {
            try
            {
                // Returns without loading while IsBusy is set by another load or a page request.
                if (IsBusy)
                {
                    return;
                }

                // When the user is not logged in, it shows a warning and stops, leaving the
                // current list and ids untouched.
                if (!ApplicationSettings.IsLoggedIn)
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Warning"), TranslateExtension.GetValue("UserNotLoginFav"), TranslateExtension.GetValue("OK"));
                    return;
                }
                IsBusy = true;
                ErrorMessage = string.Empty;
                // Only the user id is sent, without RequestPageID, unlike the page requests in
                // OnLoadMoreCommandExecuted.
                var result = await SharePointConnector.GetFavouriteArticle(new SharedModel.Request.FavouriteRequestModel { UserID = ApplicationSettings.LoginID });
                // Only the Refresh handler passes false. The success alert appears after the
                // request returns, even when the result carries an error message.
                if (!keepEarlierData)
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("FavouriteDeleteSuccess_Message"), TranslateExtension.GetValue("OK"));
                    // A new collection replaces the old one, which is why the property change is
                    // raised explicitly after this block.
                    ArticleList = new ObservableCollection<ArticleModel>();
                }
                if (string.IsNullOrEmpty(result.ErrorMessage))
                {
                    if (result.ArticleList != null)
                    {
                        foreach (var item in result.ArticleList)
                        {
                            ArticleList.Add(item);
                        }
                    }
                    if (result.FavouriteList != null)
                    {
                        // A null id list keeps the previous ids, so later paging continues from
                        // them.
                        UserFavouriteList = result.FavouriteList;
                    }
                    if (ArticleList == null || ArticleList.Count == 0)
                    {
                        // ShowNoDataFound is only ever set to true here and is never cleared by
                        // this class.
                        ShowNoDataFound = true;
                    }
                }
                else
                {
                    ErrorMessage = result.ErrorMessage;
                }

                //Need to raise the property change in this case.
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

        #endregion

        #region Command binding

        /// <summary>
        /// This command will be executed on scroll end.
        /// </summary>
        public DelegateCommand LoadMoreCommand { get; }

        /// <summary>
        /// This method will be executed eveytime user will scroll and reach at the end of the list.
        /// </summary>
        /// <returns></returns>
        private async Task OnLoadMoreCommandExecuted()
        {
            try
            {
                // Shares the IsBusy guard with LoadFavourites, so a page request is skipped while
                // a full load runs.
                if (IsBusy)
                {
                    return;
                }
                if (!ApplicationSettings.IsLoggedIn)
                {
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Warning"), TranslateExtension.GetValue("UserNotLoginFav"), TranslateExtension.GetValue("OK"));
                    return;
                }
                IsBusy = true;
                ErrorMessage = string.Empty;
                // Treats the first ten ids as already shown. With 25 ids, the first call drops ten
                // and requests the 11th to 20th ids, leaving 15. The second call requests the last
                // five. The third call sees 5 ids and shows the no-more alert. With ten or fewer
                // ids from the start, the alert appears at once.
                if (UserFavouriteList.Count > 10)
                {
                    UserFavouriteList.RemoveRange(0,10);
                }
                else
                {
                    // The return is inside the try block, so the finally block still clears
                    // IsBusy.
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Error"), TranslateExtension.GetValue("FavouriteNoMore_Message"), TranslateExtension.GetValue("OK"));
                    return;
                }

                // RequestPageID holds at most ten ids, taken from the front of the already
                // shortened list.
                var result = await SharePointConnector.GetFavouriteArticle(new SharedModel.Request.FavouriteRequestModel { UserID = ApplicationSettings.LoginID, RequestPageID = UserFavouriteList.Take(10).ToList() });
                if (string.IsNullOrEmpty(result.ErrorMessage))
                {
                    if (result.ArticleList != null)
                    {
                        foreach (var item in result.ArticleList)
                        {
                            // Items are appended one by one; the ObservableCollection raises its
                            // own change events, so no property change is needed here.
                            ArticleList.Add(item);
                        }
                    }
                }
                else
                {
                    ErrorMessage = result.ErrorMessage;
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


        /// <summary>
        /// This command will be executed when user clicks on read more button on the view.
        /// </summary>
        public DelegateCommand<object> ReadMoreCommand { get; }

        /// <summary>
        /// This method will execute whenever user click on read more button.
        /// </summary>
        /// <param name="param">parameter containing selected article.</param>
        /// <returns></returns>
        private async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                // A parameter that is null or not an ArticleModel is ignored.
                ArticleModel model = (param as ArticleModel);
                if (model != null)
                {
                    // The details page receives the article's ID under the ArticleID key.
                    NavigationParameters parameters = new NavigationParameters { { "ArticleID", model.ID } };
                    await _navigationService.NavigateAsync("FavouritesDetails", parameters);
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
