/*
 * View model for the details page of an article opened from the favourites list. It sets
 * ArticleType to Favourite and the page title before the base navigation handling runs. It also
 * listens for the Logout message from BurgerMenuViewModel and, if the user is no longer logged in,
 * sends them to the home page.
 */
using JALRIFEN.Helpers;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class FavouritesDetailsViewModel : ArticleDetailsBaseViewModel
    {
        #region Constructor

        public FavouritesDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ArticleType = ArticleType.Favourite;
            MessagingCenter.Subscribe<BurgerMenuViewModel>(this, "Logout", async (sender) =>
            {
                try
                {
                    if (!ApplicationSettings.IsLoggedIn)
                    {
                        // The leading slash makes this an absolute navigation, so Prism replaces
                        // the whole navigation stack instead of pushing Home onto it.
                        await _navigationService.NavigateAsync("/Navigation/Home");
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });
        }

        #endregion

        #region Public methods

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("FavouriteDetail_Title");
            base.OnNavigatingTo(parameters);
        }

        #endregion
    }
}
