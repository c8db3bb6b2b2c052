/*
 * Drives an article detail screen: it loads one article from the SharePoint connector on first
 * navigation, then lets the user favourite or unfavourite it, save it as a PDF or offline copy,
 * share it, comment on it, rate it and switch between day and night icons. Most commands follow
 * one pattern: a busy guard, a login check that sends anonymous users to the Login page, a loading
 * popup pushed before and popped after the server call, and any failure written to ErrorMessage.
 * ArticleDetails is the shared state that the commands read and that loading replaces and login,
 * logout and rating patch in place. Favourite state flows through RefreshFavourite, which rebuilds
 * FavList and FavouriteImage after loading, login, logout, a successful add and each night-mode
 * change.
 */
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class ArticleDetailsBaseViewModel : BaseViewModel
    {

        /// <summary>
        /// Wires each command to its handler, subscribes to the login and logout broadcasts and
        /// seeds the night flag. The async lambdas make each DelegateCommand fire and forget, so a
        /// second tap can arrive while a handler is still running; the IsBusy checks inside the
        /// handlers are what keep those runs from overlapping.
        /// </summary>
        public ArticleDetailsBaseViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            // Starts with an empty model so bindings and the message handlers can read
            // ArticleDetails.ID before LoadArticleDetails puts the real article in place.
            ArticleDetails = new ArticleModel();

            SaveFavouriteCommand = new DelegateCommand(async () => await OnSaveFavouriteCommandExecuted());
            DeleteFavouriteCommand = new DelegateCommand(async () => await OnDeleteFavouriteCommandExecuted());
            SavePDFCommand = new DelegateCommand<ArticleModel>(async (param) => await OnSavePDFCommandExecuted(param));
            SaveOfflineCommand = new DelegateCommand(async () => await OnSaveOfflineCommandExecuted());
            SocialShareCommand = new DelegateCommand(async () => await OnSocialShareCommandExecuted());
            ShowEditCommentCommand = new DelegateCommand<string>(OnShowEditCommentCommandExecuted);
            SubmitCommentsCommand = new DelegateCommand(async () => await OnSubmitCommentsCommandExecuted());
            CancelCommentsCommand = new DelegateCommand<string>(OnCancelCommentsCommandExecuted);
            UserRatingCommand = new DelegateCommand<string>(async (param) => await OnUserRatingCommandExecuted(param));
            ChangeNightModeCommand = new DelegateCommand<string>(OnChangeNightModeCommandExecuted);


            // After LoginViewModel broadcasts a login, the comments and rating for the current
            // article are fetched again for the new LoginID. Only those two fields are copied into
            // the existing model, and the notification is raised by hand because editing the
            // model's fields does not go through SetProperty.
            Xamarin.Forms.MessagingCenter.Subscribe<LoginViewModel>(this, "Login", async (sender) =>
            {
                try
                {
                    if (Helpers.ApplicationSettings.IsLoggedIn == true)
                    {
                        // Both calls return whole ArticleModel objects, of which only Comments and
                        // UserRating are kept.
                        ArticleModel comments = await Service.SharePointConnector.GetArticleComments(new ArticleRequestModel { Id = ArticleDetails.ID, UserID = Helpers.ApplicationSettings.LoginID });
                        ArticleModel rating = await Service.SharePointConnector.GetArticleRatings(new ArticleRequestModel { Id = ArticleDetails.ID, UserID = Helpers.ApplicationSettings.LoginID });
                        ArticleDetails.Comments = comments.Comments;
                        ArticleDetails.UserRating = rating.UserRating;
                        RaisePropertyChanged("ArticleDetails");

                        // The new user's favourites may include this article, so FavList and the
                        // icon are rebuilt.
                        await RefreshFavourite();
                    }

                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                }

            });

            // On logout the user-specific fields are cleared locally with no server call; if
            // IsLoggedIn is false by then, RefreshFavourite skips the list and sets the plain
            // icon.
            Xamarin.Forms.MessagingCenter.Subscribe<BurgerMenuViewModel>(this, "Logout", async (sender) =>
            {
                try
                {
                    ArticleDetails.Comments = string.Empty;
                    ArticleDetails.UserRating = 0;
                    RaisePropertyChanged("ArticleDetails");
                    await RefreshFavourite();

                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                }

            });

            // Going through the property setter also starts RefreshFavourite and raises the icon
            // notifications, so the first icons match the stored setting.
            LocalNightMode = Helpers.ApplicationSettings.NightMode;
            // Applies the starting mode to the article; the toggle command repeats this call after
            // each switch.
            SetStyleinArticleDetails(LocalNightMode);
        }

        /// <summary>
        /// IDs of the user's favourites, filled by RefreshFavourite from
        /// ApplicationSettings.UserFavouriteList; OnSaveFavouriteCommandExecuted reads it to skip
        /// an add for an article already listed.
        /// </summary>
        public List<int> FavList { get; set; }

        /// <summary>
        /// Read by the two visibility properties, which raise no change notification of their own,
        /// so the view sees whatever value is present when it reads them.
        /// </summary>
        public ArticleType ArticleType { get; set; }

        /// <summary>
        /// Favourite articles offer only removal, and all other types offer only adding.
        /// VisibleDelFav is the exact opposite of this property.
        /// </summary>
        public bool VisibleAddFav
        {
            get
            {
                if (ArticleType == ArticleType.Favourite)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool VisibleDelFav
        {
            get
            {
                if (ArticleType == ArticleType.Favourite)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private string _favouriteImage;
        public string FavouriteImage
        {
            get
            {                
                return _favouriteImage;
            }
            set
            {
                SetProperty(ref _favouriteImage, value);
            }
        }

        /// <summary>
        /// Unlike the other icons this reads the stored ApplicationSettings.NightMode rather than
        /// LocalNightMode; the LocalNightMode setter still raises its change so the view reads it
        /// again.
        /// </summary>
        public string DeleteFavouriteImage
        {
            get
            {
                if (!Helpers.ApplicationSettings.NightMode)
                {
                    return "Delete.png";
                }
                else
                {
                    return "DeleteNight.png";
                }

            }
        }

        /// <summary>
        /// Day mode (LocalNightMode false) returns the dark-coloured file and night mode the white
        /// one; the share and night-mode icons use the same pairing.
        /// </summary>
        public string PdfImage
        {
            get
            {
                if (!LocalNightMode)
                {
                    return "pdfDark.png";
                }
                else
                {
                    return "pdfWhite.png";
                }

            }
        }

        /// <summary>
        /// The offline and comments icons name their night variant with a Night suffix instead of a
        /// colour.
        /// </summary>
        public string OfflineImage
        {
            get
            {
                if (!LocalNightMode)
                {
                    return "OfflineImage.png";
                }
                else
                {

                    return "OfflineImageNight.png";
                }

            }
        }

        public string SocialShareImage
        {
            get
            {
                if (!LocalNightMode)
                {
                    return "sharedark.png";
                }
                else
                {
                    return "sharewhite.png";
                }
            }
        }

        public string CommentsImage
        {
            get
            {
                if (!LocalNightMode)
                {
                    return "CommentsImage.png";
                }
                else
                {

                    return "CommentsImageNight.png";
                }
            }
        }

        /// <summary>
        /// Per-page night flag, seeded from ApplicationSettings.NightMode in the constructor and
        /// flipped by ChangeNightModeCommand.
        /// </summary>
        private bool _localNightMode;
        public bool LocalNightMode
        {
            get
            {

                return _localNightMode;
            }
            set
            {

                SetProperty(ref _localNightMode, value);

                // RefreshFavourite runs on a thread-pool task that is not awaited, so the setter
                // returns at once and the favourite icon changes when the task finishes; its
                // errors reach ErrorMessage through RefreshFavourite's own catch.
                Task.Run(async () =>
                {
                    await RefreshFavourite();
                });

                // The icon properties have no backing fields, so these explicit notifications are
                // how bindings learn of the mode change; a new icon that depends on LocalNightMode
                // needs its own line here.
                RaisePropertyChanged("DeleteFavouriteImage");
                RaisePropertyChanged("PdfImage");
                RaisePropertyChanged("OfflineImage");
                RaisePropertyChanged("SocialShareImage");
                RaisePropertyChanged("CommentsImage");
                RaisePropertyChanged("NightModeImage");
            }
        }

        public string NightModeImage
        {
            get
            {
                if (!LocalNightMode)
                {
                    return "nightdark.png";
                }
                else
                {
                    return "nightwhite.png";
                }
            }
        }

        /// <summary>
        /// Replaced whole by LoadArticleDetails, while login, logout and rating edit its fields in
        /// place and announce the change by hand.
        /// </summary>
        ArticleModel _articleDetails;
        public ArticleModel ArticleDetails
        {
            get { return _articleDetails; }
            set { SetProperty(ref _articleDetails, value); }
        }

        private bool _showCommentsEditor;
        public bool ShowCommentsEditor
        {
            get { return _showCommentsEditor; }
            set
            {
                // Prism calls the callback only when the value actually changes, keeping
                // HideCommentsEditor's binding in step with this one.
                SetProperty(ref _showCommentsEditor, value, () => RaisePropertyChanged(nameof(HideCommentsEditor)));
            }
        }

        public bool HideCommentsEditor
        {
            get { return !ShowCommentsEditor; }
        }

        /// <summary>
        /// The override has to be async void, so an exception escaping here would not reach the
        /// caller; LoadArticleDetails catches its own. The flag is cleared before the await, so
        /// another navigation that arrives during the load does not start a second one.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                await LoadArticleDetails(parameters);
            }
        }

        /// <summary>
        /// Fetches the article named by the navigation parameters and stores it only when the reply
        /// carries no ErrorMessage. An empty or null parameter set changes nothing.
        /// </summary>
        private async Task LoadArticleDetails(INavigationParameters parameters)
        {
            try
            {
                // Returns before the popup is pushed, so this path needs no pop.
                if (IsBusy)
                {
                    return;
                }

                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                IsBusy = true;
                ErrorMessage = string.Empty;

                if (parameters != null && parameters.Any())
                {
                    ArticleModel resultData;
                    // The key only chooses the endpoint; the value sent is always that of the
                    // first parameter, so the article key must come first. For example, a single
                    // parameter with value "42" and no search key calls GetArticleDetails with Id
                    // 42.
                    if (parameters.Keys.Any(x => x == Service.AppConstants.SEARCH_PARAMETER))
                    {
                        // For a search result the first value is sent unchanged as a string
                        // UniqueID, without the int conversion used below.
                        resultData = await Service.SharePointConnector.GetArticleSearchDetails(new ArticleRequestModel { UniqueID = parameters.First().Value.ToString(), UserID = Helpers.ApplicationSettings.LoginID });
                    }
                    else
                    {
                        resultData = await Service.SharePointConnector.GetArticleDetails(new ArticleRequestModel { Id = Convert.ToInt32(parameters.First().Value), UserID = Helpers.ApplicationSettings.LoginID });
                    }

                    // Popped before the reply is checked, so the loading page is gone whether the
                    // reply holds data or an error.
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);

                    // A non-empty ErrorMessage marks a server-side failure; the current article
                    // then stays in place and only the message is shown.
                    if (string.IsNullOrEmpty(resultData.ErrorMessage))
                    {
                        ArticleDetails = resultData;
                        

                        // Must run after ArticleDetails is replaced, because it looks up the new
                        // article's ID in the favourites list.
                        await RefreshFavourite();
                    }
                    else
                    {
                        ErrorMessage = resultData.ErrorMessage;
                    }
                }

                
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }

            finally
            {
                // Cleared in finally so a failed load does not keep the other commands returning
                // early at their IsBusy checks.
                IsBusy = false;
            }
        }

        public DelegateCommand SaveFavouriteCommand { get; }
        /// <summary>
        /// The steps run in this order: busy guard (before the try, so its return leaves the running
        /// command's flag set), login check, already-favourite check, server-side limit, then add.
        /// Every return after the popup is pushed must pop it first.
        /// </summary>
        private async Task OnSaveFavouriteCommandExecuted()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                if (!IsLogedinUser())
                {
                    return;
                }

                // An article already in FavList gets the same success alert with no server call,
                // so repeated taps do not send a second add.
                if (FavList.Contains(Convert.ToInt32(ArticleDetails.PageID)))
                {
                    await _dialogService.DisplayAlertAsync(
                    TranslateExtension.GetValue("Success"),
                    TranslateExtension.GetValue("FavouriteSuccess_Message"),
                    TranslateExtension.GetValue("OK"));

                    return;
                }

                IsBusy = true;

                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                // Start of Max 100 Articles Can be Added in Favourites
                var result = await Service.SharePointConnector.GetFavouriteCount(new BaseRequest { UserID = Helpers.ApplicationSettings.LoginID });

                // The server's count decides the limit: at 99 favourites the add goes ahead, at
                // 100 or more it is refused before AddFavouriteArticle is called.
                if (result.FavCount >= 100)
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                    await _dialogService.DisplayAlertAsync(
                    TranslateExtension.GetValue("Error"),
                    TranslateExtension.GetValue("FavouriteFull_Message"),
                    TranslateExtension.GetValue("OK"));

                    return;
                }

                // Checked after the limit, so a failed count request reaches this point only when
                // its FavCount is below 100.
                if (!result.Success)
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                    ErrorMessage = result.ErrorMessage;
                    return;
                }
                // End of Max 100 Articles Can be Added in Favourites

                var data = await Service.SharePointConnector.AddFavouriteArticle(new BaseRequest { UserID = Helpers.ApplicationSettings.LoginID, Id = ArticleDetails.ID });
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);

                if (data.Success)
                {
                    // Records the ID in local settings as well, so the local favourites match the
                    // server before RefreshFavourite rebuilds FavList and the icon.
                    Helpers.ApplicationSettings.AddToFav(ArticleDetails.ID);
                    await RefreshFavourite();

                    await _dialogService.DisplayAlertAsync(
                    TranslateExtension.GetValue("Success"),
                    TranslateExtension.GetValue("FavouriteSuccess_Message"),
                    TranslateExtension.GetValue("OK"));
                }
                else
                {
                    // A failed add leaves FavList and the icon as they were.
                    ErrorMessage = data.ErrorMessage;
                }

            }
            catch (Exception ex)
            {
                // The catch can be reached before the loading popup was pushed, for example when the
                // favourite list could not be fetched. Popping then has nothing to remove, so its
                // own exception is ignored and does not hide the original error.
                try
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                }
                catch (Exception)
                {
                }
                ErrorMessage = ex.Message;
            }

            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand DeleteFavouriteCommand { get; }
        /// <summary>
        /// Removes the article from the server favourites, then from local settings, and leaves the
        /// page. There is no membership check before the call.
        /// </summary>
        private async Task OnDeleteFavouriteCommandExecuted()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                if (!IsLogedinUser())
                {
                    return;
                }

                IsBusy = true;

                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                var data = await Service.SharePointConnector.DeleteFavouriteArticle(new BaseRequest { UserID = Helpers.ApplicationSettings.LoginID, Id = ArticleDetails.ID });
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);

                // On failure the method returns while still on this page, and the local favourites
                // stay unchanged.
                if (data.Success == false)
                {
                    ErrorMessage = data.ErrorMessage;
                    return;
                }

                Helpers.ApplicationSettings.RemoveFromFav(ArticleDetails.ID);

                // MessagingCenter.Send calls its subscribers synchronously, so their handlers
                // start before navigation back begins.
                MessagingCenter.Send<ArticleDetailsBaseViewModel>(this, "Refresh");
                await _navigationService.GoBackAsync();
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand SocialShareCommand { get; }
        /// <summary>
        /// Has no busy guard and no login check, since sharing needs only the article's ShortURL.
        /// The popup gets its own view model carrying the link and the current LocalNightMode so
        /// its look matches the page, and the true argument animates it, unlike the loading popups.
        /// </summary>
        private async Task OnSocialShareCommandExecuted()
        {
            try
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.SocialShareControl { BindingContext = new SocialShareViewModel(_navigationService, _dialogService) { ArticleLink = ArticleDetails.ShortURL, LocalNightMode = LocalNightMode } }, true);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        public DelegateCommand<ArticleModel> SavePDFCommand { get; }
        /// <summary>
        /// Works on the article passed as the command parameter rather than on ArticleDetails, so
        /// the view chooses which model is saved.
        /// </summary>
        private async Task OnSavePDFCommandExecuted(ArticleModel articleDetails)
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                // Storage permission is checked first; when it is not granted, the platform may
                // ask for an explanation, in which case an alert comes before the request and the
                // request's answer replaces status.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await _dialogService.DisplayAlertAsync(
                       TranslateExtension.GetValue("ExternalStorage_Title"),
                       TranslateExtension.GetValue("ExternalStorage_Details"),
                       TranslateExtension.GetValue("OK"));
                    }

                    // RequestPermissionsAsync returns a dictionary keyed by permission; indexing
                    // by Storage picks the one asked for.
                    status = (await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Storage }))[Permission.Storage];
                }

                if (status == PermissionStatus.Granted)
                {

                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                    var result = await Service.SharePointConnector.GetArticlePDF(new PdfRequestModel { Id = articleDetails.ID, ModifiedDate = Convert.ToDateTime(articleDetails.PublishDate) });
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);

                    if (result.Success)
                    {
                        // The file is named after the article ID, for example ID 42 gives 42.pdf,
                        // so saving the same article twice uses the same name; the platform
                        // IPdfStore picks the folder and returns the path shown in the alert.
                        var fileName = $"{articleDetails.ID}.pdf";
                        var savedPath = Xamarin.Forms.DependencyService.Get<Interface.IPdfStore>().SavePDF(result.PdfData, fileName);

                        await _dialogService.DisplayAlertAsync(
                        TranslateExtension.GetValue("Success"),
                        $"{TranslateExtension.GetValue("PDFSuccess_Message")}" + " \n " + $"{savedPath}",
                        TranslateExtension.GetValue("OK"));

                    }
                    else
                    {
                        ErrorMessage = TranslateExtension.GetValue("PDFFailure_Message");
                    }
                }
                else
                {
                    // A refused permission reports the same failure text as a failed download.
                    ErrorMessage = TranslateExtension.GetValue("PDFFailure_Message");
                }
            }
            catch (Exception ex)
            {
                // The pop is wrapped because the exception can come from the permission steps,
                // before any popup was pushed.
                try
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                }
                catch (Exception)
                {
                }
                ErrorMessage = ex.Message;
            }

            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand SaveOfflineCommand { get; }
        /// <summary>
        /// Stores the current article in the local offline table for the logged-in user, either
        /// updating the stored copy after the user confirms or adding a new row. Each step creates
        /// its own OfflineArticleService, so no instance is shared between the lookup, count,
        /// update and insert.
        /// </summary>
        private async Task OnSaveOfflineCommandExecuted()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                if (!IsLogedinUser())
                {
                    return;
                }
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                IsBusy = true;
             
                // The result is the stored row for this PageID and user, or null when there is
                // none; the null checks below choose between the limit, update and insert paths.
                var articleExist = await new Service.OfflineArticleService().ArticleExists(ArticleDetails.PageID, Helpers.ApplicationSettings.LoginID);

                // The count is per LoginID, so each user on the device has a separate limit of 30
                // saved articles. Updating a saved copy adds no row, so only a new copy is refused.
                if (articleExist == null && new Service.OfflineArticleService().GetArticleCount(Helpers.ApplicationSettings.LoginID) >= 30)
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                    await _dialogService.DisplayAlertAsync(
                    TranslateExtension.GetValue("Error"),
                    TranslateExtension.GetValue("OfflineFull_Message"),
                    TranslateExtension.GetValue("OK"));

                    return;
                }

                // For example, a user with 30 saved copies can still overwrite one of them here,
                // because the limit above applies only when articleExist is null.
                if (articleExist != null)
                {
                    if (await _dialogService.DisplayAlertAsync(
                        TranslateExtension.GetValue("Warning"),
                        TranslateExtension.GetValue("OfflineArticleOverrite_Message"),
                        TranslateExtension.GetValue("Yes"),
                        TranslateExtension.GetValue("No")))
                    {
                        articleExist.Title = ArticleDetails.Title;
                        articleExist.Content = ArticleDetails.Content;
                        articleExist.PublishDate = ArticleDetails.PublishDate;
                        // The image is fetched again through GetImageArray while the loading popup
                        // is still shown, and the result replaces the stored one.
                        articleExist.PublishingPageImageArray = await Service.SharePointConnector.GetImageArray(ArticleDetails.PublishingPageImage);
                        articleExist.SubContent = ArticleDetails.SubContent;
                        articleExist.ShowDisclaimer = ArticleDetails.ShowDisclaimer;

                        await new Service.OfflineArticleService().UpdateArticle(articleExist);
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                        await _dialogService.DisplayAlertAsync(
                          TranslateExtension.GetValue("Success"),
                          TranslateExtension.GetValue("OfflineSuccess_Message"),
                          TranslateExtension.GetValue("OK"));

                    }
                    else
                    {
                        // Declining the overwrite only removes the popup; the stored copy stays as
                        // it was.
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                    }
                }
                else
                {
                    // The LoginID on the row ties it to the user whose count and lookup were
                    // checked above; the current language is stored with it.
                    var newArticle = new SQLiteModel.ArticleTable
                    {
                        Content = ArticleDetails.Content,
                        Language = Helpers.ApplicationSettings.CurrentLanguage,
                        UserID = Helpers.ApplicationSettings.LoginID,
                        PageID = ArticleDetails.PageID,
                        PublishDate = ArticleDetails.PublishDate,
                        PublishingPageImageArray = await Service.SharePointConnector.GetImageArray(ArticleDetails.PublishingPageImage),
                        SubContent = ArticleDetails.SubContent,
                        Title = ArticleDetails.Title,
                        ShowDisclaimer = ArticleDetails.ShowDisclaimer
                    };
                    await new Service.OfflineArticleService().AddArticle(newArticle);
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                    await _dialogService.DisplayAlertAsync(
                        TranslateExtension.GetValue("Success"),
                        TranslateExtension.GetValue("OfflineSuccess_Message"),
                        TranslateExtension.GetValue("OK"));
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }

            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand<string> ShowEditCommentCommand { get; }
        /// <summary>
        /// Only reveals the editor; SubmitCommentsCommand later sends whatever
        /// ArticleDetails.Comments holds. Anonymous users are sent to the Login page instead.
        /// </summary>
        private void OnShowEditCommentCommandExecuted(string param)
        {
            try
            {
                if (!IsLogedinUser())
                {
                    return;
                }

                ShowCommentsEditor = true;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        public DelegateCommand SubmitCommentsCommand { get; }
        private async Task OnSubmitCommentsCommandExecuted()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                if (!IsLogedinUser())
                {
                    return;
                }
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                IsBusy = true;


                var data = await Service.SharePointConnector.UpdateArticleComment(new ArticleCommentsModel { Id = ArticleDetails.ID, Comments = ArticleDetails.Comments, UserID = Helpers.ApplicationSettings.LoginID });

                // The editor closes whether or not the server reports an error.
                ShowCommentsEditor = false;

                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);

                // A null reply raises no message; only a non-empty ErrorMessage is shown.
                if (data != null && string.IsNullOrEmpty(data.ErrorMessage) == false)
                {
                    ErrorMessage = data.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand<string> CancelCommentsCommand { get; }
        /// <summary>
        /// Hides the editor without restoring the earlier text, so an unsent edit stays in
        /// ArticleDetails.Comments until the article is reloaded or the user logs out.
        /// </summary>
        private void OnCancelCommentsCommandExecuted(string param)
        {
            try
            {
                ShowCommentsEditor = false;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        public DelegateCommand<string> UserRatingCommand { get; }
        /// <summary>
        /// The rating arrives as a string command parameter, for example "4", and Convert.ToDecimal
        /// parses it; a non-numeric value throws into the catch. Picking the rating already held
        /// closes the popup and sends nothing.
        /// </summary>
        private async Task OnUserRatingCommandExecuted(string userProvidedRating)
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                if (!IsLogedinUser())
                {
                    return;
                }

                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new Views.LoadingPage(), false);

                IsBusy = true;

                var newRating = Convert.ToDecimal(userProvidedRating);
                if (newRating == ArticleDetails.UserRating)
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                    return;
                }
                // Set before the call because the request reads UserRating from ArticleDetails.
                ArticleDetails.UserRating = newRating;

                var data = await Service.SharePointConnector.UpdateArticleRating(new ArticleRatingModel { Id = ArticleDetails.ID, UserID = Helpers.ApplicationSettings.LoginID, UserRating = ArticleDetails.UserRating });

                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);

                if (data != null)
                {
                    if (string.IsNullOrEmpty(data.ErrorMessage))
                    {
                        // The reply's AverageRating replaces the shown average, and the edit to
                        // the model is announced by hand.
                        ArticleDetails.AverageRating = data.AverageRating;
                        RaisePropertyChanged("ArticleDetails");
                    }
                    else
                    {
                        ErrorMessage = data.ErrorMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand<string> ChangeNightModeCommand { get; }
        /// <summary>
        /// Flipping through the property raises the icon notifications and starts RefreshFavourite;
        /// SetStyleinArticleDetails then gets the new value.
        /// </summary>
        private void OnChangeNightModeCommandExecuted(string param)
        {
            try
            {
                LocalNightMode = !LocalNightMode;
                SetStyleinArticleDetails(LocalNightMode);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Returns true when logged in; otherwise it starts navigation to the Login page without
        /// awaiting it and returns false. Each caller checks this before pushing its loading popup,
        /// so a false result leaves no popup to remove.
        /// </summary>
        private bool IsLogedinUser()
        {
            if (Helpers.ApplicationSettings.IsLoggedIn)
            {
                return true;
            }

            _navigationService.NavigateAsync("Login");
            return false;
        }

        /// <summary>
        /// Rebuilds FavList and picks the favourite icon: selected when logged in with the
        /// article's ID in the list, otherwise white in night mode or dark in day mode. For
        /// example, a logged-out user in night mode gets favoritewhite.png, while a logged-in user
        /// whose list holds 42 viewing article 42 gets favoriteselected.png in either mode.
        /// </summary>
        async Task RefreshFavourite()
        {
            try
            {
                // Clearing the field directly raises no notification, and it makes the later
                // SetProperty see a change from the empty value, so the chosen icon is always
                // announced even when it equals the previous one.
                _favouriteImage = string.Empty;

                if (Helpers.ApplicationSettings.IsLoggedIn == true)
                {
                    FavList = await Helpers.ApplicationSettings.UserFavouriteList();
                    if (FavList.Contains(ArticleDetails.ID))
                    {
                        FavouriteImage = "favoriteselected.png";
                    }
                }


                if (string.IsNullOrEmpty(FavouriteImage))
                {
                    FavouriteImage = LocalNightMode ? "favoritewhite.png" : "favoritedark.png";
                }

            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

    }
}
