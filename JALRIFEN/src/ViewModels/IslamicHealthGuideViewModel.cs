/*
 * Article list page view model for the IslamicHealthGuide category; all loading, titling and
 * navigation come from ArticleListMoreResourceViewModel.
 */
#region

using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

#endregion

namespace JALRIFEN.ViewModels
{
    public class IslamicHealthGuideViewModel : ArticleListMoreResourceViewModel
    {
        public IslamicHealthGuideViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            MoreResourceType = MoreResourceType.IslamicHealthGuide;
        }
    }
}
