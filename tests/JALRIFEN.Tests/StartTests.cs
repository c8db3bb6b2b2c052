/*
 * Checks start-up and app-wide behaviour. This covers the Arabic Home page with the server's first
 * news, disease and health-tip titles, and start-up when the database cannot be opened. It also
 * covers the back button's order of closing the menu, popping pages and declining to leave, and
 * the title refresh on rotation.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using JALRIFEN.Helpers;
using JALRIFEN.Linux;
using JALRIFEN.ViewModels;
using JALRIFEN.Views;
using Rg.Plugins.Popup.Services;
using SharedModel.Response;
using Xunit;

namespace JALRIFEN.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public async Task HomeOpensInArabicWithTheServersTopNewsDiseaseAndHealthTip()
        {
            var home = await Start();

            Assert.IsType<Home>(Page);
            Assert.Empty(Alerts);
            var news = await Ask<NewsContainerModel>("/ar/getnews");
            var disease = await Ask<ArticleContainerModel>("/ar/getDisease");
            var tip = await Ask<ArticleContainerModel>("/ar/getHLStyle");
            // The disease and health-tip sections fill in after Home appears, so the screen is
            // read only once both are set.
            await Until(() => home.HealthTip != null && home.DiseasesList != null);
            var screen = Screen();
            Assert.Contains(news.NewsList[0].Title, screen);
            Assert.Contains(disease.ArticleList[0].Title, screen);
            Assert.Contains(tip.ArticleList[0].Title, screen);
            Assert.Contains("الرئيسية", screen);
        }

        [Fact]
        public async Task HomeOpensWithTheErrorWhenTheDatabaseCannotBeOpened()
        {
            // A directory at the database file's path stops the database from opening. Home must
            // still appear, together with an Error alert.
            Directory.CreateDirectory(Path.Combine(DataFolder, "JALRIFEN.db3"));
            await Start();

            Assert.IsType<Home>(Page);
            Assert.Contains(Alerts, a => a.Title == TranslateExtension.GetValue("Error"));
        }

        [Fact]
        public async Task BackClosesTheMenuThenPopsThePageThenWouldLeaveTheApp()
        {
            var home = await Start();
            await OpenMenu();
            // BackButtonPressed returns true when the app handles the press; with the menu open,
            // the press only closes the popup menu.
            Assert.True(LinuxPlatform.BackButtonPressed());
            Assert.Empty(PopupNavigation.PopupStack);
            Assert.False(App.Current.HasMenuOpen);

            var menu = App.Current.BurgerMenuViewModelSingleton;
            await MenuRow("Home");
            // Choosing Home from the menu pushes a new Home with a fresh menu singleton, and one
            // back press returns to the original view model.
            await Until(() => Page is Home && App.Current.BurgerMenuViewModelSingleton != menu);
            Assert.True(LinuxPlatform.BackButtonPressed());
            await Until(() => Page.BindingContext == home);
            await MenuRow("Settings");
            await Opened<Settings>();
            Assert.True(LinuxPlatform.BackButtonPressed());
            await Until(() => Page is Home);
            await MenuRow("AboutUs");
            await Opened<AboutUs>();
            var raised = new List<string>();
            home.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            Assert.True(LinuxPlatform.BackButtonPressed());
            // Returning from About us must raise IsArabicBackButton on Home's view model.
            await Until(() => Page is Home && raised.Contains("IsArabicBackButton"));
            Assert.Same(home, ViewModel<HomeViewModel>());

            // On the root Home the press is not handled (false), which would let the platform
            // leave the app, and the same Home stays.
            Assert.False(LinuxPlatform.BackButtonPressed());
            Assert.Same(home, ViewModel<HomeViewModel>());
        }

        [Fact]
        public async Task RotationRaisesTheTitleOfThePageOnTop()
        {
            await Start();
            await MenuRow("AboutUs");
            var about = (BaseViewModel)(await Opened<AboutUs>()).BindingContext;
            var raised = new List<string>();
            about.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            LinuxPlatform.Rotated();
            // Rotation must raise exactly one change, Title, on the top page's view model.
            Assert.Equal(new[] { "Title" }, raised);
        }
    }
}
