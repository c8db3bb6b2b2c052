/*
 * Lists the symptoms for one gender and body-part category and opens the content page for the
 * chosen symptom. On first navigation it turns the GenderID and CategoryID parameters into a
 * request, fetches it through SharePointConnector and appends the results to Symptoms. Selecting a
 * symptom navigates to "SymptomCheckerContent" with that symptom's id, name and page name.
 */
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace JALRIFEN.ViewModels
{
    public class SymptomCheckerSymtomsViewModel : BaseViewModel
    {
        private ObservableCollection<SymptomModel> _symptoms;
        public SymptomCheckerSymtomsViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            SelectedSymptomCommand = new DelegateCommand<object>(async (param) => { await OnSelectedSymptomCommandExecuted(param); });
        }
        /// <summary>
        /// Created on first read; the setter raises nothing, so LoadSymptoms announces "Symptoms"
        /// after filling it.
        /// </summary>
        public ObservableCollection<SymptomModel> Symptoms
        {
            get
            {
                if (_symptoms == null)
                    _symptoms = new ObservableCollection<SymptomModel>();
                return _symptoms;
            }
            set
            {
                _symptoms = value;
            }
        }
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("SymptomChecker_Menu");
            if (ShouldRestoreState)
            {
                // Cleared before the parameter check, so only the first navigation can load,
                // whether or not it carries parameters.
                ShouldRestoreState = false;
                if (parameters != null && parameters.Any())
                {
                    SymptomRequestModel request = new SymptomRequestModel
                    {
                        GenderID = Convert.ToInt32(parameters["GenderID"]),
                        CategoryID = Convert.ToInt32(parameters["CategoryID"])
                    };
                    await LoadSymptoms(request);
                }
            }
        }

        /// <summary>
        /// Appends to the existing collection without clearing it, relying on the single load in
        /// OnNavigatingTo. A failed response leaves the list unchanged and shows the generic error
        /// alert.
        /// </summary>
        private async Task LoadSymptoms(SymptomRequestModel request)
        {
            try
            {
                IsBusy = true;
                ErrorMessage = string.Empty;
                var symptomContainerModel = await SharePointConnector.GetSymptoms(request);
                if (symptomContainerModel.Success)
                {
                    foreach (var row in symptomContainerModel.Symptoms)
                    {
                        Symptoms.Add(row);
                    }
                    RaisePropertyChanged("Symptoms");
                }
                else
                {
                    ErrorMessage = symptomContainerModel.ErrorMessage;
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
        public DelegateCommand<object> SelectedSymptomCommand { get; }
        private async Task OnSelectedSymptomCommandExecuted(object param)
        {
            try
            {
                // A parameter that is not a SymptomModel becomes null, and reading its fields
                // throws into the catch below.
                var symptomModel = param as SymptomModel;
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("SymptomID", symptomModel.SymptomID);
                // An empty page name with the real id makes the content page request by id. The
                // symptom's SymptomPageName travels as FolderPath, which the content page forwards
                // on every internal link.
                parameters.Add("SymptomPageName", string.Empty);
                parameters.Add("HeaderName", symptomModel.SymptomName);
                parameters.Add("FolderPath", symptomModel.SymptomPageName);
                await _navigationService.NavigateAsync("SymptomCheckerContent", parameters);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }


    }
}
