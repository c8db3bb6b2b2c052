/*
 * Diagnosis article list view model. It pins the shared list base to the Diagnosis type and adds
 * nothing else.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;

namespace JALRIFEN.ViewModels
{
    public class DiagnosisViewModel : ArticleListBaseViewModel
    {
        public DiagnosisViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.Diagnosis;
        }
    }
}
