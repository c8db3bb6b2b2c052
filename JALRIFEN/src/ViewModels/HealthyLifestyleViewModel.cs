/*
 * View model for the healthy lifestyle article list. All loading and commands come from
 * ArticleListBaseViewModel, and this class only sets ArticleType to HealthyLife.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class HealthyLifestyleViewModel : ArticleListBaseViewModel
    {
        #region Constructor

        public HealthyLifestyleViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.HealthyLife;
        }

        #endregion
    }
}
