/*
 * Detail view model for diagnosis articles. It fixes the shared article-details base to the
 * Diagnosis type and sets a localized title before passing navigation to the base.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;

namespace JALRIFEN.ViewModels
{
    public class DiagnosisDetailsViewModel : ArticleDetailsBaseViewModel
    {
        public DiagnosisDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // Set in the constructor, so the type is already in place before any navigation
            // callback reaches the base.
            ArticleType = ArticleType.Diagnosis;
        }
        #region Navigation
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("DiagnosisDetails_Title");
            base.OnNavigatingTo(parameters);
        }
        #endregion
    }
}
