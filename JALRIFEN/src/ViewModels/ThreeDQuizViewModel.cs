/*
 * View model for the 3D quiz page, which sets the translated title and shows a busy state for a
 * fixed ten seconds on each navigation.
 */
namespace JALRIFEN.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Prism.Navigation;
    using Prism.Services;
    using Xamarin.Forms;
    using JALRIFEN.Interface;
    using JALRIFEN.Helpers;

    public class ThreeDQuizViewModel : BaseViewModel
    {
        public ThreeDQuizViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        { }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            this.Title = TranslateExtension.GetValue("ThreeDQuiz_Title");

            try
            {
				this.IsBusy = true;
                await DelayActionAsync(10000);
            }
            catch(Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
        }

		/// <summary>
		/// Clears IsBusy only after the delay completes; OnNavigatingTo is async void, so
		/// navigation goes on while this waits.
		/// </summary>
		async Task DelayActionAsync(int delay)
		{
			await Task.Delay(delay);
			this.IsBusy = false;
		}
    }
}
