/*
 * Loads the genders for the symptom checker through SharePointConnector and passes the chosen
 * one's ID on to the body-parts page. Names and IDs arrive as two lists in matching order, so a
 * name's position in Genders picks its ID in GendersId. Loading happens on a navigation that finds
 * ShouldRestoreState set, and errors from loading or navigating are shown through ErrorMessage
 * rather than thrown.
 */
namespace JALRIFEN.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.ObjectModel;
    using Prism.Navigation;
    using Prism.Services;
    using Prism.Commands;
    using JALRIFEN.Helpers;
    using JALRIFEN.Service;
    using SharedModel.Response;

    public class SymptomCheckerViewModel : BaseViewModel
    {
        private ObservableCollection<string> _genders;
        private ObservableCollection<int> _gendersId;

        public SymptomCheckerViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            SelectedGenderCommand = new DelegateCommand<object>(async (param) => await OnSelectedGenderCommandExecuted(param));
        }

        public async override void OnNavigatingTo(INavigationParameters parameters)
        {
            this.Title = TranslateExtension.GetValue("SymptomChecker_Menu");

            // The flag is cleared before the await, so a second navigation during loading does not
            // add the genders again; LoadGenders appends and never clears.
            if (this.ShouldRestoreState)
            {
                this.ShouldRestoreState = false;
                await LoadGenders();
            }
        }

        public ObservableCollection<string> Genders 
        { 
            get 
            { 
                if (_genders == null) { _genders = new ObservableCollection<string>(); }
                return _genders; 
            }
            set
            {
                _genders = value;
            }
        }

        public ObservableCollection<int> GendersId 
        { 
            get 
            { 
                if (_gendersId == null) { _gendersId = new ObservableCollection<int>(); }
                return _gendersId; 
            }
            set
            {
                _gendersId = value;
            }
        }

        async Task LoadGenders()
        {
            try
            {
                this.IsBusy     = true;
                this.ErrorMessage = string.Empty;

                var data = await SharePointConnector.GetSymptomCheckerGender();

                if (data.Success)
                {
                    foreach (var item in data.GenderTextList)
                    {
                        Genders.Add(item);
                    }

                    foreach (var item in data.GenderIDList)
                    {
                        GendersId.Add(item);
                    }

                    // Raised after both lists are filled, so a bound view sees names whose IDs are
                    // already in place.
                    this.RaisePropertyChanged(nameof(Genders));
                }
                else
                {
                    this.ErrorMessage = data.ErrorMessage;
                }
            }
            catch(Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        public DelegateCommand<object> SelectedGenderCommand { get; }
        async Task OnSelectedGenderCommandExecuted(object param)
        {
            try
            {
                // A non-string or unknown item gives index -1, so GendersId[-1] throws and the
                // catch reports it in ErrorMessage instead of navigating.
                var index = Genders.IndexOf(param as string);

                var navigationParam = new NavigationParameters();
                // For example, picking the second name passes the second ID under the key
                // GenderID.
                navigationParam.Add("GenderID", GendersId[index]);
                await this._navigationService.NavigateAsync("SymptomCheckerBodyParts", navigationParam);
            }
            catch(Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
        }
    }
}
