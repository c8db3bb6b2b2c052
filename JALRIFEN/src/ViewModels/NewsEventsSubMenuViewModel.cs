/*
 * Builds the two-entry submenu that leads to the news list or the events list. The entries are
 * added on the first navigation that finds ShouldRestoreState set. Selecting one maps its ID to a
 * page name.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Response;

namespace JALRIFEN.ViewModels
{
    public class NewsEventsSubMenuViewModel : BaseViewModel
    {
        public NewsEventsSubMenuViewModel(INavigationService navigationService, IPageDialogService dialogService)
                         : base(navigationService, dialogService)
        {
            MenuList = new ObservableCollection<ArticleMenuModel>();
            SelectedItemCommand = new DelegateCommand<object>(async (x) => await OnSelectedItemCommandExecuted(x));
        }

        public ObservableCollection<ArticleMenuModel> MenuList { get; set; }

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("NewsEvents_Title");
            // The flag is cleared before adding, so later navigations to this instance do not add
            // the two entries again.
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                // ID 0 is the only value the selection handler treats as News. Any other ID goes
                // to Events.
                MenuList.Add(new ArticleMenuModel
                {
                    ID = 0,
                    MenuText = TranslateExtension.GetValue("News_Title")
                });

                MenuList.Add(new ArticleMenuModel
                {
                    ID = 1,
                    MenuText = TranslateExtension.GetValue("Events_Title")
                });
            }
        }

        #region Command
        public DelegateCommand<object> SelectedItemCommand { get; }
        async Task OnSelectedItemCommandExecuted(object param)
        {
            try
            {
                // A parameter that is not an ArticleMenuModel, null included, becomes null and is
                // ignored.
                ArticleMenuModel selectedItem = param as ArticleMenuModel;

                if (selectedItem != null)
                {
                    if (selectedItem.ID == 0)
                    {
                        await _navigationService.NavigateAsync("News");
                    }
                    else
                    {
                        await _navigationService.NavigateAsync("Events");
                    }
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
