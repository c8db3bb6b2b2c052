/*
 * Shows one event fetched from SharePointConnector. On the first navigation, while
 * ShouldRestoreState is still set, it clears that flag and loads the event whose id is the value
 * of the first navigation parameter. A successful result replaces EventDetails and builds the
 * EventTime text from four formatted date and time parts. An error message in the result, or any
 * exception, goes to ErrorMessage instead. IsBusy is set while the request runs.
 */
using JALRIFEN.Service;
using Prism.Navigation;
using Prism.Services;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace JALRIFEN.ViewModels
{
    public class EventDetailsViewModel : BaseViewModel
    {
        #region Private Variables

        private EventModel _eventDetails;
        private string _eventTime;

        #endregion

        #region Constructor

        public EventDetailsViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // Starts with an empty model so bindings to its members have an object before the load
            // finishes.
            EventDetails = new EventModel();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// This property will hold value of the event details.
        /// </summary>
        public EventModel EventDetails
        {
            get { return _eventDetails; }
            set { SetProperty(ref _eventDetails, value); }
        }

        /// <summary>
        /// This property will hold the formatted start and end time of the event.
        /// </summary>
        public string EventTime
        {
            get { return _eventTime; }
            set { SetProperty(ref _eventTime, value); }
        }

        #endregion

        #region Public methods

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("EventDetails_Title");
            // The flag is cleared before the await, so later navigations back to this page do not
            // reload the event.
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                await LoadEventDetails(parameters);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// this method will load data from API call.
        /// </summary>
        /// <param name="parameters">Navigation parameters holding the id of the event to be displayed.</param>
        /// <returns></returns>
        private async Task LoadEventDetails(INavigationParameters parameters)
        {
            try
            {
                // Returns without loading when IsBusy is already set.
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;
                ErrorMessage = string.Empty;
                // With no parameters nothing is requested, and the page keeps the empty model.
                if (parameters != null && parameters.Any())
                {
                    // Reads the first parameter whatever its key, which matches the single EventID
                    // entry that EventsViewModel sends. A value that cannot be converted throws
                    // and is reported through the catch block, while a null value converts to 0.
                    int eventId = Convert.ToInt32(parameters.First().Value);
                    var result = await SharePointConnector.GetEventDetails(new BaseRequest { Id = eventId });
                    if (string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        EventDetails = result;
                        // Produces text of the form "start date, start time - end date, end time"
                        // from the model's formatted fields.
                        EventTime = string.Format("{0}, {1} - {2}, {3}", EventDetails.StartDateFormattedtext, EventDetails.StartTimeFormattedText, EventDetails.EndDateFormattedtext, EventDetails.EndTimeFormattedText);
                    }
                    else
                    {
                        ErrorMessage = result.ErrorMessage;
                    }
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
    }
}
