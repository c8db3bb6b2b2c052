/*
 * Loads and shows the articles under one menu entry picked on the menu page, then opens a details
 * page for a tapped article. On the first navigation, OnNavigatingTo takes the menu text as the
 * title and the menu ID from the parameters and hands the ID to LoadArticlesByMenuID. That method
 * asks SharePointConnector.GetAllArticle for the service that ArticleType selects and appends the
 * results to ArticleList. Later navigations only put the saved title back. ReadMoreCommand sends
 * the tapped article's ID to the details page that ArticleType selects.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

#endregion

namespace JALRIFEN.ViewModels
{
    /// <summary>
    /// Shared article list for one menu entry; ArticleType picks the list service and details page.
    /// </summary>
    public class ArticleListBaseViewModel : BaseViewModel
    {
        /// <summary>
        /// Keeps the menu text so the title can be restored when the page is revisited without
        /// reloading.
        /// </summary>
        private string _internalTitle = string.Empty;
        /// <summary>
        /// Backing field created lazily by ArticleList; this class only appends to it and never
        /// clears it, so it holds what the single load added.
        /// </summary>
        private ObservableCollection<ArticleModel> _articleList;

        public ArticleListBaseViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // The lambda awaits the handler, whose own try/catch reports failures through
            // ErrorMessage instead of throwing them out of the command.
            ReadMoreCommand = new DelegateCommand<object>(async param => { await OnReadMoreCommandExecuted(param); });
        }

        /// <summary>
        /// Service name passed to GetAllArticle; Favourite gives the same name as MenuDataService
        /// on the menu page, and an unmapped type gives an empty name.
        /// </summary>
        public string ArticleListService
        {
            get
            {
                switch (ArticleType)
                {
                    case ArticleType.Disease:
                        return ServiceConstants.GET_DISEASES_ALL;
                    case ArticleType.Diagnosis:
                        return ServiceConstants.GET_DIAGNOSIS_ALL;
                    case ArticleType.HealthyLife:
                        return ServiceConstants.GET_HEALTHY_LIFESTYLE_ALL;
                    case ArticleType.Favourite:
                        return ServiceConstants.GET_FAVOURITES;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Page name handed to NavigateAsync when an article is tapped; an unmapped type gives an
        /// empty name.
        /// </summary>
        public string GetDetailsPath
        {
            get
            {
                switch (ArticleType)
                {
                    case ArticleType.Disease:
                        return "DiseaseDetails";
                    case ArticleType.Diagnosis:
                        return "DiagnosisDetails";
                    case ArticleType.HealthyLife:
                        return "HealthyLifestyleDetails";
                    case ArticleType.Favourite:
                        return "FavouritesDetails";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Read each time the two names above are evaluated, so it must be set before the page is
        /// navigated to for the load and later taps to use the intended service and page.
        /// </summary>
        public ArticleType ArticleType { get; set; }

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
            set { _articleList = value; }
        }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            // The flag is cleared before loading, so every later navigation takes the else branch
            // and only restores the title; a null parameters object clears the flag without
            // setting a title or loading anything.
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                if (parameters != null)
                {
                    // Positional read matching the order set in ArticleMenuBaseViewModel: index 1
                    // is MenuText, index 0 is MenuID. Fewer than two parameters throws here, and
                    // async void means it is not caught.
                    _internalTitle = parameters.Skip(1).First().Value.ToString();
                    Title = _internalTitle;
                    // Convert.ToInt32 accepts the boxed ID; a non-numeric value throws uncaught
                    // here as well.
                    await LoadArticlesByMenuID(Convert.ToInt32(parameters.First().Value));
                }
            }
            else
            {
                // Reapplies the menu text saved on the first visit; if nothing was saved it is the
                // empty string.
                Title = _internalTitle;
            }
        }

        private async Task LoadArticlesByMenuID(int menuID)
        {
            // The busy check sits outside the try, so this early return leaves IsBusy as the
            // running load set it, and this call adds nothing.
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                // Cleared before the request so a message from an earlier failure does not stay
                // beside new results.
                ErrorMessage = string.Empty;
                var response = await SharePointConnector.GetAllArticle(ArticleListService, menuID);

                // Success here means an empty ErrorMessage; a null response would throw and be
                // reported by the catch below.
                if (string.IsNullOrEmpty(response.ErrorMessage))
                {
                    if (response.ArticleList != null)
                    {
                        foreach (var article in response.ArticleList)
                        {
                            // Each Add raises its own collection change, so the bound list grows
                            // item by item.
                            ArticleList.Add(article);
                        }
                    }

                    // Unlike the more-resource list, no-data depends only on this response, not on
                    // items already in the list.
                    if (response.ArticleList == null || !response.ArticleList.Any())
                    {
                        ShowNoDataFound = true;
                    }
                }
                else
                {
                    ErrorMessage = response.ErrorMessage;
                }
                // Raised on both the success and the error-message path, but skipped when an
                // exception is caught.
                RaisePropertyChanged(nameof(ArticleList));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                // Reached whenever this call set the flag, so a failed request does not leave the
                // page marked busy.
                IsBusy = false;
            }
        }

        public DelegateCommand<object> ReadMoreCommand { get; }

        private async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                // A null or non-ArticleModel parameter is ignored, with no navigation and no
                // error.
                var data = param as ArticleModel;
                if (data != null)
                {
                    // The details page receives only the article ID, under the key ArticleID.
                    var parameters = new NavigationParameters {{"ArticleID", data.ID}};
                    await _navigationService.NavigateAsync(GetDetailsPath, parameters);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
