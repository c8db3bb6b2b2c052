/*
 * View model for the healthy lifestyle submenu. It sets ArticleType to HealthyLife and the menu
 * title, and leaves the menu behaviour to ArticleMenuBaseViewModel.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class HealthyLifeSubMenuViewModel : ArticleMenuBaseViewModel
    {
        #region Constructor

        public HealthyLifeSubMenuViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.HealthyLife;
        }

        #endregion

        #region Public methods

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The title is set before calling the base, so it is in place whatever the base
            // handler then does.
            Title = TranslateExtension.GetValue("HealthyLifestyle_Menu");
            base.OnNavigatingTo(parameters);
        }

        #endregion
    }
}
