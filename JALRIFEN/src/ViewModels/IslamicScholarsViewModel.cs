/*
 * Article list page view model for the IslamicScholars category; all loading, titling and
 * navigation come from ArticleListMoreResourceViewModel.
 */
#region

using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

#endregion

namespace JALRIFEN.ViewModels
{
    public class IslamicScholarsViewModel : ArticleListMoreResourceViewModel
    {
        public IslamicScholarsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            MoreResourceType = MoreResourceType.IslamicScholars;
        }
    }
}
