using System.Net.Http;
using System.Threading.Tasks;
using JALRIFEN.Views;
using Newtonsoft.Json;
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
            var http = new HttpClient();
            var news = JsonConvert.DeserializeObject<NewsContainerModel>(await http.GetStringAsync(ServerUrl + "/ar/getnews"));
            var disease = JsonConvert.DeserializeObject<ArticleContainerModel>(await http.GetStringAsync(ServerUrl + "/ar/getDisease"));
            var tip = JsonConvert.DeserializeObject<ArticleContainerModel>(await http.GetStringAsync(ServerUrl + "/ar/getHLStyle"));
            await Until(() => home.HealthTip != null && home.DiseasesList != null);
            var screen = Screen();
            Assert.Contains(news.NewsList[0].Title, screen);
            Assert.Contains(disease.ArticleList[0].Title, screen);
            Assert.Contains(tip.ArticleList[0].Title, screen);
            Assert.Contains("الرئيسية", screen);
        }
    }
}
