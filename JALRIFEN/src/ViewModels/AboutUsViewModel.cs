/*
 * Supplies the About page with a localized title, set on each arrival at the page, and a version
 * label built on every read from the platform's IAssemblyInfo service, so a GetVersion result of
 * 1.2 shows as V.1.2.
 */
using Prism.Navigation;
using Xamarin.Forms;
using JALRIFEN.Interface;
using Prism.Services;

namespace JALRIFEN.ViewModels
{
    public class AboutUsViewModel : BaseViewModel
    {
        public AboutUsViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService,dialogService)
        {

        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("AboutUs_Title");
        }
        public string VersionNumber
        {
            get
            {
                return "V." + DependencyService.Get<IAssemblyInfo>().GetVersion();
            }
        }
    }
}
