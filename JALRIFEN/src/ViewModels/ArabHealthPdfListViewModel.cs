/*
 * Fills SearchList with the PDFs of one library entry passed in under the key PDFDetails and uses
 * its MenuName as the title. ReadMoreCommand then opens the details page for a tapped PDF,
 * forwarding that HealthPdf under the same key. Exceptions during setup or navigation end up in
 * ErrorMessage.
 */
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
    public class ArabHealthPdfListViewModel : BaseViewModel
    {
        ObservableCollection<HealthPdf> _searchList;
        public ObservableCollection<HealthPdf> SearchList
        {
            get
            {
                if (_searchList == null)
                    _searchList = new ObservableCollection<HealthPdf>();
                return _searchList;
            }
            set
            {
                _searchList = value;
            }
        }

        public ArabHealthPdfListViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            ReadMoreCommand = new DelegateCommand<object>(async (param) => await OnReadMoreCommandExecuted(param));
        }
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            try
            {
                // The list is filled only while ShouldRestoreState is set; clearing it first keeps
                // a later return to this page from adding the same PDFs again.
                if (ShouldRestoreState)
                {
                    ShouldRestoreState = false;
                    if (parameters != null && parameters.Any())
                    {
                        var RowData = parameters["PDFDetails"] as HealthModel;
                        // A parameter that is not a HealthModel casts to null, which leaves the
                        // list empty and the title unchanged.
                        if (RowData != null)
                        {
                            Title = RowData.MenuName;
                            if (RowData.PDFDetails != null)
                            {
                                foreach (var item in RowData.PDFDetails)
                                {
                                    SearchList.Add(item);
                                }
                                // SearchList's setter raises no notification, so the property
                                // change is raised here by name once all items are added.
                                RaisePropertyChanged("SearchList");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        public DelegateCommand<object> ReadMoreCommand { get; }
        async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                var item = param as HealthPdf;
                if (item != null)
                {
                    NavigationParameters par = new NavigationParameters();
                    par.Add("PDFDetails", item);
                    await _navigationService.NavigateAsync("ArabHealthPdfDetails", par);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
