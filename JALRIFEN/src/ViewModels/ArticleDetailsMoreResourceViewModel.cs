/*
 * Reuses ArticleDetailsBaseViewModel unchanged, except that on each navigation to the page it sets
 * the localized DiseaseDetail_Title title and then hands the parameters to the base handler.
 */
using Prism.Navigation;
using Prism.Services;

namespace JALRIFEN.ViewModels
{
    public class ArticleDetailsMoreResourceViewModel : ArticleDetailsBaseViewModel
    {
        public ArticleDetailsMoreResourceViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
        }
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("DiseaseDetail_Title");
            base.OnNavigatingTo(parameters);
        }
    }
}
