/*
 * Shows one symptom content page and follows its internal links to further content pages. On first
 * navigation it builds a request from the SymptomID, SymptomPageName and FolderPath parameters and
 * stores the fetched model in SymptomContent for binding. Selecting an internal link opens
 * "SymptomCheckerContent" again, with id -1 and the linked page name. Header and FolderPath are
 * carried forward, so every page reached through internal links keeps the header and folder that
 * started the chain.
 */
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace JALRIFEN.ViewModels
{
    public class SymptomCheckerContentViewModel : BaseViewModel
    {
        private string _header;
        private SymptomContentModel _symptomContent;
        public SymptomCheckerContentViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            SelectedSymptomOptionCommand = new DelegateCommand<object>(async (param) =>
            {
                await OnSelectedSymptomOptionCommandExecuted(param);
            });
            NavigateCommand = new DelegateCommand<string>(async (param) =>
            {
                await OnNavigateCommandExecuted(param);
            });
        }
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("SymptomChecker_Menu");
            // The flag is cleared before parameters are checked, so even a navigation without
            // parameters uses up the single load.
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                if (parameters != null && parameters.Any())
                {
                    FolderPath = parameters["FolderPath"] as string;
                    Header = parameters["HeaderName"] as string;
                    // The "as string" casts yield null for a missing or non-string value. Entries
                    // from the symptom list carry a real id with an empty page name, while
                    // internal links carry -1 with a page name.
                    SymptomContentRequestModel request = new SymptomContentRequestModel { Id = Convert.ToInt32(parameters["SymptomID"]), PageID = parameters["SymptomPageName"] as string, FolderPath = FolderPath };
                    await LoadSymptomContent(request);
                }
            }
        }
        public string FolderPath { get; set; }
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                SetProperty(ref _header, value);
            }
        }
        public SymptomContentModel SymptomContent
        {
            get
            {
                return _symptomContent;
            }
            set
            {
                SetProperty(ref _symptomContent, value);
            }
        }
        private async Task LoadSymptomContent(SymptomContentRequestModel symptomContentRequestModel)
        {
            try
            {
                IsBusy = true;
                ErrorMessage = string.Empty;
                var symptomContentModel = await SharePointConnector.GetSymptomContent(symptomContentRequestModel);
                if (symptomContentModel.Success)
                {
                    // Replaced only on success. After a failure it keeps its previous value, which
                    // is null on a first load.
                    SymptomContent = symptomContentModel;
                }
                else
                {
                    ErrorMessage = symptomContentModel.ErrorMessage;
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
        public DelegateCommand<object> SelectedSymptomOptionCommand { get; }
        /// <summary>
        /// InternalLinksText and InternalLinksId are parallel lists: the tapped text's position
        /// selects the page id. Unmatched text gives -1 and throws, and a null SymptomContent
        /// throws too; the catch shows both through ErrorMessage.
        /// </summary>
        private async Task OnSelectedSymptomOptionCommandExecuted(object param)
        {
            try
            {
                var value = param as string;
                var index = SymptomContent.InternalLinksText.IndexOf(value);
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("SymptomID", -1);
                parameters.Add("SymptomPageName", SymptomContent.InternalLinksId[index]);
                parameters.Add("HeaderName", Header);
                parameters.Add("FolderPath", FolderPath);
                await _navigationService.NavigateAsync("SymptomCheckerContent", parameters);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DelegateCommand<string> NavigateCommand { get; }
        /// <summary>
        /// Navigates to whatever path the view binds, with no parameters and no error handling.
        /// </summary>
        private async Task OnNavigateCommandExecuted(string path)
        {
            await _navigationService.NavigateAsync(path);
        }
    }
}
