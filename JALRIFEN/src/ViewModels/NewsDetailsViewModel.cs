/*
 * Loads and shows one news item, chosen by the navigation parameters the page receives. A search
 * result is fetched by its unique ID string; any other entry, such as NewsViewModel's "NewsID", is
 * fetched by a numeric ID. The load runs when ShouldRestoreState is set, and clears it first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Service;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class NewsDetailsViewModel : BaseViewModel
    {
        #region Properties
        private NewsModel _newsDetails;
        #endregion

        #region Constructor
        public NewsDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
                       : base(navigationService, dialogService)
        {
            // Starts with an empty model so bindings have an object before the load finishes.
            NewsDetails = new NewsModel();
        }
        #endregion

        /// <summary>
        /// An async void override. Exceptions from the load are caught here, because nothing awaits
        /// this method.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("NewsDetails_Title");
            try
            {
                if (ShouldRestoreState)
                {
                    // Cleared before the load, so later OnNavigatingTo calls on this instance skip
                    // fetching unless the flag is set again.
                    ShouldRestoreState = false;
                    await LoadNewsDetails(parameters);
                }
            }
            catch (Exception)
            {

            }
        }

        async Task LoadNewsDetails(INavigationParameters parameters)
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                // With no parameters nothing is fetched, and NewsDetails stays the empty model
                // from the constructor.
                if (parameters != null && parameters.Any())
                {
                    ErrorMessage = string.Empty;

                    NewsModel response = null;

                    // Only the value of the first parameter is used in either branch, whatever key
                    // it has. The key check only picks the request type.
                    if (parameters.Keys.Any(x => x == AppConstants.SEARCH_PARAMETER))
                    {
                        response = await SharePointConnector.GetNewsSearchDetails(new ArticleRequestModel
                        {
                            UniqueID = parameters.First().Value.ToString()
                        });
                    }
                    else
                    {
                        // The first value must convert to an int. For example, NewsViewModel
                        // passes ("NewsID", item.ID), which becomes Id here.
                        response = await SharePointConnector.GetNewsDetails(new BaseRequest
                        {
                            Id = Convert.ToInt32(parameters.First().Value)
                        });
                    }

                    // An empty ErrorMessage means success. Otherwise the earlier NewsDetails is
                    // kept and only the error is shown.
                    if (string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        NewsDetails = response;
                    }
                    else
                    {
                        ErrorMessage = response.ErrorMessage;
                    }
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

        #region Properties
        public NewsModel NewsDetails
        {
            get
            {
                return _newsDetails;
            }
            set
            {
                SetProperty(ref _newsDetails, value);
            }
        }
        #endregion
    }
}
