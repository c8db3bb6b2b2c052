using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.ViewModels;
using JALRIFEN.Views;
using Xunit;

namespace JALRIFEN.Tests
{
    public class ArticleTests : AppTest
    {
        [Fact]
        public async Task DiseasesCategoryListArticle()
        {
            var home = await Start();
            Tap(nameof(home.OpenAllDiseasePage));
            var menu = (await Opened<DiseasesSubMenu>()).BindingContext as DiseasesSubMenuViewModel;
            await Until(() => menu.MenuList.Any());
            Tap(nameof(menu.SelectedItemCommand), menu.MenuList[0]);
            var list = (await Opened<Diseases>()).BindingContext as DiseasesViewModel;
            await Until(() => list.ArticleList.Any());
            Assert.Equal(menu.MenuList[0].MenuText, list.Title);
            var article = list.ArticleList[0];
            Tap(nameof(list.ReadMoreCommand), article);
            var details = (await Opened<DiseaseDetails>()).BindingContext as DiseaseDetailsViewModel;
            await Until(() => details.ArticleDetails?.Content != null);
            Assert.Equal(article.ID, details.ArticleDetails.ID);
            Assert.Contains(article.Title, Screen());
            Assert.Empty(Alerts);
        }
    }
}
