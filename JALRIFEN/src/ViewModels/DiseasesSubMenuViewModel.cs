/*
 * View model for the diseases submenu. It sets ArticleType to Disease and the menu title, and
 * leaves all menu behaviour to ArticleMenuBaseViewModel.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class DiseasesSubMenuViewModel : ArticleMenuBaseViewModel
    {
        #region Constructor

        public DiseasesSubMenuViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.Disease;
        }

        #endregion

        #region Public methods

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The title is assigned before the base handler runs, so the base never sees an unset
            // title.
            Title = TranslateExtension.GetValue("Diseases_Menu");
            base.OnNavigatingTo(parameters);
        }

        #endregion
    }
}
