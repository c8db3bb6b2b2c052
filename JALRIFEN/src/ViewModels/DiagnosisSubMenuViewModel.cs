/*
 * Submenu view model for diagnosis articles. It pins the shared article-menu base to the Diagnosis
 * type and sets a localized menu title before the base handles navigation.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;

namespace JALRIFEN.ViewModels
{
    public class DiagnosisSubMenuViewModel : ArticleMenuBaseViewModel
    {
        public DiagnosisSubMenuViewModel(INavigationService navigationService, IPageDialogService dialogService)
           : base(navigationService, dialogService)
        {
            // Assigned at construction, so it is set before the base processes navigation
            // parameters.
            ArticleType = ArticleType.Diagnosis;
        }
        #region Navigation
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("Diagnosis_Menu");
            base.OnNavigatingTo(parameters);
        }
        #endregion
    }
}
