/*
 * View model for the disease article list; loading and commands come from
 * ArticleListBaseViewModel, and this class only sets ArticleType to Disease.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class DiseasesViewModel : ArticleListBaseViewModel
    {
        #region Constructor

        public DiseasesViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.Disease;
        }

        #endregion
    }
}
