/*
 * Drives the app's article screens end to end through the helpers inherited from AppTest, checking
 * what each screen holds against answers read straight from the server with Ask. Browse is the
 * shared path: it opens a sub-menu page, waits until its categories match the server's menu, taps
 * the first category, checks the list through Listed, then opens the first article and waits for
 * its details. OpenDisease reaches that path from the home page, and most tests then use the
 * details view model it returns to rate, comment, save favourites, export a PDF, keep offline
 * copies, share and switch night mode. Fresh accounts come from NewUser, each with a new random
 * address and the shared Password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using JALRIFEN.Linux;
using JALRIFEN.Service;
using JALRIFEN.SQLiteModel;
using JALRIFEN.ViewModels;
using JALRIFEN.Views;
using Rg.Plugins.Popup.Services;
using SharedModel.Request;
using SharedModel.Response;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Console;
using Xunit;

namespace JALRIFEN.Tests
{
    public class ArticleTests : AppTest
    {
        /// <summary>
        /// Shared by every account that NewUser registers, so later LogIn calls pass this same
        /// constant back.
        /// </summary>
        const string Password = "Pass#2026";

        /// <summary>
        /// Read again on each use, so every route built below carries the language in force at that
        /// moment.
        /// </summary>
        static string Lang => ApplicationSettings.CurrentLanguage;

        /// <summary>
        /// ToList copies Alerts first and the Any scan runs over that copy; the match is against
        /// the translated text, so it holds in whichever language is current.
        /// </summary>
        static bool Alerted(string key) => Alerts.ToList().Any(a => a.Message == TranslateExtension.GetValue(key));

        protected static async Task<string> NewUser()
        {
            // A GUID in "N" format is 32 hex digits with no dashes, so each call gives a new
            // address for a new account.
            var user = Guid.NewGuid().ToString("N") + "@example.com";
            // A failed registration stops the test here instead of surfacing later as a confusing
            // login failure.
            Assert.True((await Ask<BaseResponse>("/registeruser", new RegisterUserRequestModel { UserID = user, Password = Password })).Success);
            return user;
        }

        /// <summary>
        /// Returns the server's favourite IDs in the server's order; callers compare it with
        /// Assert.Equal, so that order is part of what they check.
        /// </summary>
        protected static async Task<List<int>> Favourites(string user) =>
            (await Ask<ArticleContainerModel>($"/{Lang}/getFaourite", new FavouriteRequestModel { UserID = user })).FavouriteList;

        // The list page shown holds the server's articles of the category, under its name
        static async Task<ArticleListBaseViewModel> Listed<T>(string route, ArticleMenuModel category) where T : Page
        {
            // The cast to the shared list base type lets one helper check whichever list page type
            // T names.
            var list = (ArticleListBaseViewModel)(await Opened<T>()).BindingContext;
            // The route is the list route plus the category ID: route "getAllDisease", language
            // "ar" and category 7 give "/ar/getAllDisease/7".
            var articles = (await Ask<ArticleContainerModel>($"/{Lang}/{route}/{category.ID}")).ArticleList;
            // With an empty server list the wait below would pass at once with nothing to compare,
            // so an empty answer fails here.
            Assert.NotEmpty(articles);
            // A matching count alone could be seen while the page is still busy, so IsBusy must
            // also be false before the IDs are compared in order.
            await Until(() => list.ArticleList.Count == articles.Count && !list.IsBusy);
            Assert.Equal(articles.Select(a => a.ID), list.ArticleList.Select(a => a.ID));
            Assert.Equal(category.MenuText, list.Title);
            return list;
        }

        // From the sub-menu page shown: the server's categories, the first one's list, its first article
        static async Task<ArticleDetailsBaseViewModel> Browse<TMenu, TList, TDetails>(string section) where TMenu : Page where TList : Page where TDetails : Page
        {
            var menu = (ArticleMenuBaseViewModel)(await Opened<TMenu>()).BindingContext;
            // Menu routes are "get" + section + "Menu", so "Disease" asks for "getDiseaseMenu".
            var categories = (await Ask<ArticleMenuContainerModel>($"/{Lang}/get{section}Menu")).ArticleMenuList;
            // The ?. lets the wait run while MenuList is still null; the count then has to reach
            // the server's.
            await Until(() => menu.MenuList?.Count == categories.Count);
            Assert.Equal(categories.Select(c => c.MenuText), menu.MenuList.Select(c => c.MenuText));
            // Tapping the first row must open the list page that Listed waits for next.
            Tap(nameof(menu.SelectedItemCommand), menu.MenuList[0]);
            // The list route is "getAll" + section, paired with the server's first category, whose
            // MenuText must become the list's title.
            var list = await Listed<TList>("getAll" + section, categories[0]);
            var article = list.ArticleList[0];
            Tap(nameof(list.ReadMoreCommand), article);
            var details = (ArticleDetailsBaseViewModel)(await Opened<TDetails>()).BindingContext;
            // Content stays null until the details arrive, so the wait needs it and IsBusy before
            // the ID is compared.
            await Until(() => details.ArticleDetails.Content != null && !details.IsBusy);
            Assert.Equal(article.ID, details.ArticleDetails.ID);
            Assert.Contains(article.Title, Screen());
            return details;
        }

        /// <summary>
        /// Each caller runs Start first, so the tap is made with the Home page shown.
        /// </summary>
        static Task<ArticleDetailsBaseViewModel> OpenDisease()
        {
            Tap(nameof(HomeViewModel.OpenAllDiseasePage));
            return Browse<DiseasesSubMenu, Diseases, DiseaseDetails>("Disease");
        }

        [Fact]
        public async Task DiseasesCategoryListArticle()
        {
            await Start();
            await OpenDisease();
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task HealthyLifestyleCategoryListArticleAndWomensHealthTile()
        {
            var home = await Start();
            Tap(nameof(home.OpenAllHealthTipsPage));
            await Browse<HealthyLifeSubMenu, HealthyLifestyle, HealthyLifestyleDetails>("HLStyle");
            // A second Start brings back a fresh Home, where the Application tab holds the women's
            // health tile.
            home = await Start();
            Tap(nameof(home.RefreshTabCommand), "Application");
            Tap(nameof(home.WomenHealthCommand));
            // The tile opens a HealthyLifestyle list, checked against the first women's health
            // category and its getAllHLStyle articles.
            await Listed<HealthyLifestyle>("getAllHLStyle", (await Ask<ArticleMenuContainerModel>($"/{Lang}/getWomenHealth")).ArticleMenuList[0]);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task DiagnosisFromTheMenu()
        {
            await Start();
            // The diagnosis pages are reached from the menu row, not from a home tab.
            await MenuRow("DiagnosisSubMenu");
            await Browse<DiagnosisSubMenu, Diagnosis, DiagnosisDetails>("Diagnosis");
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task RatingChangesTheAverage()
        {
            await Start();
            var user = await NewUser();
            await LogIn(user, Password, false);
            var details = await OpenDisease();
            var before = details.ArticleDetails.AverageRating;
            // The chosen stars differ from the current average (an average of 4.2 gives 1, 2.5
            // gives 5), so counting the new rating has to move the average.
            var stars = before >= 3 ? 1 : 5;
            Tap(nameof(details.UserRatingCommand), stars.ToString());
            await Until(() => details.ArticleDetails.AverageRating != before && !details.IsBusy);
            // The server's stored rating for this user must be the stars tapped, and its average
            // must match what the page now holds and shows.
            var rating = await Ask<ArticleModel>($"/{Lang}/getarticlerating", new ArticleRequestModel { Id = details.ArticleDetails.ID, UserID = user });
            Assert.Equal(stars, rating.UserRating);
            Assert.Equal(rating.AverageRating, details.ArticleDetails.AverageRating);
            Assert.Contains($"({rating.AverageRatingFormattedText})", Screen());
        }

        [Fact]
        public async Task CommentIsKeptByTheServer()
        {
            await Start();
            var user = await NewUser();
            var details = await OpenDisease();
            var id = details.ArticleDetails.ID;
            // The comment is put on the server before the user logs in, so finding "earlier" in
            // the editor shows that logging in brought it.
            await Ask<ArticleModel>($"/{Lang}/updatecomment", new ArticleCommentsModel { Id = id, UserID = user, Comments = "earlier" });
            // No one is logged in yet, so asking to edit opens Login first.
            Tap(nameof(details.ShowEditCommentCommand));
            await Opened<Login>();
            // The login handler ends by refreshing the favourite icon; typing before that races its rebinding
            var handled = false;
            // The |= keeps the flag set once a matching notification has arrived, whatever comes
            // after it.
            details.PropertyChanged += (sender, e) => handled |= e.PropertyName == nameof(details.FavouriteImage) && details.ArticleDetails.Comments == "earlier";
            await LogIn(user, Password, false);
            // Tapped again after the login, the command now opens the editor.
            Tap(nameof(details.ShowEditCommentCommand));
            // Single requires exactly one editor, one comment icon and one Editor inside it on the
            // page.
            var editor = Tree(Page).OfType<CommentsEditorControl>().Single();
            var icon = Tree(Page).OfType<CommentsControl>().Single();
            var text = Tree(editor).OfType<Editor>().Single();
            // Logging in on the article brings the user's earlier comment
            await Until(() => text.Text == "earlier" && handled);
            Assert.True(editor.IsVisible);
            Assert.False(icon.IsVisible);
            // Setting Text plays the user's typing; submitting has to hide the editor and bring
            // the icon back.
            text.Text = "Clear and useful";
            Tap(nameof(details.SubmitCommentsCommand));
            await Until(() => icon.IsVisible && !details.IsBusy);
            Assert.False(editor.IsVisible);
            // The server now holds the new text in place of "earlier".
            Assert.Equal("Clear and useful", (await Ask<ArticleModel>($"/{Lang}/getarticlecomments", new ArticleRequestModel { Id = id, UserID = user })).Comments);
            // Logging out on the article drops the comment
            await MenuRow("LogoutCommand");
            await Until(() => string.IsNullOrEmpty(text.Text));
        }

        [Fact]
        public async Task FavouritesAddListLoadMoreOpenRemove()
        {
            await Start();
            var user = await NewUser();
            var ids = new List<int>();
            // Five routes give more than ten IDs, more than the first page of favourites, which
            // the Take(10) checks below expect to hold ten.
            foreach (var route in new[] { "getHLStyle", "getIslamicHistory", "getIslamicScholars", "getIslamicMedicine", "getIslamicHealthGuide" })
                ids.AddRange((await Ask<ArticleContainerModel>($"/{Lang}/{route}")).ArticleList.Select(a => a.ID));
            Assert.True(ids.Count > 10);
            // Added one by one in this order, which the server's list must keep.
            foreach (var id in ids)
                await Ask<BaseResponse>($"/{Lang}/addfavourite", new BaseRequest { UserID = user, Id = id });
            await LogIn(user, Password, false);
            var details = await OpenDisease();
            var article = details.ArticleDetails.ID;
            Tap(nameof(details.SaveFavouriteCommand));
            await Until(() => Alerted("FavouriteSuccess_Message"));
            // The article saved through the app goes last, so the server's list must equal the IDs
            // in the order added.
            ids.Add(article);
            Assert.Equal(ids, await Favourites(user));

            await MenuRow("Favourites");
            var favourites = (FavouritesViewModel)(await Opened<Favourites>()).BindingContext;
            // Only the first ten show before LoadMore; after it the whole list shows, in the same
            // order.
            Assert.Equal(ids.Take(10), favourites.ArticleList.Select(a => a.ID));
            Tap(nameof(favourites.LoadMoreCommand));
            await Until(() => favourites.ArticleList.Count == ids.Count && !favourites.IsBusy);
            Assert.Equal(ids, favourites.ArticleList.Select(a => a.ID));

            // The last entry is the article saved through the app, so its details page must offer
            // delete and not add.
            Tap(nameof(favourites.ReadMoreCommand), favourites.ArticleList.Last());
            var favourite = (FavouritesDetailsViewModel)(await Opened<FavouritesDetails>()).BindingContext;
            await Until(() => favourite.ArticleDetails.ID == article && !favourite.IsBusy);
            Assert.True(favourite.VisibleDelFav && !favourite.VisibleAddFav);
            Tap(nameof(favourite.DeleteFavouriteCommand));
            // Deleting returns to the Favourites list, which reloads with the success alert.
            await Opened<Favourites>();
            await Until(() => Alerted("FavouriteDeleteSuccess_Message") && !favourites.IsBusy);
            // Removing the last favourite leaves the first ten the same, so the reloaded page
            // shows those ten again.
            Assert.Equal(ids.Take(10), favourites.ArticleList.Select(a => a.ID));
            Assert.DoesNotContain(article, await Favourites(user));
        }

        [Fact]
        public async Task AFavouriteWithoutTheFavouriteListShowsTheError()
        {
            // A remembered account that the server does not know gets no favourite list
            await Start();
            // The remembered credential belongs to an account the server does not know, and the
            // second Start takes it as logged in.
            await new LoginRememberService().AddCredential(new CredentialTable { UserID = "gone@example.com", Password = "hash" });
            await Start();
            var details = await OpenDisease();
            // Alerts are counted first, so the wait below looks for a new alert and not for
            // earlier ones.
            var alerts = Alerts.Count;
            Tap(nameof(details.SaveFavouriteCommand));

            await Until(() => Alerts.Count > alerts && !details.IsBusy);
            Assert.Equal(TranslateExtension.GetValue("Error"), Alerts.Last().Title);
            // After the error no popup is left open and the details page stays shown.
            Assert.Empty(PopupNavigation.PopupStack);
            Assert.IsType<DiseaseDetails>(Page);
        }

        [Fact]
        public async Task SavedAsPdfInTheDataFolder()
        {
            await Start();
            var details = await OpenDisease();
            Tap(nameof(details.SavePDFCommand), details.ArticleDetails);
            // The PDF is named after the article ID in the data folder, e.g. ID 42 gives "42.pdf".
            var file = Path.Combine(DataFolder, details.ArticleDetails.ID + ".pdf");
            // The success message starts with the translated text and also names the file's path.
            await Until(() => Alerts.ToList().Any(a => a.Message.StartsWith(TranslateExtension.GetValue("PDFSuccess_Message")) && a.Message.Contains(file)));
            // "%PDF" is the header every PDF file starts with.
            Assert.StartsWith("%PDF", File.ReadAllText(file));
        }

        [Fact]
        public async Task OfflineCopySaveOverwriteListOpenDelete()
        {
            await Start();
            var user = await NewUser();
            await LogIn(user, Password, false);
            var details = await OpenDisease();
            var article = details.ArticleDetails;
            // Another user of this phone saved the same article before
            await new OfflineArticleService().AddArticle(new ArticleTable { PageID = article.PageID, UserID = "other@example.com", Language = Lang, Title = "other" });
            Tap(nameof(details.SaveOfflineCommand));
            await Until(() => Alerted("OfflineSuccess_Message") && !details.IsBusy);
            Tap(nameof(details.SaveOfflineCommand));
            // The second save prompts to overwrite and then succeeds again, giving two success
            // alerts.
            await Until(() => Alerts.ToList().Count(a => a.Message == TranslateExtension.GetValue("OfflineSuccess_Message")) == 2 && !details.IsBusy);
            // Single requires exactly one overwrite prompt, so the first save did not prompt for
            // the other user's copy; the prompt must offer both accept and cancel.
            var overwrite = Alerts.Single(a => a.Message == TranslateExtension.GetValue("OfflineArticleOverrite_Message"));
            Assert.NotNull(overwrite.Accept);
            Assert.NotNull(overwrite.Cancel);

            // The next start, logged out: the list asks for a login, then shows the copy
            await Start();
            await MenuRow("OfflineArticle");
            var offline = (OfflineArticleViewModel)(await Opened<OfflineArticle>()).BindingContext;
            // Opening the list while logged out raises the not-logged-in alert before any copy is
            // listed.
            Assert.True(Alerted("UserNotLoginOffline"));
            await LogIn(user, Password, false);
            await Until(() => offline.ArticleList.Any() && !offline.IsBusy);
            Assert.Equal(article.ID, offline.ArticleList.Single().ID);
            // No delete has happened yet, so its alert must not be there.
            Assert.False(Alerted("OfflineDeleteSuccess_Message"));

            Tap(nameof(offline.ReadMoreCommand), offline.ArticleList[0]);
            var copy = (OfflineArticleDetailsViewModel)(await Opened<OfflineArticleDetails>()).BindingContext;
            await Until(() => Screen().Contains(article.Title));
            // Deleting from the copy's page asks first, returns to the list and reports success.
            Tap(nameof(copy.DeleteCommand));
            await Opened<OfflineArticle>();
            await Until(() => Alerted("OfflineDeleteSuccess_Message") && !offline.IsBusy);
            Assert.True(Alerted("OfflineArticleDelete_Message"));
            Assert.Empty(offline.ArticleList);
            // Only this user's copy is gone; the other user's copy of the same page stays.
            Assert.Equal(0, new OfflineArticleService().GetArticleCount(user));
            Assert.Equal(1, new OfflineArticleService().GetArticleCount("other@example.com"));
        }

        [Fact]
        public async Task SharePopupOpensFacebookTwitterAndCopiesTheLink()
        {
            await Start();
            var details = await OpenDisease();
            // The link to be shared is the article's ShortURL as the server gives it.
            var link = (await Ask<ArticleModel>($"/{Lang}/getarticledetails", new ArticleRequestModel { Id = details.ArticleDetails.ID })).ShortURL;
            // Opens the share popup and returns the top popup once a SocialShareControl is on the
            // stack.
            async Task<Page> Share()
            {
                Tap(nameof(details.SocialShareCommand));
                await Until(() => PopupNavigation.PopupStack.OfType<SocialShareControl>().Any());
                return PopupNavigation.PopupStack.Last();
            }
            // Each share command must close the popup and open a URI on the named host.
            foreach (var (command, host) in new[] { ("ShareinFaceBookCommand", "facebook.com"), ("ShareinTwitterCommand", "twitter.com") })
            {
                Tap(command, root: await Share());
                await Until(() => !PopupNavigation.PopupStack.Any());
                var uri = ConsolePlatform.OpenedUris.Last();
                Assert.EndsWith(host, uri.Host);
                // The URI must end with "=" and the escaped link, so the link is the last value in
                // its query.
                Assert.EndsWith("=" + Uri.EscapeDataString(link), uri.OriginalString);
            }
            Tap("CopyLinkCommand", root: await Share());
            await Until(() => Alerted("CopyClipBoardSuccess_Message"));
            // The copied text must be the server's link exactly.
            Assert.Equal(link, CopyTextLinux.Text);
        }

        [Fact]
        public async Task NightModeChangesTheArticleColoursAndBack()
        {
            await Start();
            var details = await OpenDisease();
            // The article colour resources whose values night mode swaps.
            var keys = new[] { "ArticleBackgroundDefault", "ArticleBackground1", "ArticleOutlineColor", "ArticleLabelTextDefault", "ArticleLabelText1", "ArticleLabelText2", "ArticleLabelGray" };
            // Reads the resources again on each call, so each call shows the colours in force at
            // that moment.
            string[] Colours() => keys.Select(k => Application.Current.Resources[k].ToString()).ToArray();
            var background = Tree(Page).OfType<ScrollView>().First();
            var day = Colours();
            Tap(nameof(details.ChangeNightModeCommand));
            var night = Colours();
            // Zip pairs each key's day and night values, and every pair must differ.
            Assert.All(day.Zip(night), pair => Assert.NotEqual(pair.First, pair.Second));
            // The page's ScrollView takes its background from the first key,
            // ArticleBackgroundDefault.
            Assert.Equal(Color.FromHex(night[0]), background.BackgroundColor);
            Tap(nameof(details.ChangeNightModeCommand));
            // A second toggle must bring back every day value and the day background.
            Assert.Equal(day, Colours());
            Assert.Equal(Color.FromHex(day[0]), background.BackgroundColor);
        }

        [Fact]
        public async Task FavouritesStopAtAHundredAndOfflineCopiesAtThirty()
        {
            await Start();
            var user = await NewUser();
            // IDs 1 to 100 fill the user's favourites on the server before the app logs in.
            for (var id = 1; id <= 100; id++)
                await Ask<BaseResponse>($"/{Lang}/addfavourite", new BaseRequest { UserID = user, Id = id });
            await LogIn(user, Password, false);
            for (var id = 1; id <= 30; id++)
                await new OfflineArticleService().AddArticle(new ArticleTable { UserID = user, Language = Lang, PageID = id.ToString(), Title = "saved" });
            var details = await OpenDisease();
            Tap(nameof(details.SaveFavouriteCommand));
            // Saving one more favourite shows the full message and the server count stays at 100.
            await Until(() => Alerted("FavouriteFull_Message") && !details.IsBusy);
            Assert.Equal(100, (await Favourites(user)).Count);
            Tap(nameof(details.SaveOfflineCommand));
            // Saving one more offline copy shows the full message and the local count stays at 30.
            await Until(() => Alerted("OfflineFull_Message") && !details.IsBusy);
            Assert.Equal(30, new OfflineArticleService().GetArticleCount(user));
        }
    }
}
