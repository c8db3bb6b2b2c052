/*
 * Shows one PDF chosen on the list page. The HealthPdf arrives under the key PDFDetails, its name
 * becomes the title, and its URL is resolved to a local file path in PdfUrl. Storage permission is
 * checked and, if needed, requested before any file work. A file already stored under the URL's
 * last path segment is reused; otherwise the bytes are downloaded through
 * SharePointConnector.GetImageArray and saved through the platform's IPdfStore, whose returned
 * path becomes PdfUrl.
 */
using JALRIFEN.Interface;
using JALRIFEN.Service;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class ArabHealthPdfDetailsViewModel : BaseViewModel
    {
        private string _pdfUrl;
        public string PdfUrl
        {
            get { return _pdfUrl; }
            set { SetProperty(ref _pdfUrl, value); }
        }

        public ArabHealthPdfDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
        }
        public async override void OnNavigatingTo(INavigationParameters parameters)
        {
            try
            {
                // Loading happens only while ShouldRestoreState is set, and clearing it first
                // stops a later navigation from loading the document again.
                if (ShouldRestoreState)
                {
                    ShouldRestoreState = false;
                    if (parameters != null && parameters.Any())
                    {
                        var pdfData = parameters["PDFDetails"] as HealthPdf;
                        Title = pdfData.PDFName;
                        await LoadPDF(pdfData.PDFUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }

        }
        async Task LoadPDF(string pdfUrl)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (status != PermissionStatus.Granted)
                {
                    // The explanation dialog appears only when the platform reports that a
                    // rationale should be shown, and it is awaited so it is dismissed before the
                    // system request appears.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("ExternalStorage_Title"), TranslateExtension.GetValue("ExternalStorage_Details"), TranslateExtension.GetValue("OK"));
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    // The request result replaces the earlier status, so the check below sees the
                    // user's answer.
                    status = results[Permission.Storage];
                }
                if (status == PermissionStatus.Granted)
                {
                    IsBusy = true;
                    // The local file name is the text after the last slash; for example,
                    // a/b/guide.pdf gives guide.pdf.
                    string fileName = pdfUrl.Split('/').Last();
                    if (DependencyService.Get<IPdfStore>().FileExists(fileName))
                    {
                        PdfUrl = DependencyService.Get<IPdfStore>().GetFilePath(fileName);
                    }
                    else
                    {
                        var result = await SharePointConnector.GetImageArray(pdfUrl);
                        // A null download result is shown as the FileNotFound message and leaves
                        // PdfUrl unchanged.
                        if (result != null)
                        {
                            PdfUrl = DependencyService.Get<IPdfStore>().SavePDF(result, fileName);
                        }
                        else
                        {
                            ErrorMessage = TranslateExtension.GetValue("FileNotFound");
                        }
                    }


                }
                else
                {
                    ErrorMessage = TranslateExtension.GetValue("PDFFailure_Message");
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
