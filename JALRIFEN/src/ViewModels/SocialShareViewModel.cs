/*
 * Backs a popup that shares ArticleLink to Facebook, LinkedIn or Twitter, copies it, or closes.
 * Each share command joins a service prefix with the link and hands the address to Share. Share
 * opens it through Device.OpenUri and then pops the popup. Copy uses the platform's ICopyText
 * service and confirms with an alert while the popup stays open. Cancel only pops the popup.
 * ArticleLink must be set before any command runs. Failures in Share, copy and cancel are caught
 * and shown through ErrorMessage instead of propagating.
 */
#region

using System;
using System.Threading.Tasks;
using JALRIFEN.Interface;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

#endregion

namespace JALRIFEN.ViewModels
{
    public class SocialShareViewModel : BaseViewModel
    {
        public SocialShareViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // ArticleLink is URL-escaped into the query, so its own query string and fragment reach
            // the target whole; a null link gives just the base address.
            ShareinFaceBookCommand =
                new DelegateCommand<string>(async param => { await Share(new Uri(Service.ServiceConstants.SHARE_FACEBOOK + Uri.EscapeDataString(ArticleLink ?? string.Empty))); });

            // Built the same way as the Facebook command, using the LinkedIn prefix.
            ShareinLinkedInCommand =
                new DelegateCommand<string>(
                    async param => { await Share(new Uri(Service.ServiceConstants.SHARE_LINKEDIN + Uri.EscapeDataString(ArticleLink ?? string.Empty))); });

            // Built the same way as the Facebook command, using the Twitter prefix.
            ShareinTwitterCommand =
                new DelegateCommand<string>(async param => { await Share(new Uri(Service.ServiceConstants.SHARE_TWITTER + Uri.EscapeDataString(ArticleLink ?? string.Empty))); });

            // Copies the raw, unescaped link; the success alert appears only if the copy call
            // returns without throwing.
            CopyLinkCommand = new DelegateCommand<string>(async param =>
            {
                try
                {
                    DependencyService.Get<ICopyText>().CopyToClipboard(ArticleLink);
                    await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("CopyClipBoardSuccess_Message"),
                        TranslateExtension.GetValue("OK"));
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });

            CancelCommand = new DelegateCommand<string>(async param =>
            {
                try
                {
                    // Passing false closes the popup without an animation.
                    await App.Current.MainPage.Navigation.PopPopupAsync(false);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            });
        }

        public string ArticleLink { get; set; }

        public bool LocalNightMode { get; set; }

        public DelegateCommand<string> ShareinFaceBookCommand { get; }

        public DelegateCommand<string> ShareinLinkedInCommand { get; }

        public DelegateCommand<string> ShareinTwitterCommand { get; }

        public DelegateCommand<string> CopyLinkCommand { get; }

        public DelegateCommand<string> CancelCommand { get; }

        /// <summary>
        /// If OpenUri throws, the popup stays open and the exception message is stored in
        /// ErrorMessage.
        /// </summary>
        private async Task Share(Uri path)
        {
            try
            {
                Device.OpenUri(path);
                await App.Current.MainPage.Navigation.PopPopupAsync(false);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Image file names the view binds to for the share and copy buttons.
        /// </summary>
        public string FacebookImage => "FacebookImage.png";

        public string LinkedinImage => "LinkedinImage.png";

        public string TwitterImage => "TwitterImage.png";

        public string CopyLinkImage => "CopyIcon.png";
    }
}
