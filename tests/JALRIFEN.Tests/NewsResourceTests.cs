/*
 * Walks the news, events, search and reference screens and compares what they show with the
 * server's own answers. Each test starts the app and navigates by tapping view-model commands. It
 * then fetches the same endpoint with Ask and compares the shown lists with that answer, item by
 * item. Detail pages load after they appear, so the tests poll with Until before reading the
 * screen. Going back must return the same view-model instance, and most tests end by requiring
 * that no alert was raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Service;
using JALRIFEN.ViewModels;
using SharedModel.Request;
using SharedModel.Response;
using Xamarin.Forms;
using Xunit;

namespace JALRIFEN.Tests
{
    public class NewsResourceTests : AppTest
    {
        /// <summary>
        /// Opens a section of the more-resources submenu. It taps Home's command by name, then the
        /// submenu's NavigateCommand with the section name as parameter, and returns the view model
        /// of the page that follows.
        /// </summary>
        static async Task<T> MoreResource<T>(HomeViewModel home, string section) where T : BaseViewModel
        {
            Tap(nameof(home.OpenAllResourcesPage));
            var menu = await Shown<MoreResourcesSubMenuViewModel>();
            Tap(nameof(menu.NavigateCommand), section);
            return await Shown<T>();
        }

        // Menu → News and events → Events
        static async Task<EventsViewModel> Events()
        {
            await MenuRow("NewsEventsSubMenu");
            var menu = await Shown<NewsEventsSubMenuViewModel>();
            // The events row is found by its translated text, so First throws if no menu row reads
            // Events_Title in the current language.
            Tap(nameof(menu.SelectedItemCommand), menu.MenuList.First(m => m.MenuText == TranslateExtension.GetValue("Events_Title")));
            return await Shown<EventsViewModel>();
        }

        [Fact]
        public async Task NewsListDetailsAndBackKeepsOneList()
        {
            var home = await Start();
            var answer = await Ask<NewsContainerModel>("/ar/getAllNews");
            Tap(nameof(home.OpenAllNewsCommand));
            var list = await Shown<NewsViewModel>();
            Assert.Equal(answer.NewsList.Select(n => n.ID), list.NewsList.Select(n => n.ID));
            Assert.Contains(answer.NewsList[0].Title, Screen());
            // The second item is opened, so the server must return at least two news items.
            var item = list.NewsList[1];
            Tap(nameof(list.ReadMoreCommand), item);
            var details = await Shown<NewsDetailsViewModel>();
            // Details arrive after the page appears. Waiting for the matching ID keeps the screen
            // check from reading an earlier or empty state.
            await Until(() => details.NewsDetails?.ID == item.ID);
            Assert.Contains(item.Title, Screen());
            Tap(nameof(details.BackButtonCommand));
            // Back must return the same list instance with the server's count, so returning does
            // not append the items a second time.
            Assert.Same(list, await Shown<NewsViewModel>());
            Assert.Equal(answer.NewsList.Count, list.NewsList.Count);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task EventsOfAChosenYearAndMonthAndDetails()
        {
            await Start();
            var events = await Events();
            // The first year button after this year's with a month of events on the server, and that month
            int year = 0, month = 0;
            EventContainerModel answer = null;
            // Skip(1) passes over the first year button. Each later year is probed month by month
            // through the events endpoint until a month with events turns up.
            foreach (var y in events.Year.Skip(1))
            {
                // The year == 0 condition ends the month loop right after a hit. This leaves
                // answer holding that month's events, which the assertions below use.
                for (var m = 1; m <= 12 && year == 0; m++)
                {
                    answer = await Ask<EventContainerModel>("/ar/getevents", new EventRequestModel { StartDateTime = new DateTime(y, m, 1) });
                    if (answer.EventList.Count > 0)
                        (year, month) = (y, m);
                }
                if (year != 0)
                    break;
            }
            // Year and month are changed in that order, each followed by a wait for IsBusy to
            // clear, so the list read afterwards belongs to the chosen month.
            Tap(nameof(events.YearChangeCommand), year);
            await Until(() => !events.IsBusy);
            Tap(nameof(events.MonthChangeCommand), month);
            await Until(() => !events.IsBusy);
            Assert.Equal(answer.EventList.Select(e => e.EventID), events.EventsList.Select(e => e.EventID));
            Assert.Contains(answer.EventList[0].Title, Screen());
            var item = answer.EventList[0];
            Tap(nameof(events.ReadMoreCommand), events.EventsList[0]);
            var details = await Shown<EventDetailsViewModel>();
            await Until(() => details.EventTime != null);
            var screen = Screen();
            Assert.Contains(item.Title, screen);
            // The range is built from the first event's formatted fields as "start date, start
            // time - end date, end time".
            Assert.Contains($"{item.StartDateFormattedtext}, {item.StartTimeFormattedText} - {item.EndDateFormattedtext}, {item.EndTimeFormattedText}", screen);
            // Only alerts titled Error fail the test here; other alerts are allowed.
            Assert.DoesNotContain(Alerts, a => a.Title == TranslateExtension.GetValue("Error"));
        }

        [Fact]
        public async Task SearchFromTheMenuTabsAndOpenAHitOfEachCategory()
        {
            const string term = "سكر";
            await Start();
            var menu = await OpenMenu();
            // The term is typed into the menu's single Entry, and the search command is tapped
            // within the menu rather than on the page beneath it.
            Tree(menu).OfType<Entry>().Single().Text = term;
            Tap(nameof(BurgerMenuViewModel.SearchCommand), root: menu);
            var result = await Shown<SearchResultViewModel>();
            var answer = await Ask<SearchContainerModel>("/ar/search", new SearchRequestModel { SearchText = term });
            // tabs and pages run in parallel: tab n (1 to 4) must filter the results to tabs[n -
            // 1], and its hit must open a page bound to pages[n - 1].
            var tabs = new[] { answer.NewsResultList, answer.DiseaseResultList, answer.DiagnosticsResultList, answer.HealthyLifeResultList };
            var pages = new[] { typeof(NewsDetailsViewModel), typeof(DiseaseDetailsViewModel), typeof(DiagnosisDetailsViewModel), typeof(HealthyLifestyleDetailsViewModel) };
            void Lists(params List<SearchModel>[] expected)
            {
                // Both sides are sorted by UniqueID, so only the set of hits is compared, not
                // their order. When several lists are passed, the expected set is their
                // concatenation.
                Assert.Equal(expected.SelectMany(l => l).Select(s => s.UniqueID).OrderBy(id => id), result.SearchList.Select(s => s.UniqueID).OrderBy(id => id));
            }
            Lists(tabs);
            for (var tab = 1; tab <= 4; tab++)
            {
                Tap(nameof(result.TapCommand), tab.ToString());
                Lists(tabs[tab - 1]);
                // The first hit of each category is opened, so all four result lists must be
                // non-empty for this term.
                var hit = result.SearchList[0];
                Tap(nameof(result.ReadMoreCommand), hit);
                await Until(() => Page.BindingContext.GetType() == pages[tab - 1] && Screen().Contains(hit.Title));
                Tap(nameof(result.BackButtonCommand));
                Assert.Same(result, await Shown<SearchResultViewModel>());
            }
            // Tab "0" must show all four categories again together.
            Tap(nameof(result.TapCommand), "0");
            Lists(tabs);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task EachReferenceSectionListsItsArticlesAndOpensOne()
        {
            await Start();
            await MenuRow("MoreResourcesSubMenu");
            var menu = await Shown<MoreResourcesSubMenuViewModel>();
            foreach (var section in new[] { "IslamicHistory", "IslamicScholars", "IslamicMedicine", "IslamicHealthGuide", "ArabMedicalPhilology" })
            {
                Tap(nameof(menu.NavigateCommand), section);
                var list = await Shown<ArticleListMoreResourceViewModel>();
                // All five sections share one list view model, yet each must use a page class
                // named exactly after the section. The endpoint is likewise /ar/get followed by
                // the section name.
                Assert.Equal(section, Page.GetType().Name);
                var answer = await Ask<ArticleContainerModel>("/ar/get" + section);
                Assert.Equal(answer.ArticleList.Select(a => a.ID), list.ArticleList.Select(a => a.ID));
                var article = list.ArticleList[0];
                Tap(nameof(list.ReadMoreCommand), article);
                var details = await Shown<ArticleDetailsMoreResourceViewModel>();
                // The article counts as loaded only once its Content has arrived, not merely the
                // details object.
                await Until(() => details.ArticleDetails?.Content != null);
                Assert.Equal(article.ID, details.ArticleDetails.ID);
                Assert.Contains(article.Title, Screen());
                // Going back twice, from details and then from the list, must land on the same
                // submenu instance, so every section starts from the same state.
                Tap(nameof(details.BackButtonCommand));
                await Shown<ArticleListMoreResourceViewModel>();
                Tap(nameof(list.BackButtonCommand));
                Assert.Same(menu, await Shown<MoreResourcesSubMenuViewModel>());
            }
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task ArabHealthPdfIsDownloadedStoredAndShown()
        {
            var home = await Start();
            var library = await MoreResource<ArabHealthLibraryViewModel>(home, "ArabHealthLibrary");
            var answer = await Ask<HealthContainerModel>("/ar/healthContent");
            Assert.Equal(answer.HealthList.Select(h => h.MenuName), library.SearchList.Select(h => h.MenuName));
            // The second library entry is opened, so at least two are needed. Its PDF names must
            // then match the server's list for that entry, in order.
            Tap(nameof(library.ReadMoreCommand), library.SearchList[1]);
            var pdfs = await Shown<ArabHealthPdfListViewModel>();
            Assert.Equal(answer.HealthList[1].PDFDetails.Select(p => p.PDFName), pdfs.SearchList.Select(p => p.PDFName));
            Assert.Contains(answer.HealthList[1].MenuName, Screen());
            var pdf = pdfs.SearchList[0];
            Tap(nameof(pdfs.ReadMoreCommand), pdf);
            var reader = await Shown<ArabHealthPdfDetailsViewModel>();
            await Until(() => reader.PdfUrl != null);
            // The PDF is stored directly in the app's data folder, and that local path becomes the
            // reader's URL.
            Assert.Equal(DataFolder, Path.GetDirectoryName(reader.PdfUrl));
            // The server writes each PDF afresh (its creation date differs), so the stored file is compared by kind and size
            var stored = File.ReadAllBytes(reader.PdfUrl);
            // Kind means the %PDF signature in the first four bytes; size means the byte count of
            // a second download of the same URL.
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(stored, 0, 4));
            Assert.Equal((await Http.GetByteArrayAsync(pdf.PDFUrl)).Length, stored.Length);
            // The WebView must show the stored local file rather than the remote URL.
            Assert.Equal(reader.PdfUrl, ((UrlWebViewSource)Tree(Page).OfType<WebView>().Single().Source).Url);
            Assert.Contains(pdf.PDFName, Screen());
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task DictionarySearchInEnglishAndArabicAndTapAHit()
        {
            var home = await Start();
            var dictionary = await MoreResource<DictionaryMedicalTerminologyViewModel>(home, "DictionaryMedicalTerminology");
            // One view model serves both searches, English first and then Arabic. Each search
            // replaces the previous results and selects the first of them.
            foreach (var term in new[] { "blood", "الدم" })
            {
                Tree(Page).OfType<Entry>().Single().Text = term;
                Tap(nameof(dictionary.SearchCommand));
                await Until(() => !dictionary.IsBusy);
                var answer = await Ask<DictionaryResultContainerModel>("/ar/dictionarySearch", new SearchRequestModel { SearchText = term });
                Assert.Equal(answer.SearchResultList.Select(d => d.TitleEnglish), dictionary.SearchList.Select(d => d.TitleEnglish));
                Assert.Same(dictionary.SearchList[0], dictionary.SelectedText);
            }
            var hit = dictionary.SearchList.Last();
            // The last Arabic hit is opened and the screen is read with no wait. Its English and
            // Arabic titles and descriptions must therefore all be on screen right after the tap.
            Tap(nameof(dictionary.ReadMoreCommand), hit);
            var screen = Screen();
            foreach (var text in new[] { hit.TitleEnglish, hit.DescEnglish, hit.TitleArabic, hit.DescArabic })
                Assert.Contains(text, screen);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task ServerErrorsShowTheErrorAlert()
        {
            var home = await Start();
            // BASE_URL is replaced only after Start, so Home loads normally and only the requests
            // that follow use the new address.
            ServiceConstants.BASE_URL = "http://127.0.0.1:9";
            var shown = 0;
            // shown counts the expected alerts. Each call raises it by one and waits until exactly
            // that many Error alerts with the user error message exist, so every step must add one
            // new alert.
            async Task ErrorAlert()
            {
                shown++;
                await Until(() => Alerts.Count(a => a.Title == TranslateExtension.GetValue("Error") && a.Message == TranslateExtension.GetValue("UserErrorMessage")) == shown);
            }
            // News: a failed GET
            Tap(nameof(home.OpenAllNewsCommand));
            var news = await Shown<NewsViewModel>();
            await ErrorAlert();
            // A failed load leaves the news list empty, and the page stays open.
            Assert.Empty(news.NewsList);
            Tap(nameof(news.BackButtonCommand));
            await Shown<HomeViewModel>();
            // Dictionary: reads Success, not ErrorMessage
            var dictionary = await MoreResource<DictionaryMedicalTerminologyViewModel>(home, "DictionaryMedicalTerminology");
            // The search runs with whatever the entry holds. Its failure must still raise the
            // alert and leave the results empty.
            Tap(nameof(dictionary.SearchCommand));
            await ErrorAlert();
            Assert.Empty(dictionary.SearchList);
            // Events: the silent first load of this month fails all the same
            await Events();
            await ErrorAlert();
        }
    }
}
