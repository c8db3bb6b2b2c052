/*
 * Loads the menu for one article type and opens the matching article list when a menu entry is
 * chosen. ArticleType selects both the service key for the menu request and the page navigated to,
 * so the two switches must stay in step; for example HealthyLife loads GET_HEALTHY_LIFESTYLE_MENU
 * and opens HealthyLifestyle. The menu loads when ShouldRestoreState is true, and the flag is then
 * cleared. Each load first empties MenuList, so a reload replaces the entries rather than adding
 * to them. Errors from the service or from navigation are shown through ErrorMessage.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

#endregion

namespace JALRIFEN.ViewModels
{
    public class ArticleMenuBaseViewModel : BaseViewModel
    {
        public ArticleMenuBaseViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // Created here so LoadMenu can clear and fill it without a null check.
            MenuList = new ObservableCollection<ArticleMenuModel>();
            SelectedItemCommand = new DelegateCommand<object>(async param => { await OnSelectedItemCommandExecuted(param); });
        }

        public ArticleType ArticleType { get; set; }

        /// <summary>
        /// Service key for the menu request; Favourite uses the favourites service, and an unlisted
        /// type gives an empty string.
        /// </summary>
        public string MenuDataService
        {
            get
            {
                switch (ArticleType)
                {
                    case ArticleType.Disease:
                        return ServiceConstants.GET_DISEASES_MENU;
                    case ArticleType.Diagnosis:
                        return ServiceConstants.GET_DIAGNOSIS_MENU;
                    case ArticleType.HealthyLife:
                        return ServiceConstants.GET_HEALTHY_LIFESTYLE_MENU;
                    case ArticleType.Favourite:
                        return ServiceConstants.GET_FAVOURITES;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Navigation key of the article list page for the current type, passed to NavigateAsync
        /// when a menu entry is selected.
        /// </summary>
        public string GetArticleListPath
        {
            get
            {
                switch (ArticleType)
                {
                    case ArticleType.Disease:
                        return "Diseases";
                    case ArticleType.Diagnosis:
                        return "Diagnosis";
                    case ArticleType.HealthyLife:
                        return "HealthyLifestyle";
                    case ArticleType.Favourite:
                        return "Favourites";
                    default:
                        return string.Empty;
                }
            }
        }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                // The flag is cleared before awaiting, so later navigations keep the loaded menu.
                await LoadMenu();
            }
        }

        private async Task LoadMenu()
        {
            try
            {
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;
                // Emptied before the request, so a failed reload leaves an empty menu rather than
                // the old entries.
                MenuList.Clear();
                ErrorMessage = string.Empty;
                var response = await SharePointConnector.GetMenu(MenuDataService);

                if (string.IsNullOrEmpty(response.ErrorMessage))
                {
                    // No null check here: a null ArticleMenuList throws, and the catch below puts
                    // the exception message in ErrorMessage.
                    foreach (var menu in response.ArticleMenuList)
                    {
                        MenuList.Add(menu);
                    }
                }
                else
                {
                    ErrorMessage = response.ErrorMessage;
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

        public ObservableCollection<ArticleMenuModel> MenuList { get; set; }

        public DelegateCommand<object> SelectedItemCommand { get; }

        /// <summary>
        /// A parameter that is not an ArticleMenuModel is ignored; otherwise its ID and text are
        /// passed under MenuID and MenuText to the page named by GetArticleListPath.
        /// </summary>
        private async Task OnSelectedItemCommandExecuted(object param)
        {
            try
            {
                var data = param as ArticleMenuModel;
                if (data != null)
                {
                    var parameters = new NavigationParameters
                    {
                        {"MenuID", data.ID},
                        {"MenuText", data.MenuText}
                    };
                    await _navigationService.NavigateAsync(GetArticleListPath, parameters);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
