/*
 * View model for the 3D anatomy page: it exposes the path of a platform-provided HTML file and
 * keeps IsBusy set for five seconds after each navigation to the page.
 */
using System;
using System.Threading.Tasks;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using JALRIFEN.Helpers;
using JALRIFEN.Interface;

namespace JALRIFEN.ViewModels
{
    public class ThreeDBodyViewModel : BaseViewModel
    {
        public ThreeDBodyViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            this.Title = TranslateExtension.GetValue("ThreeDAnatomy_Title");
        }

        public string AnatomyHtml
        {
            get
            {
                // Asked of the platform's I3DAnatomy service on every read, passing the
                // right-to-left setting so the path can differ by layout direction.
                return DependencyService.Get<I3DAnatomy>().GetHtmlPath(ApplicationSettings.RTL);
            }
        }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            this.Title = TranslateExtension.GetValue("ThreeDAnatomy_Title");

            try
            {
				this.IsBusy = true;
                await DelayActionAsync(5000);
            }
            catch(Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
        }

        async Task DelayActionAsync(int delay)
        {
			await Task.Delay(delay);
			this.IsBusy = false;
        }
    }
}
