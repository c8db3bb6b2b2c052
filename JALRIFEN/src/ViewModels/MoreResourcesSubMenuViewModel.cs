/*
 * Shows the "More Resources" submenu, where each item passes its own navigation path as the
 * command parameter.
 */
using System;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace JALRIFEN.ViewModels
{
    public class MoreResourcesSubMenuViewModel : BaseViewModel
    {
        public MoreResourcesSubMenuViewModel(INavigationService navigationService, IPageDialogService dialogService)
                         : base(navigationService, dialogService)
        {
            NavigateCommand = new DelegateCommand<object>(async (x) => await OnNavigateCommandExecuted(x));
        }

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The title is set on every navigation to this page, so it follows the current
            // translation.
            Title = TranslateExtension.GetValue("MoreResources_Menu");
        }

        #region Commands
        public DelegateCommand<object> NavigateCommand { get; }

        /// <summary>
        /// The parameter is turned into a Prism path with ToString. A null parameter throws inside
        /// the try and ends up in ErrorMessage.
        /// </summary>
        async Task OnNavigateCommandExecuted(object path)
        {
            try
            {
                await _navigationService.NavigateAsync(path.ToString());
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        #endregion
    }
}
