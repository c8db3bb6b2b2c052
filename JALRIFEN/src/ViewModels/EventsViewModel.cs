/*
 * View model for the events list page. The first navigation, while ShouldRestoreState is set,
 * clears the flag and loads the events for the current year and month. Tapping read more on an
 * event opens the EventDetails page with that event's id.
 */
using JALRIFEN.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Threading.Tasks;

namespace JALRIFEN.ViewModels
{
    public partial class EventsViewModel : BaseViewModel
    {
        #region Constructor

        public EventsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            ReadMoreCommand = new DelegateCommand<object>(async (param) => await OnReadMoreCommandExecuted(param));
        }

        #endregion

        #region Public Methods

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("Events_Title");
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                // Events are loaded only when navigation supplies a parameters object. The year
                // and month come from the device's local clock.
                if (parameters != null)
                {
                    await LoadEvents(DateTime.Now.Year, DateTime.Now.Month, false);
                }
            }
        }

        #endregion

        #region Command binding
        /// <summary>
        /// This command will be executed when user clicks on read more button on the view.
        /// </summary>
        public DelegateCommand<object> ReadMoreCommand { get; }

        /// <summary>
        /// This method will execute whenever user click on read more button.
        /// </summary>
        /// <param name="param">parameter containing selected event.</param>
        /// <returns></returns>
        private async Task OnReadMoreCommandExecuted(object param)
        {
            try
            {
                // A parameter that is null or not an EventModel is ignored, and no navigation
                // happens.
                EventModel model = (param as EventModel);
                if (model != null)
                {
                    // EventDetailsViewModel converts the first parameter's value to the event id,
                    // so this single entry decides which event it loads.
                    NavigationParameters parameters = new NavigationParameters { { "EventID", model.EventID } };
                    await _navigationService.NavigateAsync("EventDetails", parameters);
                }
            }
            catch (Exception ex)
            {
                // Navigation failures are shown through ErrorMessage rather than escaping the
                // async command.
                ErrorMessage = ex.Message;
            }
        }

        #endregion
    }
}
