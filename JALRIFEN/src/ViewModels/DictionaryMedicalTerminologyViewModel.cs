/*
 * Runs a dictionary search for SearchText and shows the matches in SearchList, plus the Arabic and
 * English title and description of one selected term. SearchCommand sends the text through
 * SharePointConnector.GetDictionary, refills the list with the returned terms and then selects the
 * first, filling the four detail fields through the same handler that ReadMoreCommand uses when a
 * term is tapped. Reset empties those fields before each fill, so a completed search with no hits
 * shows no older term's details. OnNavigatingTo only sets the localized title.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;

#endregion

namespace JALRIFEN.ViewModels
{
    /// <summary>
    /// Search page: shows the matching terms and the Arabic and English detail of the selected one.
    /// </summary>
    public class DictionaryMedicalTerminologyViewModel : BaseViewModel
    {
        /// <summary>
        /// Each of these backing fields except _searchList is written through SetProperty, which
        /// notifies bindings when the value changes; _searchList is created lazily by SearchList.
        /// </summary>
        private string _searchText;
        private string _titleResultArabic;
        private string _descriptionArabic;
        private string _titleResultEnglish;
        private string _descriptionEnglish;
        private DictionaryModel _selectedText;
        private ObservableCollection<DictionaryModel> _searchList;

        public DictionaryMedicalTerminologyViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // SearchCommand awaits an async handler, while ReadMoreCommand calls a synchronous one
            // directly, since filling the detail fields needs no await.
            SearchCommand = new DelegateCommand(async () => { await OnSearchCommandExecuted(); });
            ReadMoreCommand = new DelegateCommand<object>(OnReadMoreCommandExecuted);
        }

        /// <summary>
        /// Sent to the service as it stands, including null or empty; the search handler does no
        /// check of its own.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { SetProperty(ref _searchText, value); }
        }

        public string TitleResultArabic
        {
            get { return _titleResultArabic; }
            set { SetProperty(ref _titleResultArabic, value); }
        }

        public string DescriptionArabic
        {
            get { return _descriptionArabic; }
            set { SetProperty(ref _descriptionArabic, value); }
        }

        public string TitleResultEnglish
        {
            get { return _titleResultEnglish; }
            set { SetProperty(ref _titleResultEnglish, value); }
        }

        public string DescriptionEnglish
        {
            get { return _descriptionEnglish; }
            set { SetProperty(ref _descriptionEnglish, value); }
        }

        /// <summary>
        /// Setting this only updates the selection; the detail fields are filled separately through
        /// OnReadMoreCommandExecuted.
        /// </summary>
        public DictionaryModel SelectedText
        {
            get { return _selectedText; }
            set { SetProperty(ref _selectedText, value); }
        }

        /// <summary>
        /// The search clears and refills this same collection instead of replacing it, so bindings
        /// keep one instance.
        /// </summary>
        public ObservableCollection<DictionaryModel> SearchList
        {
            get
            {
                if (_searchList == null)
                {
                    _searchList = new ObservableCollection<DictionaryModel>();
                }
                return _searchList;
            }
            set { _searchList = value; }
        }

        /// <summary>
        /// Runs on every navigation to the page and only sets the title; earlier results and detail
        /// fields stay as they were.
        /// </summary>
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("DictionaryResult_Title");
        }

        public DelegateCommand SearchCommand { get; }

        private async Task OnSearchCommandExecuted()
        {
            try
            {
                IsBusy = true;
                // The request carries only the search text.
                var searchRequestModel = new SearchRequestModel {SearchText = SearchText};
                var response = await SharePointConnector.GetDictionary(searchRequestModel);

                // Cleared only after the response arrives, so earlier results stay visible while
                // waiting.
                SearchList.Clear();
                // Reset runs before the success check, so an error response also leaves the detail
                // fields empty.
                Reset();
                // Unlike the article pages, success here is read from Success, not from an empty
                // ErrorMessage; a null SearchResultList with Success set would throw and end up as
                // ErrorMessage.
                if (response.Success)
                {
                    foreach (var term in response.SearchResultList)
                    {
                        SearchList.Add(term);
                    }

                    // SearchList was just cleared, so this equals checking the returned terms: a
                    // response with 0 terms sets ShowNoDataFound, while one with 4 terms selects
                    // the first of them.
                    if (!SearchList.Any())
                    {
                        ShowNoDataFound = true;
                    }
                    else
                    {
                        // The first hit is selected and shown automatically, using the title in
                        // the current reading direction.
                        ApplicationSettings.AndroidRippleText = ApplicationSettings.RTL ? SearchList[0].TitleArabic : SearchList[0].TitleEnglish;
                        // Selecting the first term and passing it to the read-more handler does
                        // what a tap would, so its details show without user action.
                        SelectedText = SearchList[0];
                        OnReadMoreCommandExecuted(SearchList[0]);
                    }
                }
                else
                {
                    // On failure the list stays cleared and the detail fields stay empty, with the
                    // service's message shown.
                    ErrorMessage = response.ErrorMessage;
                }
                // Raised on the success and error-message paths alike; a caught exception skips
                // it.
                RaisePropertyChanged(nameof(SearchList));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                // In finally so that a thrown request or a null result list still ends the busy
                // state.
                IsBusy = false;
            }
        }

        public DelegateCommand<object> ReadMoreCommand { get; }

        /// <summary>
        /// Clears the detail fields first, so a null or non-DictionaryModel argument leaves them
        /// empty; a non-null argument of another type throws on data and is reported through
        /// ErrorMessage.
        /// </summary>
        private void OnReadMoreCommandExecuted(object param)
        {
            try
            {
                Reset();
                if (param != null)
                {
                    var data = param as DictionaryModel;
                    // Arabic and English values are copied separately from the term, so each
                    // language shows whatever the term holds for it.
                    TitleResultArabic = data.TitleArabic;
                    TitleResultEnglish = data.TitleEnglish;
                    DescriptionArabic = data.DescArabic;
                    DescriptionEnglish = data.DescEnglish;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Sets the four detail fields to empty strings; shared by the search, which clears them
        /// before showing new results, and by the read-more handler, which clears them before
        /// copying a term.
        /// </summary>
        private void Reset()
        {
            TitleResultArabic = string.Empty;
            TitleResultEnglish = string.Empty;
            DescriptionArabic = string.Empty;
            DescriptionEnglish = string.Empty;
        }
    }
}
