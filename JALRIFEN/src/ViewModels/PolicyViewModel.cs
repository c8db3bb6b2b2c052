/*
 * View model for the policy page, which only sets the page title from the translation key
 * Ploicy_Title1 whenever the page is navigated to.
 */
using System.Net.Http;
using Xamarin.Forms;
using Prism.Navigation;
using Prism.Services;
using JALRIFEN.Helpers;

namespace JALRIFEN.ViewModels
{
    public class PolicyViewModel : BaseViewModel
    {
        public PolicyViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {}

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            this.Title  = TranslateExtension.GetValue("Ploicy_Title1");
        }
    }
}
