/*
 * Runs a search query and shows the results split into four categories, with a tab bar that
 * filters which categories are listed. A search fetches all four category lists from the
 * SharePoint connector and caches them. It then rebuilds the visible SearchList for the current
 * TabID. Tapping a tab only changes TabID, recolours the tabs and re-filters the cached lists,
 * with no new request. Read-more works out which category an item came from by looking up its
 * UniqueID in the cached lists, and opens the matching details page.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class SearchResultViewModel : BaseViewModel
    {
        #region Field
        /// <summary>
        /// Raw search query, sent as-is in the search request.
        /// </summary>
        string _searchText;
        /// <summary>
        /// Localized label showing either the no-result text or the result text followed by the
        /// count.
        /// </summary>
        string _resultsCount;
        ObservableCollection<SearchModel> _searchList;
        /// <summary>
        /// Selected tab: 0 shows every category, 1 to 4 each show one category; SetFinalData and
        /// SetTabColor both key off this value.
        /// </summary>
        int _tabID;
        Color _allColor;
        Color _newsColor;
        Color _diseaseColor;
        Color _diagnosticsColor;
        Color _healthyColor;
        #endregion

        #region Constructor
        public SearchResultViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            SearchCommand = new DelegateCommand(async () => await OnSearchCommandExecuted());

            ReadMoreCommand = new DelegateCommand<object>(async (param) => await OnReadMoreCommandExecuted(param));

            TapCommand = new DelegateCommand<object>(OnTapCommandExecuted);
        }
        #endregion

        #region Properies
        public string SearchText
        {
            get { return _searchText; }
            set { SetProperty(ref _searchText, value); }
        }

        public string ResultsCount
        {
            get { return _resultsCount; }
            set { SetProperty(ref _resultsCount, value); }
        }

        public ObservableCollection<SearchModel> SearchList
        {
            // Lazily creates an empty collection so a binding read before the first search never
            // sees null.
            get { if (_searchList == null) { _searchList = new ObservableCollection<SearchModel>(); } return _searchList; }
            // The setter raises no change notification, so callers that replace the collection
            // must raise it themselves, as SetFinalData does.
            set { _searchList = value; }
        }

        /// <summary>
        /// Per-category results from the last successful search; SetFinalData and read-more routing
        /// both read these caches.
        /// </summary>
        public List<SearchModel> NewsSearchList { get; set; }
        public List<SearchModel> DiseaseSearchList { get; set; }
        public List<SearchModel> DiagnosisSearchList { get; set; }
        public List<SearchModel> HealthSearchList { get; set; }

        public int TabID
        {
            get { return _tabID; }
            set { SetProperty(ref _tabID, value); }
        }

        public Color AllColor
        {
            get { return _allColor; }
            set { SetProperty(ref _allColor, value); }
        }

        public Color NewsColor
        {
            get { return _newsColor; }
            set { SetProperty(ref _newsColor, value); }
        }

        public Color DiseaseColor
        {
            get { return _diseaseColor; }
            set { SetProperty(ref _diseaseColor, value); }
        }

        public Color DiagnosticsColor
        {
            get { return _diagnosticsColor; }
            set { SetProperty(ref _diagnosticsColor, value); }
        }

        public Color HealthyColor
        {
            get { return _healthyColor; }
            set { SetProperty(ref _healthyColor, value); }
        }
        #endregion

        #region Override
        /// <summary>
        /// Runs only while ShouldRestoreState is set and clears it first, so the initial search
        /// fires once rather than on every return to the page.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("SearchResult_Title");

            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                try
                {
                    // Takes the first navigation parameter's value as the query whatever its key;
                    // with no parameters First() throws and the message goes to ErrorMessage.
                    SearchText = parameters.First().Value.ToString();
                    await OnSearchCommandExecuted();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            }
        }
        #endregion

        #region SearchCommand
        public DelegateCommand SearchCommand { get; }
        async Task OnSearchCommandExecuted()
        {
            try
            {
                // IsBusy is cleared in the finally block, so it drops back even when the request
                // throws.
                IsBusy = true;
                // Resets tab colours before the request so the highlight matches TabID during
                // loading.
                SetTabColor();

                var searchResult = await Service.SharePointConnector.GetSearch(new SearchRequestModel
                {
                    SearchText = SearchText
                });

                // On a service error message the cached lists and SearchList keep their previous
                // contents and only ErrorMessage changes.
                if (string.IsNullOrEmpty(searchResult.ErrorMessage))
                {
                    NewsSearchList = searchResult.NewsResultList;
                    DiseaseSearchList = searchResult.DiseaseResultList;
                    DiagnosisSearchList = searchResult.DiagnosticsResultList;
                    HealthSearchList = searchResult.HealthyLifeResultList;
                    SetFinalData();
                }
                else
                {
                    ErrorMessage = searchResult.ErrorMessage;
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
        #endregion

        #region ReadMoreCommand
        public DelegateCommand<object> ReadMoreCommand { get; }
        async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                // Checks the lists in the order News, Disease, Diagnosis, Health and the first one
                // holding this UniqueID decides the page; if none match, nothing navigates.
                var selectedResult = param as SearchModel;

                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("UniqueID", selectedResult.UniqueID);
                // The search parameter constant is used as both key and value, so its presence
                // alone marks the navigation as coming from search.
                parameters.Add(Service.AppConstants.SEARCH_PARAMETER, Service.AppConstants.SEARCH_PARAMETER);

                if (NewsSearchList.Any(x => x.UniqueID == selectedResult.UniqueID))
                {
                    await _navigationService.NavigateAsync("NewsDetails", parameters);
                }
                else if (DiseaseSearchList.Any(x => x.UniqueID == selectedResult.UniqueID))
                {
                    await _navigationService.NavigateAsync("DiseaseDetails", parameters);
                }
                else if (DiagnosisSearchList.Any(x => x.UniqueID == selectedResult.UniqueID))
                {
                    await _navigationService.NavigateAsync("DiagnosisDetails", parameters);
                }
                else if (HealthSearchList.Any(x => x.UniqueID == selectedResult.UniqueID))
                {
                    await _navigationService.NavigateAsync("HealthyLifestyleDetails", parameters);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        #endregion

        #region NewsFlow
        /// <summary>
        /// Builds the visible list from the cached category lists by TabID; a null category list
        /// counts as empty. For example, TabID 2 with three disease hits gives three items and a
        /// count label of the Result text followed by 3. A TabID outside 0 to 4 gives an empty list
        /// and the NoResult text.
        /// </summary>
        void SetFinalData()
        {
            ObservableCollection<SearchModel> tempSearchResult = new ObservableCollection<SearchModel>();

            if (TabID == 0 || TabID == 1)
                tempSearchResult.AddRange(NewsSearchList ?? new List<SearchModel>());

            if (TabID == 0 || TabID == 2)
                tempSearchResult.AddRange(DiseaseSearchList ?? new List<SearchModel>());

            if (TabID == 0 || TabID == 3)
                tempSearchResult.AddRange(DiagnosisSearchList ?? new List<SearchModel>());

            if (TabID == 0 || TabID == 4)
                tempSearchResult.AddRange(HealthSearchList ?? new List<SearchModel>());

            // Fills each item's read-more text from its Content before the items are copied into
            // the final collection.
            foreach (var item in tempSearchResult)
            {
                item.ContentFormattedText = item.Content.FormatReadMore();
            }

            // Sorts ascending by PublishDate, so the oldest item comes first across all merged
            // categories.
            SearchList = new ObservableCollection<SearchModel>(tempSearchResult.OrderBy(x => x.PublishDate).ToList());
            // Needed because the SearchList setter does not notify the view.
            RaisePropertyChanged("SearchList");

            if (SearchList.Count == 0)
            {
                ResultsCount = TranslateExtension.GetValue("NoResult");
            }
            else
            {
                ResultsCount = $"{TranslateExtension.GetValue("Result")} {SearchList.Count}";
            }
        }
        #endregion

        #region TabCommand
        /// <summary>
        /// Sets all five tab colours to grey, then darkens only the tab matching TabID; an
        /// out-of-range TabID leaves every tab grey.
        /// </summary>
        void SetTabColor()
        {
            Color greyColor = Color.FromHex("#C0C0C0");
            Color DarkColor = Color.FromHex("#2D3E50");

            AllColor = greyColor;
            NewsColor = greyColor;
            DiseaseColor = greyColor;
            DiagnosticsColor = greyColor;
            HealthyColor = greyColor;

            if (TabID == 0)
                AllColor = DarkColor;

            if (TabID == 1)
                NewsColor = DarkColor;

            if (TabID == 2)
                DiseaseColor = DarkColor;

            if (TabID == 3)
                DiagnosticsColor = DarkColor;

            if (TabID == 4)
                HealthyColor = DarkColor;
        }

        public DelegateCommand<object> TapCommand { get; }
        /// <summary>
        /// XAML passes the tab index, typically as a string such as "3", which Convert turns into
        /// 3. A non-numeric value throws before TabID is assigned, so the current tab stays and the
        /// error is shown.
        /// </summary>
        void OnTapCommandExecuted(object param)
        {
            try
            {
                TabID = Convert.ToInt32(param);
                SetTabColor();
                SetFinalData();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        #endregion
    }
}
