/*
 * Shows the symptom-checker body-part list for one gender and passes the chosen part on to the
 * symptom list. On the first navigation that carries parameters, it reads GenderID and fetches the
 * categories once. The names and the ids fill two separate collections at matching positions.
 * Selecting a name finds its position in BodyParts and sends the id at that position, with
 * GenderID, to "SymptomCheckerSymtoms".
 */
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace JALRIFEN.ViewModels
{
    public class SymptomCheckerBodyPartsViewModel : BaseViewModel
    {
        private ObservableCollection<string> _bodyParts;
        private ObservableCollection<int> _bodyPartsId;
        public SymptomCheckerBodyPartsViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            SelectedBodyPartsCommand = new DelegateCommand<object>(async (param) => { await OnSelectedBodyPartsCommandExecuted(param); });
        }
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("SymptomChecker_Menu");
            // The flag is cleared only when parameters arrive, so a navigation without them leaves
            // the load pending for the next one.
            if (parameters != null && parameters.Any() && ShouldRestoreState)
            {
                ShouldRestoreState = false;
                GenderID = Convert.ToInt32(parameters["GenderID"]);
                await LoadBodyParts();
            }
        }
        public int GenderID { get; set; }
        /// <summary>
        /// The setter raises nothing; LoadBodyParts raises "BodyParts" after filling it.
        /// </summary>
        public ObservableCollection<string> BodyParts
        {
            get
            {
                if (_bodyParts == null)
                    _bodyParts = new ObservableCollection<string>();
                return _bodyParts;
            }
            set
            {
                _bodyParts = value;
            }
        }
        public ObservableCollection<int> BodyPartsId
        {
            get
            {
                if (_bodyPartsId == null)
                    _bodyPartsId = new ObservableCollection<int>();
                return _bodyPartsId;
            }
            set
            {
                _bodyPartsId = value;
            }
        }
        /// <summary>
        /// Appends to the existing collections without clearing them, which relies on the single
        /// load above. Position i of CategoryTextList must describe the id at position i of
        /// CategoryIDList. BodyPartsId is only read by index, so only "BodyParts" is announced.
        /// </summary>
        private async Task LoadBodyParts()
        {
            try
            {
                IsBusy = true;
                ErrorMessage = string.Empty;
                var symptomCategoryModel = await SharePointConnector.GetSymptomCheckerCategory();
                if (symptomCategoryModel.Success)
                {
                    foreach (var row in symptomCategoryModel.CategoryTextList)
                    {
                        BodyParts.Add(row);
                    }
                    foreach (var row in symptomCategoryModel.CategoryIDList)
                    {
                        BodyPartsId.Add(row);
                    }
                    RaisePropertyChanged("BodyParts");
                }
                else
                {
                    ErrorMessage = symptomCategoryModel.ErrorMessage;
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
        public DelegateCommand<object> SelectedBodyPartsCommand { get; }
        private async Task OnSelectedBodyPartsCommandExecuted(object param)
        {
            try
            {
                // For a name that is not in the list, IndexOf returns -1 and BodyPartsId[-1]
                // throws; the catch shows it through ErrorMessage. Duplicate names resolve to the
                // first match.
                var value = param as string;
                var index = BodyParts.IndexOf(value);
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("GenderID", GenderID);
                parameters.Add("CategoryID", BodyPartsId[index]);
                await _navigationService.NavigateAsync("SymptomCheckerSymtoms", parameters);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
