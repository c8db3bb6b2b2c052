/*
 * Drives the three information pages reached from Home's header menu and checks their visible
 * text. Each test starts the app, taps the page's menu row and waits for that page before reading
 * the screen.
 */
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Console;
using Xunit;

namespace JALRIFEN.Tests
{
    public class InfoTests : AppTest
    {
        // Home's header menu, then the menu's row that opens the page.
        async Task<T> OpenFromMenu<T>(string row) where T : Page
        {
            await Start();
            await MenuRow(row);
            return await Opened<T>();
        }

        [Fact]
        public async Task AboutUsShowsTheVersionAndOpensTheLink()
        {
            await OpenFromMenu<AboutUs>("AboutUs");
            // The page must show "V." followed by the first three parts of the app assembly's
            // version, such as V.1.2.3 for version 1.2.3.4.
            Assert.Contains("V." + typeof(App).Assembly.GetName().Version.ToString(3), Screen());
            var link = Tree(Page).OfType<Label>().Single(l => l.GestureRecognizers.Any());
            ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link);
            // Tapping the only tappable label must open exactly one URI, and that URI's host must
            // equal the label's text.
            Assert.Equal(link.Text, ConsolePlatform.OpenedUris.Single().Host);
        }

        [Fact]
        public async Task ContactUsShowsThePostalAddress()
        {
            await OpenFromMenu<ContactUs>("ContactUs");
            var screen = Screen();
            foreach (var line in new[] { "PostalAddressDetails1", "PostalAddressDetails2", "PostalAddressDetails3" })
                Assert.Contains(TranslateExtension.GetValue(line), screen);
        }

        [Fact]
        public async Task PolicyShowsThePolicyText()
        {
            await OpenFromMenu<Policy>("Policy");
            Assert.Contains(TranslateExtension.GetValue("Policy_Text"), Screen());
            Assert.Empty(Alerts);
        }
    }
}
