/*
 * Lets a logged-in user view and edit their profile, and builds an expandable tree of interest
 * checkboxes in code. LoadProfile fetches the country list, the interest tree and the stored
 * profile, then maps the stored gender, country and comma-separated interest IDs onto picker
 * indexes and a string list. PrepareInterest builds the interest rows into the view's
 * "stkInterest" layout through AddTextLabel and AddCheckBoxLabel, and each checkbox edits
 * UserSelectedInterest directly. OnSubmitCommandExecuted maps the indexes and list back onto
 * ProfileDetails before sending it. IsBusy stops a load and a submit from running at the same
 * time.
 */
using Plugin.Settings;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using JALRIFEN.Controls;
using JALRIFEN.Helpers;
using JALRIFEN.Interface;
using JALRIFEN.Service;
using JALRIFEN.Views;
using System.Collections.ObjectModel;

namespace JALRIFEN.ViewModels
{
    public class ProfileViewModel : BaseViewModel
    {
        ProfileUserModel _profileDetails;
        /// <summary>
        /// The setter runs Validate, so IsInvalidFirstName is recomputed each time a whole new
        /// model is assigned, both in the constructor and after a load.
        /// </summary>
        public ProfileUserModel ProfileDetails
        {
            get { return _profileDetails; }
            set
            {
                SetProperty(ref _profileDetails, value);
                Validate();
            }
        }

        bool _isInvalidFirstName;
        /// <summary>
        /// Set only by Validate: true when the current first name fails IsValidFirstName.
        /// </summary>
        public bool IsInvalidFirstName
        {
            get { return _isInvalidFirstName; }
            set { SetProperty(ref _isInvalidFirstName, value); }
        }

        ImageSource _localPicture;
        /// <summary>
        /// Image shown on the page, built from ProfileDetails.ProfilePicture after a load or a new
        /// pick.
        /// </summary>
        public ImageSource LocalPicture
        {
            get { return _localPicture; }
            set { SetProperty(ref _localPicture, value); }
        }

        /// <summary>
        /// A new list is built on each read, with Male at index 0 and Female at index 1, which
        /// matches the index mapping in LoadProfile and OnSubmitCommandExecuted.
        /// </summary>
        public List<string> GetGender
        {
            get
            {
                var items = new List<string>();
                items.Add(TranslateExtension.GetValue("Option_Male"));
                items.Add(TranslateExtension.GetValue("Option_Female"));
                return items;
            }
        }

        int _selectedGender;
        /// <summary>
        /// Index into GetGender; -1 means no gender is picked.
        /// </summary>
        public int SelectedGender
        {
            get
            {
                return _selectedGender;
            }
            set
            {
                SetProperty(ref _selectedGender, value);
            }
        }

        public List<CountryModel> Country
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the country names in the same order as Country, so a picker index is also an index
        /// into Country.
        /// </summary>
        public ObservableCollection<string> GetCountry
        {
            get;
            set;
        }

        int _selectedCountry;
        /// <summary>
        /// Index into GetCountry and Country; -1 means no country is picked.
        /// </summary>
        public int SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }
            set
            {
                SetProperty(ref _selectedCountry, value);
            }
        }

        /// <summary>
        /// The page that holds the "stkInterest" layout; PrepareInterest builds nothing while this
        /// is null.
        /// </summary>
        public ContentPage InterestPage
        {
            get;
            set;
        }

        /// <summary>
        /// Root of the interest tree; only its ChildInterest items are drawn, as the top level.
        /// </summary>
        public ProfileInterestModel Interest
        {
            get;
            set;
        }

        /// <summary>
        /// InterestIDs of the checked interests, kept as strings so they can be joined back into
        /// the comma-separated form that the profile stores.
        /// </summary>
        public List<string> UserSelectedInterest
        {
            get;
            set;
        }

        public ProfileViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService, dialogService)
        {
            // Starts with today's date so the date field has a value before any profile is loaded.
            ProfileDetails = new ProfileUserModel { DateOfBirth = DateTime.Now };

            PickupImageCommand = new DelegateCommand(async () =>
            {
                await OnPickupImageCommandExecuted();
            });

            SubmitCommand = new DelegateCommand(async () =>
            {
                await OnSubmitCommandExecuted();
            });

            InterestCommand = new DelegateCommand<object>(async (param) =>
            {
                await OnInterestCommandExecuted(param);
            });

            // After a login, reloads the profile so the page shows the new user's data.
            MessagingCenter.Subscribe<LoginViewModel>(this, "Login", async (sender) =>
            {
                try
                {
                    if (ApplicationSettings.IsLoggedIn)
                        await LoadProfile();
                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                }
            });
            // An absolute Prism URI replaces the navigation stack, so after logout the user lands
            // on Home and cannot go back to this page.
            MessagingCenter.Subscribe<BurgerMenuViewModel>(this, "Logout", async (sender) =>
            {
                try
                {
                    if (!ApplicationSettings.IsLoggedIn)
                    {
                        await _navigationService.NavigateAsync("/Navigation/Home");
                    }
                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                }
            });
        }

        /// <summary>
        /// ShouldRestoreState is cleared before the await, so the profile is loaded once and later
        /// navigations to the page keep the data already on screen.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("EditProfile_Label");
            if (ShouldRestoreState)
            {
                ShouldRestoreState = false;
                await LoadProfile();
            }
        }

        /// <summary>
        /// Country list and interest tree are loaded before the profile because the mapping of the
        /// stored CountryID to an index and the drawing of checked interests both need them. Any
        /// exception closes the loading popup and is shown through ErrorMessage.
        /// </summary>
        async Task LoadProfile()
        {
            try
            {
                // A load or submit already in progress makes this call do nothing.
                if (!IsBusy)
                {
                    if (!ApplicationSettings.IsLoggedIn)
                    {
                        await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Warning"), TranslateExtension.GetValue("UserNotLoggedIn_Message"), TranslateExtension.GetValue("OK"));
                        return;
                    }

                    await App.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), false);

                    IsBusy = true;
                    ErrorMessage = string.Empty;

                    // GetCountry is replaced, not cleared, so the picker gets a new source; a null
                    // list leaves it empty.
                    Country = await ApplicationSettings.CountryList();
                    GetCountry = new ObservableCollection<string>();
                    if (Country != null)
                    {
                        foreach (CountryModel item in Country)
                        {
                            GetCountry.Add(item.Text);
                        }
                    }
                    // GetCountry is an auto-property with no change notification, so the binding
                    // only sees the new collection through this explicit raise.
                    RaisePropertyChanged(nameof(GetCountry));
                    Interest = await ApplicationSettings.Interest();

                    var response = await SharePointConnector.GetProfileDetails(new BaseRequest { UserID = ApplicationSettings.LoginID });
                    // The popup is closed as soon as the request returns, so the branches below
                    // need not close it.
                    await App.Current.MainPage.Navigation.PopPopupAsync(false);
                    if (response != null && string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        ProfileDetails = response;
                        if (ProfileDetails.ProfilePicture != null)
                        {
                            // The factory opens a fresh MemoryStream over the stored bytes each
                            // time the image asks for one, so the image can be read more than
                            // once.
                            LocalPicture = ImageSource.FromStream(() =>
                            {
                                return new MemoryStream(ProfileDetails.ProfilePicture);
                            });
                        }
                        // DateTime.MinValue is the value of an unset date; it is replaced with
                        // today so the date field does not open on year 1. response and
                        // ProfileDetails are the same object here.
                        if(response.DateOfBirth==DateTime.MinValue)
                        {
                            response.DateOfBirth = DateTime.Now;
                        }
                        if (!string.IsNullOrEmpty(response.Gender))
                        {
                            // Only a case-insensitive match with "Male" gives 0; any other
                            // non-empty value gives 1. For example "male" gives 0, and "Female" or
                            // "Other" gives 1.
                            SelectedGender = string.Compare(response.Gender, "Male", System.StringComparison.CurrentCultureIgnoreCase) == 0 ? 0 : 1;
                        }
                        else
                        {
                            SelectedGender = -1;
                        }
                        if (Country != null)
                        {
                            if (response.CountryID != 0)
                            {
                                // A stored CountryID that is not in the list gives -1, as if none
                                // were picked, and the CountryID is kept on submit.
                                SelectedCountry = Country.IndexOf(Country.FirstOrDefault(x => x.CountryID == response.CountryID));
                            }
                            else
                            {
                                SelectedCountry = -1;
                            }
                            // The picker was bound before the countries were loaded and shows none,
                            // so the index is raised even when it is unchanged.
                            RaisePropertyChanged(nameof(SelectedCountry));
                        }
                        if(string.IsNullOrEmpty(ProfileDetails.Interests))
                        {
                            UserSelectedInterest = new List<string>();
                        }
                        else
                        {
                            // For example "3,17" becomes ["3","17"], and these strings are matched
                            // against each InterestID.ToString() when the checkboxes are drawn.
                            UserSelectedInterest = ProfileDetails.Interests.Split(',').ToList();
                        }
                        // Must run after UserSelectedInterest is set, because AddCheckBoxLabel
                        // reads it to decide which boxes start checked.
                        PrepareInterest();
                    }
                    else
                    {
                        // A null response, or one that has an error message, leaves ProfileDetails
                        // as it was.
                        if (response != null && !string.IsNullOrEmpty(response.ErrorMessage))
                            ErrorMessage = response.ErrorMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                await App.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }
            finally
            {
                // Runs on every path, including the early return when the user is not logged in,
                // so IsBusy never stays set.
                IsBusy = false;
            }
        }

        public DelegateCommand<object> InterestCommand { get; }
        /// <summary>
        /// Shows the command parameter in an alert; a parameter that is not a string gives a null
        /// message.
        /// </summary>
        async Task OnInterestCommandExecuted(object param)
        {
            await _dialogService.DisplayAlertAsync("Item", param as string, "ok");
        }

        public DelegateCommand PickupImageCommand { get; }
        /// <summary>
        /// Picks an image through the platform IPicturePicker service; a null stream, meaning
        /// nothing was picked, leaves the current picture unchanged.
        /// </summary>
        async Task OnPickupImageCommandExecuted()
        {
            try
            {
                var stream = await DependencyService.Get<IPicturePicker>().GetImageStreamAsync();
                if (stream != null)
                {
                    // The bytes are copied out before the stream is disposed, so the picture no
                    // longer depends on the picker's stream.
                    ProfileDetails.ProfilePicture = stream.GetByteFromStream();
                    stream.Dispose();
                    // Marks on the model that the picture was replaced by the user.
                    ProfileDetails.ProfilePictureChanged = true;
                    LocalPicture = ImageSource.FromStream(() =>
                    {
                        // A new stream is made from the byte array on each request, for the same
                        // reason as in LoadProfile.
                        return ProfileDetails.ProfilePicture.GetStreamFromByte();
                    });
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        public DelegateCommand SubmitCommand { get; }
        /// <summary>
        /// IsBusy is set before validation, so a failed validation also passes through finally and
        /// clears it.
        /// </summary>
        async Task OnSubmitCommandExecuted()
        {
            try
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    if (!Validate())
                        return;

                    await App.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), false);

                    // The LoginID comes from the stored login, not from the loaded model.
                    ProfileDetails.LoginID = ApplicationSettings.LoginID;
                    // Index -1, where no gender was picked, keeps the gender loaded from the backend.
                    ProfileDetails.Gender = SelectedGender == -1 ? ProfileDetails.Gender : SelectedGender == 0 ? "Male" : "Female";
                    // For example SelectedCountry 2 sends Country[2].CountryID; -1 keeps the
                    // CountryID that was loaded.
                    if (SelectedCountry != -1 && Country != null)
                    {
                        ProfileDetails.CountryID = Country[SelectedCountry].CountryID;
                    }

                    // ["3","17"] becomes "3,17"; an empty or null list clears the stored interests
                    // with an empty string.
                    if (UserSelectedInterest != null && UserSelectedInterest.Any())
                    {
                        ProfileDetails.Interests = string.Join(",", UserSelectedInterest);
                    }
                    else
                    {
                        ProfileDetails.Interests = string.Empty;
                    }

                    var response = await SharePointConnector.UpdateProfile(ProfileDetails);
                    // On success and on failure, the loading popup is closed before anything else
                    // is shown.
                    if (response.Success)
                    {
                        await App.Current.MainPage.Navigation.PopPopupAsync(false);
                        await _dialogService.DisplayAlertAsync(TranslateExtension.GetValue("Success"), TranslateExtension.GetValue("ProfileSuccess_Message"), TranslateExtension.GetValue("OK"));

                        // Refreshes the side menu with the saved first name and picture.
                        await App.Current.BurgerMenuViewModelSingleton.LoginActionBurgerMenuRefresh(ProfileDetails.FirstName, ProfileDetails.ProfilePicture);
                    }
                    else
                    {
                        await App.Current.MainPage.Navigation.PopPopupAsync(false);
                        ErrorMessage = response.ErrorMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                await App.Current.MainPage.Navigation.PopPopupAsync(false);
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Only the first name is checked; the result also sets IsInvalidFirstName for the view.
        /// </summary>
        bool Validate()
        {
            bool isValid = true;
            if (!ProfileDetails.FirstName.IsValidFirstName())
            {
                isValid = false;
            }
            IsInvalidFirstName = !isValid;
            return isValid;
        }

        /// <summary>
        /// Draws the interest tree, up to four levels deep, into "stkInterest". Each item with
        /// children becomes a tap-to-expand header with a hidden child panel under it; each item
        /// without children becomes a checkbox. Errors go to ErrorMessage and leave the layout as
        /// far as it was built.
        /// </summary>
        void PrepareInterest()
        {
            try
            {
                var items = Interest.ChildInterest;
                if (InterestPage != null && items != null)
                {
                    var stkInterest = InterestPage.FindByName<StackLayout>("stkInterest");
                    stkInterest.HorizontalOptions = HorizontalOptions;
                    // The layout is built anew on each load, so its checkboxes follow the user's
                    // interests just loaded and repeated loads do not add duplicate rows.
                    stkInterest.Children.Clear();

                    foreach (var itemLvl1 in items)
                    {
                        if (itemLvl1.ChildInterest != null && itemLvl1.ChildInterest.Any())
                        {
                            // The child panel starts hidden and is indented by 20 on the leading
                            // side, which is the right side when ApplicationSettings.RTL is set
                            // and the left side otherwise.
                            var childPanelLvl1 = new StackLayout { Margin = (ApplicationSettings.RTL) ? new Thickness(0, 0, 20, 0) : new Thickness(20, 0, 0, 0), IsVisible = false, HorizontalOptions = HorizontalOptions };
                            AddTextLabel(itemLvl1, stkInterest, childPanelLvl1);

                            // AddTextLabel has already added the header to the same parent, so the
                            // panel sits directly under its own header.
                            stkInterest.Children.Add(childPanelLvl1);
                            foreach (var itemLvl2 in itemLvl1.ChildInterest)
                            {
                                if (itemLvl2.ChildInterest != null && itemLvl2.ChildInterest.Any())
                                {
                                    var childPanelLvl2 = new StackLayout { Margin = (ApplicationSettings.RTL) ? new Thickness(0, 0, 20, 0) : new Thickness(20, 0, 0, 0), IsVisible = false, HorizontalOptions = HorizontalOptions };
                                    AddTextLabel(itemLvl2, childPanelLvl1, childPanelLvl2);

                                    childPanelLvl1.Children.Add(childPanelLvl2);
                                    foreach (var itemLvl3 in itemLvl2.ChildInterest)
                                    {
                                        if (itemLvl3.ChildInterest != null && itemLvl3.ChildInterest.Any())
                                        {
                                            var childPanelLvl3 = new StackLayout { Margin = (ApplicationSettings.RTL) ? new Thickness(0, 0, 20, 0) : new Thickness(20, 0, 0, 0), IsVisible = false, HorizontalOptions = HorizontalOptions };

                                            AddTextLabel(itemLvl3, childPanelLvl2, childPanelLvl3);
                                            childPanelLvl2.Children.Add(childPanelLvl3);

                                            // Fourth-level items are always added as checkboxes;
                                            // their own children are not looked at.
                                            foreach (var itemLvl4 in itemLvl3.ChildInterest)
                                            {
                                                AddCheckBoxLabel(itemLvl4, childPanelLvl3);
                                            }
                                        }
                                        else
                                        {
                                            AddCheckBoxLabel(itemLvl3, childPanelLvl2);
                                        }
                                    }
                                }
                                else
                                {
                                    AddCheckBoxLabel(itemLvl2, childPanelLvl1);
                                }
                            }

                        }
                        else
                        {
                            // A top-level item with no children is drawn as a checkbox straight in
                            // "stkInterest".
                            AddCheckBoxLabel(itemLvl1, stkInterest);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Adds one checkbox row for a leaf interest and keeps UserSelectedInterest in step with
        /// it.
        /// </summary>
        void AddCheckBoxLabel(ProfileInterestModel item, StackLayout parent)
        {
            var displayGrp = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = HorizontalOptions };
            // The box starts checked when the item's InterestID, as a string, is already in
            // UserSelectedInterest.
            CustomCheckbox checkbox = new CustomCheckbox { Color = Color.Green, WidthRequest = 25, HeightRequest = 25, IsChecked = UserSelectedInterest.Any(x => x == item.InterestID.ToString()) };
            // The handler runs on each change of state: checking adds the ID only if it is
            // missing, and unchecking removes it only if it is present, so the list never holds an
            // ID twice.
            checkbox.Checked += (object sender, EventArgs e) =>
            {
                if (checkbox.IsChecked)
                {
                    if (UserSelectedInterest != null)
                    {
                        if (!UserSelectedInterest.Any(x => x == item.InterestID.ToString()))
                        {
                            UserSelectedInterest.Add(item.InterestID.ToString());
                        }
                    }
                }
                else
                {
                    if (UserSelectedInterest != null)
                    {
                        if (UserSelectedInterest.Any(x => x == item.InterestID.ToString()))
                        {
                            UserSelectedInterest.Remove(item.InterestID.ToString());
                        }
                    }
                }
            };
            var checkboxText = new Label { Text = item.Text, HorizontalOptions = HorizontalOptions, HorizontalTextAlignment = HorizontalTextAlignment };
            // In right-to-left layouts the label comes first, so the checkbox ends up on the
            // reading-start side.
            if (ApplicationSettings.RTL)
            {
                displayGrp.Children.Add(checkboxText);
                displayGrp.Children.Add(checkbox);
            }
            else
            {
                displayGrp.Children.Add(checkbox);
                displayGrp.Children.Add(checkboxText);
            }
            parent.Children.Add(displayGrp);
        }

        /// <summary>
        /// Adds a header row whose tap toggles the visibility of childPanel and switches the
        /// plus and minus icons. The open state is kept in item.IsSelected.
        /// </summary>
        void AddTextLabel(ProfileInterestModel item, StackLayout parent, StackLayout childPanel)
        {
                var displayGrp = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = HorizontalOptions };
                // The icon starts as plus to match the child panel, which is created hidden.
                var expandImage = new FFImageLoading.Forms.CachedImage { Source = "plus.png", WidthRequest = 20, HeightRequest = 20 };

                var checkboxText = new Label { Text = item.Text, HorizontalOptions = HorizontalOptions, HorizontalTextAlignment = HorizontalTextAlignment };

                displayGrp.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new DelegateCommand(() =>
                    {
                        if (childPanel != null)
                        {
                            if (!item.IsSelected)
                            {
                                childPanel.IsVisible = true;
                                item.IsSelected = true;
                                expandImage.Source = "minus.png";
                            }
                            else
                            {
                                childPanel.IsVisible = false;
                                item.IsSelected = false;
                                expandImage.Source = "plus.png";
                            }
                        }
                    })
                });

            // Same right-to-left ordering as in AddCheckBoxLabel, with the expand icon in place of
            // the checkbox.
            if(ApplicationSettings.RTL)
            {
                displayGrp.Children.Add(checkboxText);
                displayGrp.Children.Add(expandImage);
            }
            else
            {
                displayGrp.Children.Add(expandImage);
                displayGrp.Children.Add(checkboxText);
            }
            parent.Children.Add(displayGrp);
        }
    }
}
