/*
 * View model for the disease article details page. It sets ArticleType to Disease and sets the
 * page title, and leaves the rest of the navigation handling to ArticleDetailsBaseViewModel.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class DiseaseDetailsViewModel : ArticleDetailsBaseViewModel
    {
        #region Constructor

        public DiseaseDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.Disease;
        }

        #endregion

        #region Public methods

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The title is assigned before calling the base, so it is already set when the base
            // handler runs.
            Title = TranslateExtension.GetValue("DiseaseDetail_Title");
            base.OnNavigatingTo(parameters);
        }

        #endregion
    }
}
