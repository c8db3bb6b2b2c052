/*
 * Loads the health library list from SharePointConnector.GetArabHealth into SearchList when the
 * page is navigated to, with IsBusy raised during the call. ReadMoreCommand opens the PDF list
 * page for a tapped entry. The tapped HealthModel travels under the key PDFDetails to the
 * ArabHealthPdfList page, whose view model reads it back under the same key. Failures from the
 * service or from navigation are shown through ErrorMessage instead of being thrown.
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
    public class ArabHealthLibraryViewModel : BaseViewModel
    {
        ObservableCollection<HealthModel> _searchList;
        public ObservableCollection<HealthModel> SearchList
        {
            get
            {
                if (_searchList == null)
                    _searchList = new ObservableCollection<HealthModel>();
                return _searchList;
            }
            set
            {
                _searchList = value;
            }
        }

        public ArabHealthLibraryViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            ReadMoreCommand = new DelegateCommand<object>(async (param) => await OnReadMoreCommandExecuted(param));
        }
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("ArabHealthLibrary_MoreResource");
            // The flag is cleared before loading, so later navigations to this page do not fetch
            // again unless something sets it back.
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                await LoadData();
            }
        }
        async Task LoadData()
        {
            try
            {
                IsBusy = true;
                var data = await SharePointConnector.GetArabHealth();
                // Old entries are removed before the new ones are added, so a repeated load does
                // not duplicate rows.
                SearchList.Clear();
                await OnReadMoreCommandExecuted(null);
                if (data.Success)
                {
                    foreach (var item in data.HealthList)
                    {
                        SearchList.Add(item);
                    }
                    // The empty-state flag is raised only for a successful but empty result; a
                    // failed call shows ErrorMessage instead.
                    if (!SearchList.Any())
                    {
                        ShowNoDataFound = true;
                    }
                }
                else
                {
                    ErrorMessage = data.ErrorMessage;
                }
                RaisePropertyChanged("SearchList");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                // Runs after success, failure and exception alike, so the busy indicator is
                // cleared in every case.
                IsBusy = false;
            }
        }
        public DelegateCommand<object> ReadMoreCommand { get; }
        async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                var item = param as HealthModel;
                if (item != null)
                {
                    NavigationParameters par = new NavigationParameters();
                    par.Add("PDFDetails", item);
                    await _navigationService.NavigateAsync("ArabHealthPdfList", par);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
