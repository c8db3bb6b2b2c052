/*
 * Shows the full news list from SharePointConnector.GetAllNews and opens a chosen item in
 * NewsDetails. The list is loaded once per instance, guarded by ShouldRestoreState. Items are
 * appended to the existing collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class NewsViewModel : BaseViewModel
    {
        #region Properties
        private ObservableCollection<NewsModel> _newsList;
        #endregion

        #region Constructor
        public NewsViewModel(INavigationService navigationService, IPageDialogService dialogService)
                     : base(navigationService, dialogService)
        {
            // This goes through the setter, which raises no change event. The getter would also
            // create the collection lazily if it were ever null.
            NewsList = new ObservableCollection<NewsModel>();
            ReadMoreCommand = new DelegateCommand<object>(async (x) => await OnReadMoreCommandExecuted(x));
        }
        #endregion

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("News_Title");
            if (ShouldRestoreState)
            {
                // Cleared first so a later navigation to this instance does not load and append
                // the same news again.
                ShouldRestoreState = false;
                await LoadArticles();
            }
        }

        async Task LoadArticles()
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;
                // Cleared before the call so an error from an earlier attempt is not left on
                // screen.
                ErrorMessage = string.Empty;

                NewsContainerModel newsContainer = await SharePointConnector.GetAllNews();

                if (string.IsNullOrEmpty(newsContainer.ErrorMessage))
                {
                    // Items are appended to the existing collection without clearing it, so its
                    // contents build up over the calls.
                    foreach (NewsModel news in newsContainer.NewsList)
                    {
                        NewsList.Add(news);
                    }
                }
                else
                {
                    ErrorMessage = newsContainer.ErrorMessage;
                }

                // The NewsList setter raises no notification, so it is raised here by hand.
                RaisePropertyChanged("NewsList");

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

        #region Properties
        public ObservableCollection<NewsModel> NewsList
        {
            get
            {
                if (_newsList == null)
                {
                    _newsList = new ObservableCollection<NewsModel>();
                }
                return _newsList;
            }
            set
            {
                _newsList = value;
            }
        }
        #endregion

        #region Command
        public DelegateCommand<object> ReadMoreCommand { get; }
        async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                NewsModel item = param as NewsModel;

                if (item != null)
                {
                    NavigationParameters p = new NavigationParameters();
                    // NewsDetailsViewModel reads the first parameter's value as an int Id, so this
                    // must be the only parameter passed.
                    p.Add("NewsID", item.ID);
                    await _navigationService.NavigateAsync("NewsDetails", p);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        #endregion
    }
}
