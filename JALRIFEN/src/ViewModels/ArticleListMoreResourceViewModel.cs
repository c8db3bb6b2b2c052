/*
 * Loads the article list for one resource category and opens a chosen article's details page.
 * MoreResourceType drives both the service key passed to GetMoreResource and the localized page
 * title, and subclasses fix it in their constructors. Each navigation to the page sets the title.
 * The list loads only when ShouldRestoreState is true, and the flag is cleared so later visits
 * keep the list already shown. LoadMoreResource fills ArticleList and reports failures through
 * ErrorMessage. ReadMoreCommand passes the tapped article's ID to the details page.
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
    public class ArticleListMoreResourceViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for ArticleList; the getter replaces a null value with a new empty
        /// collection, so readers never get null.
        /// </summary>
        private ObservableCollection<ArticleModel> _articleList;

        public ArticleListMoreResourceViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // The lambda awaits the handler, but DelegateCommand does not wait for it; errors are
            // caught inside OnReadMoreCommandExecuted.
            ReadMoreCommand = new DelegateCommand<object>(async param => { await OnReadMoreCommandExecuted(param); });
        }

        /// <summary>
        /// Maps the category to the service key used by LoadMoreResource, for example
        /// IslamicMedicine gives GET_ISLAMICMEDICINE; any unlisted value gives an empty string.
        /// </summary>
        public string MoreResourceService
        {
            get
            {
                switch (MoreResourceType)
                {
                    case MoreResourceType.IslamicHistory:
                        return ServiceConstants.GET_ISLAMICHISTORY;
                    case MoreResourceType.IslamicScholars:
                        return ServiceConstants.GET_ISLAMICSCHOLARS;

                    case MoreResourceType.IslamicMedicine:
                        return ServiceConstants.GET_ISLAMICMEDICINE;

                    case MoreResourceType.IslamicHealthGuide:
                        return ServiceConstants.GET_ISLAMICHEALTHGUIDE;

                    case MoreResourceType.ArabMedicalPhilology:
                        return ServiceConstants.GET_ARABMEDICALPHILOLOGY;

                    default:
                        return string.Empty;
                }
            }
        }

        public MoreResourceType MoreResourceType { get; set; }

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

        /// <summary>
        /// The title is set on every navigation, even when no load follows.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            SetTitle();
            if (ShouldRestoreState)
            {
                // Cleared before the await, so a navigation that arrives while this load runs does
                // not start a second load.
                ShouldRestoreState = false;
                await LoadMoreResource();
            }
        }

        /// <summary>
        /// New articles are appended to whatever ArticleList already holds; nothing is cleared
        /// first.
        /// </summary>
        private async Task LoadMoreResource()
        {
            try
            {
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;
                // Clears the previous failure so the page does not keep showing a stale error
                // during a new request.
                ErrorMessage = string.Empty;
                var response = await SharePointConnector.GetMoreResource(MoreResourceService);

                // An empty or null ErrorMessage counts as success, and a null ArticleList on
                // success is treated as zero articles.
                if (string.IsNullOrEmpty(response.ErrorMessage))
                {
                    if (response.ArticleList != null)
                    {
                        foreach (var article in response.ArticleList)
                        {
                            ArticleList.Add(article);
                        }
                    }
                    // Only set to true here and never reset, so it reflects the first load that
                    // ended with no articles.
                    if (!ArticleList.Any())
                    {
                        ShowNoDataFound = true;
                    }
                }
                else
                {
                    ErrorMessage = response.ErrorMessage;
                }
                // Notifies listeners that ArticleList itself changed, on both the success and the
                // error-message paths; an exception skips this line.
                RaisePropertyChanged(nameof(ArticleList));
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

        public DelegateCommand<object> ReadMoreCommand { get; }

        /// <summary>
        /// A parameter that is not an ArticleModel is ignored; otherwise its ID goes to the
        /// ArticleDetailsMoreResource page under the key ArticleID.
        /// </summary>
        private async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                var data = param as ArticleModel;
                if (data != null)
                {
                    var parameters = new NavigationParameters {{"ArticleID", data.ID}};
                    await _navigationService.NavigateAsync("ArticleDetailsMoreResource", parameters);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Picks the localized resource key for the category; for an unlisted category Title keeps
        /// its previous value.
        /// </summary>
        private void SetTitle()
        {
            switch (MoreResourceType)
            {
                case MoreResourceType.IslamicHistory:
                    Title = TranslateExtension.GetValue("IslamicHistory_MoreResource");
                    break;
                case MoreResourceType.IslamicScholars:
                    Title = TranslateExtension.GetValue("IslamicScholars_MoreResource");
                    break;

                case MoreResourceType.IslamicMedicine:
                    Title = TranslateExtension.GetValue("IslamicMedicine_MoreResource");
                    break;

                case MoreResourceType.IslamicHealthGuide:
                    Title = TranslateExtension.GetValue("IslamicHealthGuide_MoreResource");
                    break;

                case MoreResourceType.ArabMedicalPhilology:
                    Title = TranslateExtension.GetValue("ArabMedicalPhilology_MoreResource");
                    break;

                default:
                    break;
            }
        }
    }
}
