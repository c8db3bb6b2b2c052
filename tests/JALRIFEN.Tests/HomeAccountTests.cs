/*
 * Exercises the home tabs, burger menu, language switch and account flows (register, login,
 * remember-me, logout, profile) through AppTest's helpers, comparing what the app shows with
 * answers read straight from the server. Titles, ServerProfile and Text are the shared lookups:
 * titles from a raw JSON answer, a user's stored profile, and translated strings, so assertions
 * use the same words the app renders. Menu reads the burger menu view model held by App.Current,
 * whose bottom row and welcome text show the login state. Several tests call Start again mid-test
 * to check what the next start keeps from saved settings and credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Controls;
using JALRIFEN.Helpers;
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using JALRIFEN.Service;
using JALRIFEN.SQLiteModel;
using JALRIFEN.ViewModels;
using JALRIFEN.Views;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using SharedModel.Response;
using Xamarin.Forms;
using Xunit;

namespace JALRIFEN.Tests
{
    public class HomeAccountTests : AppTest
    {
        /// <summary>
        /// Tests log in with this account using "Sara#2026", so the server has to know it already.
        /// </summary>
        const string Sara = "sara@example.com";

        // The titles in the lists of a server answer.
        static async Task<List<string>> Titles(string path, object body = null)
        {
            // "$.*[*].Title" takes the Title of each element under each top-level value:
            // {"NewsList":[{"Title":"A"},{"Title":"B"}]} gives ["A","B"].
            return (await Ask<JObject>(path, body)).SelectTokens("$.*[*].Title").Select(t => (string)t).ToList();
        }

        /// <summary>
        /// The body is an anonymous object carrying only the UserID; the answer's Success and
        /// fields show what the server stored.
        /// </summary>
        static Task<ProfileUserModel> ServerProfile(string email) => Ask<ProfileUserModel>("/getprofile", new { UserID = email });

        /// <summary>
        /// Read again on each use, so it follows whatever menu view model App.Current holds at that
        /// moment.
        /// </summary>
        static BurgerMenuViewModel Menu => App.Current.BurgerMenuViewModelSingleton;

        static string Text(string key) => TranslateExtension.GetValue(key);

        [Fact]
        public async Task HomeTabsShowTheirContentAndANewsItemOpensItsDetails()
        {
            var home = await Start();
            // Read once, so the events month and the year text below come from the same moment.
            var now = DateTime.Now;
            var tabs = new Dictionary<string, List<string>>
            {
                ["News"] = await Titles("/ar/getnews"),
                ["HealthTips"] = await Titles("/ar/getHLStyle"),
                ["Disease"] = await Titles("/ar/getDisease"),
                // This month's events (there may be none) under the year buttons
                ["Events"] = (await Titles("/ar/getevents", new { StartDateTime = new DateTime(now.Year, now.Month, 1) })).Append(now.Year.ToString()).ToList(),
                ["Application"] = new[] { "SymptomChecker_Menu", "WomenHealth_Menu", "ThreeDQuiz_Menu", "ThreeDAnatomy_App", "CardioVascular_App", "BMI_App" }.Select(Text).ToList(),
            };
            // Each tab must show all its expected texts once the page is idle, and none of the
            // other article tabs' first titles; those three lists need at least one title each.
            foreach (var tab in tabs)
            {
                Tap(nameof(home.RefreshTabCommand), tab.Key);
                await Until(() => !home.IsBusy && tab.Value.All(Screen().Contains));
                foreach (var other in new[] { "News", "HealthTips", "Disease" }.Where(t => t != tab.Key))
                    Assert.DoesNotContain(tabs[other][0], Screen());
            }

            Tap(nameof(home.RefreshTabCommand), "News");
            await Until(() => home.NewsList.Any() && !home.IsBusy);
            // The item opened is taken from the list the News tab shows.
            var news = home.NewsList[1];
            Tap(nameof(home.ReadMoreCommand), news);
            var details = (NewsDetailsViewModel)(await Opened<NewsDetails>()).BindingContext;
            // The ?. lets the wait run while NewsDetails is still null.
            await Until(() => details.NewsDetails?.ID == news.ID);
            Assert.Contains(news.Title, Screen());
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task MenuEntryOpensItsPageAndTheMenuOpensAgain()
        {
            await Start();
            // The returned popup is passed as the root for the tap below, so the command is found
            // inside the open menu.
            var popup = await OpenMenu();
            Assert.True(App.Current.HasMenuOpen);
            // Single requires exactly one middle row that navigates to AboutUs.
            var row = Menu.BurgerMiddleMenuList.Single(m => m.NavigateParameter == "AboutUs");
            Tap(nameof(Menu.MenuNavigateCommand), row, popup);

            await Opened<AboutUs>();
            Assert.Contains(Text("AboutUs_Title"), Screen());
            // Navigating closes the menu, and the next OpenMenu builds a new popup rather than
            // showing the old one.
            Assert.Empty(PopupNavigation.PopupStack);
            Assert.False(App.Current.HasMenuOpen);
            Assert.NotSame(popup, await OpenMenu());
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task EnglishChosenInSettingsShowsHomeInEnglishAndIsKept()
        {
            var arabicHome = await Start();
            // Read while Arabic is current, so it can be compared after the switch.
            var arabicTitle = Text("Home_Title");
            var englishNews = (await Titles("/en/getnews"))[0];
            // AboutUs and Settings are opened in turn, leaving pages behind Home that the switch
            // must drop.
            await MenuRow("AboutUs");
            await MenuRow("Settings");
            await Opened<Settings>();
            // The command is given the string "false"; the waits below expect English afterwards.
            Tap(nameof(SettingsViewModel.LanguageChangeCommand), "false");

            // A new Home has to be shown whose top news is the server's first English item.
            await Until(() => Page is Home && ViewModel<HomeViewModel>().TopNews?.Title == englishNews && !ViewModel<HomeViewModel>().IsBusy);
            Assert.NotEqual(arabicTitle, Text("Home_Title"));
            Assert.Contains(Text("Home_Title"), Screen());
            Assert.Contains(englishNews, Screen());
            Assert.Equal(Text("Home_Menu"), Menu.BurgerTopMenuList[0].MenuName);
            // One Home, the new one, whose menu opens pages; back from it leaves the app
            var englishHome = Page;
            Assert.NotSame(arabicHome, englishHome.BindingContext);
            Assert.Same(englishHome, App.Current.MainPage.Navigation.NavigationStack.Single());
            await MenuRow("AboutUs");
            await Opened<AboutUs>();
            // Back from AboutUs is handled and returns to the English Home; back on Home is not
            // handled and the page stays.
            Assert.True(LinuxPlatform.BackButtonPressed());
            await Until(() => Page == englishHome);
            Assert.False(LinuxPlatform.BackButtonPressed());
            Assert.Same(englishHome, Page);

            // The next start still shows English, so the choice was saved.
            var home = await Start();
            Assert.Equal(englishNews, home.TopNews.Title);
            Assert.Contains(Text("Home_Title"), Screen());
            Assert.True(home.IsEnglish);
        }

        [Fact]
        public async Task RegisterRefusesABadEmailThenRegistersAndLogsIn()
        {
            await Start();
            var login = await LogIn();
            Tap(nameof(login.RegisterCommand));
            var register = (RegisterViewModel)(await Opened<Register>()).BindingContext;
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            register.UserID = "no-email";
            register.Password = register.ConfirmPassword = "Secret#1";
            // The bad address is refused at once: the message is set and shown, and no wait is
            // needed.
            Tap(nameof(register.SubmitCommand));
            Assert.Equal(Text("InvalidUserEmail"), register.ValidationErrorMessage);
            Assert.Contains(register.ValidationErrorMessage, Screen());
            Assert.IsType<Register>(Page);

            register.UserID = email;
            // Changing UserID clears the message straight away, before any new submit.
            Assert.Equal("", register.ValidationErrorMessage);
            Tap(nameof(register.SubmitCommand));
            // A successful register both logs in and returns to Home, and the server then knows
            // the account.
            await Until(() => Page is Home && ApplicationSettings.IsLoggedIn);
            Assert.Contains(Alerts, a => a.Message == Text("RegisterSuccess_Message"));
            Assert.True((await ServerProfile(email)).Success);
            Assert.Equal(email, ApplicationSettings.LoginID);
            // The last bottom menu row switches to logout once someone is logged in.
            Assert.Equal("LogoutCommand", Menu.BurgerBottomMenuList.Last().NavigateParameter);
        }

        [Fact]
        public async Task LoginRefusesAWrongPasswordSendsAForgottenOneAndLogsIn()
        {
            await Start();
            var login = await LogIn();
            login.UserID = Sara;
            login.Password = "wrong";
            Tap(nameof(login.SubmitCommand));
            // The wrong password gives one error alert and leaves the user on Login, logged out.
            await Until(() => Alerts.Any());
            Assert.Equal(Text("Error"), Alerts[0].Title);
            Assert.False(ApplicationSettings.IsLoggedIn);
            Assert.IsType<Login>(Page);

            // The forgotten-password request uses the UserID set above and adds a second alert.
            Tap(nameof(login.ForgetLoginCommand));
            await Until(() => Alerts.Count == 2);
            Assert.Equal(Text("ForgetPassword_Success"), Alerts[1].Message);

            login.Password = "Sara#2026";
            login.IsRememberMe = false;
            Tap(nameof(login.SubmitCommand));
            await Until(() => Page is Home && ApplicationSettings.IsLoggedIn);
            var name = (await ServerProfile(Sara)).FirstName;
            // The menu greets with the translated label, a space and the first name the server
            // stores.
            Assert.Equal(Text("Welcome_Label") + " " + name, Menu.Welcome_Label);
            Assert.Contains(Menu.Welcome_Label, Screen(await OpenMenu()));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task RememberMeDecidesWhetherTheNextStartIsLoggedIn(bool remember)
        {
            await Start();
            await LogIn(Sara, "Sara#2026", remember);
            // A remembered credential keeps a hash of the password, not the password
            var saved = await new LoginRememberService().GetCredential();
            // A remembered login stores a credential with a non-empty password unlike the one
            // typed; without remember-me none is stored.
            Assert.True(remember ? saved.Password.Length > 0 && saved.Password != "Sara#2026" : saved == null);

            // The next start is logged in only when the credential was remembered, and the last
            // menu row follows.
            await Start();
            Assert.Equal(remember, ApplicationSettings.IsLoggedIn);
            Assert.Equal(remember ? "LogoutCommand" : "LoginCommand", Menu.BurgerBottomMenuList.Last().NavigateParameter);
            if (remember)
            {
                var name = (await ServerProfile(Sara)).FirstName;
                // The menu shows the server's first name after the start once it has loaded.
                await Until(() => Menu.UserName == name);
            }
        }

        [Fact]
        public async Task ARememberedAccountTheServerDoesNotKnowIsGreetedWithItsSavedName()
        {
            await Start();
            // The saved first name is the only source of a name for an account the server does not
            // know.
            await new LoginRememberService().AddCredential(new CredentialTable { UserID = "gone@example.com", Password = "hash", UserFirstName = "Huda" });

            await Start();
            Assert.True(ApplicationSettings.IsLoggedIn);
            await Until(() => Menu.UserName == "Huda");
        }

        [Fact]
        public async Task ALoginWhoseCredentialCannotBeSavedShowsTheError()
        {
            await Start();
            // Dropping the credential table makes saving the login fail; ExecuteScalar runs the
            // statement.
            DependencyService.Get<ISQLite>().GetConnection().CreateCommand("DROP TABLE CredentialTable").ExecuteScalar<string>();
            await LogIn();
            var login = ViewModel<LoginViewModel>();
            login.UserID = Sara;
            login.Password = "Sara#2026";
            Tap(nameof(login.SubmitCommand));

            await Until(() => Alerts.Any());
            // Exactly one alert, an error, with no popup left and Login still shown.
            Assert.Equal(Text("Error"), Alerts.Single().Title);
            Assert.Empty(PopupNavigation.PopupStack);
            Assert.IsType<Login>(Page);
        }

        [Fact]
        public async Task LogoutFromTheMenuLogsOut()
        {
            await Start();
            await LogIn(Sara, "Sara#2026");
            await MenuRow("LogoutCommand");

            await Until(() => Alerts.Any());
            // Logging out gives exactly one alert, the logout message.
            Assert.Equal(Text("LogoutSuccess_Message"), Alerts.Single().Message);
            Assert.False(ApplicationSettings.IsLoggedIn);
            Assert.Equal("LoginCommand", Menu.BurgerBottomMenuList.Last().NavigateParameter);
            // The welcome text is emptied and the menu opens as its anonymous Arabic variant.
            Assert.Equal("", Menu.Welcome_Label);
            Assert.IsType<BurgerMenuArabicAnonymous>(await OpenMenu());
            // A new start after the logout stays logged out.
            await Start();
            Assert.False(ApplicationSettings.IsLoggedIn);
        }

        [Fact]
        public async Task AfterALogoutOnProfileFavouritesOrAFavouriteTheMenuRowsOpenTheirPages()
        {
            // Each pass logs in, opens one account page with AboutUs beneath it, then logs out
            // from there.
            foreach (var account in new[] { "Profile", "Favourites", "FavouritesDetails" })
            {
                await Start();
                await LogIn(Sara, "Sara#2026");
                await MenuRow("AboutUs");
                await Opened<AboutUs>();
                if (account == "Profile")
                    Tap(nameof(Menu.NavigateCommand), "Profile", await OpenMenu());
                else
                    await MenuRow("Favourites");
                if (account == "FavouritesDetails")
                {
                    var favourites = (FavouritesViewModel)(await Opened<Favourites>()).BindingContext;
                    await Until(() => favourites.ArticleList.Any());
                    // The first favourite is opened, putting its details page on top of the
                    // Favourites list.
                    Tap(nameof(favourites.ReadMoreCommand), favourites.ArticleList[0]);
                }
                await Until(() => Page.GetType().Name == account && !ViewModel<BaseViewModel>().IsBusy);

                // Each open page of the account shows a new Home; the last one stays
                var homes = 0;
                App.Current.PropertyChanged += (sender, e) => homes += e.PropertyName == nameof(App.MainPage) ? 1 : 0;
                await MenuRow("LogoutCommand");
                // FavouritesDetails has the Favourites list beneath it, both account pages, so two
                // MainPage changes are expected there and one for the others.
                await Until(() => homes == (account == "FavouritesDetails" ? 2 : 1) && Page.BindingContext is HomeViewModel home && home.TopNews != null && !home.IsBusy);
                Assert.False(ApplicationSettings.IsLoggedIn);
                // The menu must still open AboutUs, Settings and Login after the logout, leaving
                // no broken navigation for the next pass.
                await MenuRow("AboutUs");
                await Opened<AboutUs>();
                await MenuRow("Settings");
                await Opened<Settings>();
                await LogIn();
            }
        }

        [Fact]
        public async Task ProfileEditsAreSavedToTheServerAndShownInTheMenu()
        {
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            // The account is registered directly on the server, so its profile starts with no
            // first name.
            await Ask<JObject>("/registeruser", new { UserID = email, Password = "Secret#1" });
            await Start();
            await LogIn(email, "Secret#1");
            Tap(nameof(Menu.NavigateCommand), "Profile", await OpenMenu());
            var page = await Opened<Profile>();
            var profile = (ProfileViewModel)page.BindingContext;

            profile.ProfileDetails.FirstName = "R2D2";
            Tap(nameof(profile.SubmitCommand));
            await Until(() => !profile.IsBusy);
            // "R2D2" is refused as a first name and nothing reaches the server.
            Assert.True(profile.IsInvalidFirstName);
            Assert.Null((await ServerProfile(email)).FirstName);

            // Saved with no gender picked, none is stored
            profile.ProfileDetails.FirstName = "Layla";
            Tap(nameof(profile.SubmitCommand));
            await Until(() => Menu.UserName == "Layla");
            Assert.Null((await ServerProfile(email)).Gender);

            // Gender index 0 is saved as "Male", as checked below.
            profile.SelectedGender = 0;
            var country = profile.Country.First();
            // The picker index is the position of the first country's Text in GetCountry.
            profile.SelectedCountry = profile.GetCountry.IndexOf(country.Text);
            var box = Tree(page.FindByName<StackLayout>("stkInterest")).OfType<CustomCheckbox>().First();
            box.IsChecked = true;
            // The checkbox's label sits beside it in the same StackLayout, and its text leads to
            // the interest's ID in the server's interest list.
            var interest = ((StackLayout)box.Parent).Children.OfType<Label>().Single().Text;
            var interestId = (string)(await Ask<JObject>("/ar/getallinterest")).Descendants().OfType<JObject>().First(o => (string)o["Text"] == interest)["InterestID"];
            var picture = Path.Combine(DataFolder, "me.jpg");
            File.WriteAllBytes(picture, new byte[] { 1, 2, 3, 4 });
            // The variable points the picture picker at the test file; finally clears it even when
            // the wait fails.
            Environment.SetEnvironmentVariable("JALRIFEN_PICTURE", picture);
            try
            {
                Tap(nameof(profile.PickupImageCommand));
                await Until(() => profile.ProfileDetails.ProfilePictureChanged);
            }
            finally
            {
                Environment.SetEnvironmentVariable("JALRIFEN_PICTURE", null);
            }
            Tap(nameof(profile.SubmitCommand));

            // Two success alerts are expected: one from the earlier "Layla" save and one from this
            // save.
            await Until(() => Alerts.Count(a => a.Message == Text("ProfileSuccess_Message")) == 2 && !profile.IsBusy);
            Assert.False(profile.IsInvalidFirstName);
            var saved = await ServerProfile(email);
            Assert.Equal("Layla", saved.FirstName);
            Assert.Equal("Male", saved.Gender);
            Assert.Equal(country.CountryID, saved.CountryID);
            // Interests are stored as comma-separated IDs and must include the ticked one.
            Assert.Contains(interestId, saved.Interests.Split(','));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, saved.ProfilePicture);
            Assert.Contains(Text("Welcome_Label") + " Layla", Screen(await OpenMenu()));

            // Opened again, the picker shows the saved country
            Tap(nameof(Menu.NavigateCommand), "Profile", PopupNavigation.PopupStack.Last());
            await Until(() => Page != page && ViewModel<ProfileViewModel>()?.ProfileDetails?.FirstName == "Layla" && !ViewModel<ProfileViewModel>().IsBusy);
            // The saved country was the first in the list, so the country picker must show index
            // 0.
            Assert.Equal(0, Tree(Page).OfType<Picker>().Single(p => p.ItemsSource == ViewModel<ProfileViewModel>().GetCountry).SelectedIndex);

            // A stored country that the list does not hold shows none, with the interests
            saved.CountryID = 99999;
            await Ask<BaseResponse>("/updateprofile", saved);
            // The alert count and the shown page are kept so the checks below can tell a new page
            // and any new alert.
            var alerts = Alerts.Count;
            var shown = Page;
            Tap(nameof(Menu.NavigateCommand), "Profile", await OpenMenu());
            await Until(() => Page != shown && ViewModel<ProfileViewModel>()?.ProfileDetails?.CountryID == 99999 && !ViewModel<ProfileViewModel>().IsBusy);
            // The unknown country leaves the picker at -1, while the interest boxes still load, no
            // loading popup is left and no alert is raised.
            Assert.Equal(-1, Tree(Page).OfType<Picker>().Single(p => p.ItemsSource == ViewModel<ProfileViewModel>().GetCountry).SelectedIndex);
            Assert.NotEmpty(Tree(Page.FindByName<StackLayout>("stkInterest")).OfType<CustomCheckbox>());
            Assert.Empty(PopupNavigation.PopupStack.OfType<LoadingPage>());
            Assert.Equal(alerts, Alerts.Count);
        }

        [Fact]
        public async Task RegisterPasswordRules()
        {
            await Start();
            var login = await LogIn();
            Tap(nameof(login.RegisterCommand));
            var register = (RegisterViewModel)(await Opened<Register>()).BindingContext;
            register.UserID = "new@example.com";
            // Checked in order: given, at least 7 characters with a special one (space and
            // backslash count), confirmation equal (with case).
            var rules = new (string Password, string Confirm, string Message)[]
            {
                ("", "", "InvalidPassword"),
                ("b#4567", "", "ValidPassword"),
                ("abcdefgh", "abcdefgh", "ValidPassword"),
                ("abcdef ", "abcdef ", null),
                ("abcdef!", "Abcdef!", "InvalidConfirmPassword"),
                ("abc\\def", "abc\\def", null),
            };
            // Each assignment revalidates at once, with no submit: "b#4567" has a special
            // character but only six characters, "abcdefgh" has eight but none special, and
            // "abcdef!" differs from "Abcdef!" only in case.
            foreach (var rule in rules)
            {
                register.Password = rule.Password;
                register.ConfirmPassword = rule.Confirm;
                Assert.Equal(rule.Message == null ? "" : Text(rule.Message), register.ValidationErrorMessage);
            }
        }
    }
}
