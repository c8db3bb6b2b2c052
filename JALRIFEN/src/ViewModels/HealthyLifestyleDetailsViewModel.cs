/*
 * View model for the healthy lifestyle article details page. It sets ArticleType to HealthyLife
 * and the page title, and relies on ArticleDetailsBaseViewModel for loading and display.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class HealthyLifestyleDetailsViewModel : ArticleDetailsBaseViewModel
    {
        #region Constructor

        public HealthyLifestyleDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.HealthyLife;
        }

        #endregion

        #region Public Methods

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The title is assigned before the base handler runs, so it is set before any base
            // loading starts.
            Title = TranslateExtension.GetValue("HealthyLifestyleDetail_Title");
            base.OnNavigatingTo(parameters);
        }

        #endregion
    }
}
