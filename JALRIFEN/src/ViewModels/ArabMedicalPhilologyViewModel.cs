/*
 * Reuses the article list of ArticleListMoreResourceViewModel and only sets its MoreResourceType
 * to ArabMedicalPhilology in the constructor, before any navigation reaches the page.
 */
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class ArabMedicalPhilologyViewModel : ArticleListMoreResourceViewModel
    {
        public ArabMedicalPhilologyViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            MoreResourceType = MoreResourceType.ArabMedicalPhilology;
        }
    }
}
