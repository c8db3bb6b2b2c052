using System.Threading.Tasks;
using JALRIFEN.Views;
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
            await Until(() => home.HealthTip != null && home.DiseasesList != null);
            var screen = Screen();
            Assert.Contains(news.NewsList[0].Title, screen);
            Assert.Contains(disease.ArticleList[0].Title, screen);
            Assert.Contains(tip.ArticleList[0].Title, screen);
            Assert.Contains("الرئيسية", screen);
        }
    }
}
