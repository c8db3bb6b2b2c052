/*
 * Exercises the tools on Home's Application tab: BMI, the cardiovascular risk calculator, the
 * symptom checker and the two 3D web pages. Each test opens its tool through OpenTool, sets
 * view-model properties directly and runs commands. It then checks view-model values and screen
 * lines. The cardiovascular sweep recomputes every expected score from the point tables declared
 * in this class and compares it with the page's result for 16,000 input combinations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALRIFEN.Interface;
using JALRIFEN.ViewModels;
using JALRIFEN.Views;
using SharedModel.Request;
using SharedModel.Response;
using Xamarin.Forms;
using Xunit;

namespace JALRIFEN.Tests
{
    public class ToolTests : AppTest
    {
        // Home, the Application tab, then the tool's tile; waits until the tool is on top.
        async Task<T> OpenTool<T>(string tile) where T : Page
        {
            var home = await Start();
            Tap(nameof(home.RefreshTabCommand), "Application");
            // The tool's tile is tapped only once the Application tab is showing.
            await Until(() => home.ShowApplication);
            Tap(nameof(home.NavigateCommand), tile);
            await Until(() => Page is T);
            return (T)Page;
        }

        /// <summary>
        /// Single throws unless the page on top holds exactly one WebView, and the cast requires a
        /// URL source.
        /// </summary>
        static string WebViewUrl() => ((UrlWebViewSource)Tree(Page).OfType<WebView>().Single().Source).Url;

        [Fact]
        public async Task BmiCalculatesScoreBandAndIdealRangeAndResets()
        {
            // The selections are picker indices, not amounts. Index k means k + 40 kg, k tenths of
            // a kg and k + 130 cm, so 30, 5 and 45 give 70.5 kg at 175 cm.
            var bmi = (await OpenTool<Bmi>("Bmi")).BindingContext as BmiViewModel;
            // 70.5 kg, 1.75 m: 23.02, ideal 56.66 - 76.26 kg
            bmi.SelectedWeightKG = 30;
            bmi.SelectedWeightGram = 5;
            bmi.SelectedHeightCM = 45;
            Tap(nameof(bmi.CalculateCommand));
            var screen = Screen();
            Assert.Contains("23.02", screen);
            Assert.Contains("56.66 - 76.26", screen);
            Assert.Equal("BMI_Normal_AR.png", bmi.ResultImage);

            Tap(nameof(bmi.ResetCommand));
            Assert.False(bmi.IsVisible);
            Assert.Empty(bmi.Score);
            Assert.DoesNotContain("23.02", Screen());
            Assert.Equal(0, bmi.SelectedWeightKG + bmi.SelectedWeightGram + bmi.SelectedHeightCM);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task BmiBandsFromTheirLowerBounds()
        {
            var bmi = (await OpenTool<Bmi>("Bmi")).BindingContext as BmiViewModel;
            // kg index, gram index, cm index: 73.6 kg / 2 m = 18.4, 74 / 2 = 18.5, 64 / 1.6 = 25, 76.8 / 1.6 = 30, 102.4 / 1.6 = 40
            var cases = new (int Kg, int Gram, int Cm, string Band, string Color)[]
            {
                (33, 6, 70, "UnderWeight", "#53ADC8"), (34, 0, 70, "Normal", "#64B86B"), (24, 0, 30, "OverWeight", "#FED742"),
                (36, 8, 30, "Obesity", "#F59E35"), (62, 4, 30, "Massive", "#C74F6B"),
            };
            // Each case checks both the image name and the colour. The 18.4 case sits just below
            // the Normal bound of 18.5.
            foreach (var c in cases)
            {
                bmi.SelectedWeightKG = c.Kg;
                bmi.SelectedWeightGram = c.Gram;
                bmi.SelectedHeightCM = c.Cm;
                Tap(nameof(bmi.CalculateCommand));
                Assert.Equal("BMI_" + c.Band + "_AR.png", bmi.ResultImage);
                Assert.Equal(Color.FromHex(c.Color), bmi.ResultColor);
            }
        }

        [Fact]
        public async Task CardioMarksAnInvalidFieldThenScoresAValidSet()
        {
            var page = await OpenTool<CardioVascular>("CardioVascular");
            var cardio = page.BindingContext as CardioVascularViewModel;
            var invalid = "Label: " + TranslateExtension.GetValue("InvalidField_Message");
            // Male, smoker, 210, HDL 45, 135 untreated, not diabetic
            cardio.GetTotalCholesterol = 210;
            // Age 10 is under the youngest band, 20, so the invalid-field message must appear on
            // exactly one screen line.
            cardio.GetHDL = 45;
            cardio.GetBP = 135;
            // SelectedDiabetic 1 means not diabetic, as in the sweep's 1 - diabetic. Gender and
            // smoker keep their defaults.
            cardio.SelectedDiabetic = 1;
            cardio.UserAge = 10;
            Assert.True(cardio.IsInvalidUserAge);
            Assert.Single(Screen().Split('\n'), invalid);

            // Aged 52: 6 + 3 + 3 + 1 + 1 = 14 points, 16 %
            cardio.UserAge = 52;
            Tap(nameof(cardio.CalculateCommand), page);
            var lines = Screen().Split('\n');
            Assert.DoesNotContain(invalid, lines);
            // Traced through the tables for a man: age band 50-54 gives 6, smoking in the 50-59
            // column gives 3, cholesterol 200-239 gives 3, HDL 40-49 gives 1, and untreated
            // pressure 130-139 gives 1. RiskPercent index 14 is 16, which falls in the 16-19%
            // band.
            Assert.Contains("Label: 14", lines);
            Assert.Contains("Label: " + TranslateExtension.GetValue("Cardio_HighRisk"), lines);
            Assert.Contains("Label: 16-19%", lines);
            Assert.Empty(Alerts);
        }

        // The NCEP ATP III Framingham point tables. Band lower bounds, then one past the accepted maximum.
        static readonly int[] Ages = { 20, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80 };
        /// <summary>
        /// Band i covers bounds[i] up to bounds[i + 1] - 1, so Ages holds 11 values for 10 bands.
        /// </summary>
        static readonly int[] Cholesterols = { 50, 160, 200, 240, 280, 351 };
        static readonly int[] Hdls = { 20, 40, 50, 60, 101 };
        static readonly int[] Pressures = { 100, 120, 130, 140, 160, 226 };
        /// <summary>
        /// Indexed by sex (0 men, 1 women, matching FirstTabled) and then by age band.
        /// </summary>
        static readonly int[][] AgePoints = { new[] { -9, -4, 0, 3, 6, 8, 10, 11, 12, 13 }, new[] { -7, -3, 0, 3, 6, 8, 10, 12, 14, 16 } };
        /// <summary>
        /// Smoker and cholesterol points have one column per two age bands (20-39, 40-49 and so
        /// on), hence age / 2 in the sweep.
        /// </summary>
        static readonly int[][] SmokerPoints = { new[] { 8, 5, 3, 1, 1 }, new[] { 9, 7, 4, 2, 1 } };
        static readonly int[][,] CholesterolPoints =
        {
            new[,] { { 0, 4, 7, 9, 11 }, { 0, 3, 5, 6, 8 }, { 0, 2, 3, 4, 5 }, { 0, 1, 1, 2, 3 }, { 0, 0, 0, 1, 1 } },
            new[,] { { 0, 4, 8, 11, 13 }, { 0, 3, 6, 8, 10 }, { 0, 2, 4, 5, 7 }, { 0, 1, 2, 3, 4 }, { 0, 1, 1, 2, 2 } },
        };
        static readonly int[] HdlPoints = { 2, 1, 0, -1 };
        // [sex][treated][band]
        static readonly int[][][] PressurePoints =
        {
            new[] { new[] { 0, 0, 1, 1, 2 }, new[] { 0, 1, 2, 2, 3 } },
            new[] { new[] { 0, 1, 2, 3, 4 }, new[] { 0, 3, 4, 5, 6 } },
        };
        // 10-year risk % from the lowest tabled points (men 0, women 9) up; below: under 1 % (-1), above: 30 %.
        static readonly int[] FirstTabled = { 0, 9 };
        /// <summary>
        /// The index is points minus FirstTabled[sex]. A woman with 9 points reads index 0, which
        /// is 1 %, and indices past the end are capped at the last value, 30.
        /// </summary>
        static readonly int[][] RiskPercent =
        {
            new[] { 1, 1, 1, 1, 1, 2, 2, 3, 4, 5, 6, 8, 10, 12, 16, 20, 25, 30 },
            new[] { 1, 1, 1, 1, 2, 2, 3, 4, 5, 6, 8, 11, 14, 17, 22, 27, 30 },
        };
        // The page's bands of the risk %: percentage text and risk text.
        static readonly (int From, string Text, string Band)[] Bands =
        {
            (30, ">30%", "Cardio_HighRisk"), (25, "25-29%", "Cardio_HighRisk"), (20, "20-24%", "Cardio_HighRisk"), (16, "16-19%", "Cardio_HighRisk"),
            (10, "10-15%", "Cardio_ModRisk"), (5, "5-9%", "Cardio_LowRisk"), (int.MinValue, "<5%", "Cardio_LowRisk"),
        };

        // Each band at its lower or upper edge, the edge chosen by the other inputs.
        static int Edge(int[] bounds, int band, int parity) => parity % 2 == 0 ? bounds[band] : bounds[band + 1] - 1;

        [Fact]
        public async Task CardioPointTablesAndRiskBandsForEveryBandCombination()
        {
            var cardio = (await OpenTool<CardioVascular>("CardioVascular")).BindingContext as CardioVascularViewModel;
            var percentages = new HashSet<string>();
            // The six loops cover 2 sexes, 10 age bands, 5 cholesterol bands, 4 HDL bands, 5
            // pressure bands and 8 flag sets.
            for (var sex = 0; sex < 2; sex++)
                for (var age = 0; age < 10; age++)
                    for (var chol = 0; chol < 5; chol++)
                        for (var hdl = 0; hdl < 4; hdl++)
                            for (var bp = 0; bp < 5; bp++)
                                for (var flags = 0; flags < 8; flags++)
                                {
                                    // Bit 0 is treatment, bit 1 smoking and bit 2 diabetes.
                                    int treated = flags & 1, smoker = flags >> 1 & 1, diabetic = flags >> 2;
                                    // parity picks each value's edge through Edge: even takes the
                                    // band's lower bound, odd its upper, so age band 9 at odd
                                    // parity gives 80 - 1 = 79. Cholesterol and pressure use
                                    // parity + 1 and sit at the opposite edge. Because flags alone
                                    // changes parity, every band is tried at both edges.
                                    var parity = sex + age + chol + hdl + bp + flags;
                                    cardio.SelectedGender = sex;
                                    cardio.UserAge = Edge(Ages, age, parity);
                                    cardio.GetTotalCholesterol = Edge(Cholesterols, chol, parity + 1);
                                    cardio.GetHDL = Edge(Hdls, hdl, parity);
                                    cardio.GetBP = Edge(Pressures, bp, parity + 1);
                                    cardio.SwtTreated = treated == 1;
                                    // The selectors use 0 for yes, so the smoker and diabetic
                                    // flags are inverted when assigned.
                                    cardio.SelectedSmoker = 1 - smoker;
                                    cardio.SelectedDiabetic = 1 - diabetic;
                                    cardio.CalculateCommand.Execute(null);

                                    var points = AgePoints[sex][age] + smoker * SmokerPoints[sex][age / 2] + CholesterolPoints[sex][age / 2, chol]
                                        + HdlPoints[hdl] + PressurePoints[sex][treated][bp];
                                    // Diabetes doubles the whole point total in the expected
                                    // score.
                                    points *= 1 + diabetic;
                                    var row = points - FirstTabled[sex];
                                    // A total below the first tabled value maps to -1, which only
                                    // the int.MinValue band accepts, giving <5%. A man with 17 or
                                    // more points reads 30, which gives >30%.
                                    var risk = row < 0 ? -1 : RiskPercent[sex][Math.Min(row, RiskPercent[sex].Length - 1)];
                                    var band = Bands.First(b => risk >= b.From);
                                    var input = $"sex {sex} age {cardio.UserAge} chol {cardio.GetTotalCholesterol} hdl {cardio.GetHDL} bp {cardio.GetBP} flags {flags}";
                                    Assert.True(points.ToString() == cardio.ResultScore, input + ": points " + cardio.ResultScore + ", expected " + points);
                                    Assert.True(band.Text == cardio.RiskPercentage && TranslateExtension.GetValue(band.Band) == cardio.RiskIn10Years,
                                        input + ": " + cardio.RiskPercentage + " " + cardio.RiskIn10Years + ", expected " + band.Text + " " + band.Band);
                                    percentages.Add(cardio.RiskPercentage);
                                }
            // Each of the seven percentage texts must occur at least once over the sweep.
            Assert.Equal(Bands.Length, percentages.Count);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task SymptomCheckerFromGenderToContentAndItsFollowUp()
        {
            var genders = (await OpenTool<SymptomChecker>("SymptomChecker")).BindingContext as SymptomCheckerViewModel;
            // Genders load asynchronously, so the first one is chosen only after the list is
            // filled and loading has ended.
            await Until(() => genders.Genders.Any() && !genders.IsBusy);
            Tap(nameof(genders.SelectedGenderCommand), genders.Genders[0]);
            var parts = (await Opened<SymptomCheckerBodyParts>()).BindingContext as SymptomCheckerBodyPartsViewModel;
            await Until(() => parts.BodyParts.Any());
            Tap(nameof(parts.SelectedBodyPartsCommand), parts.BodyParts[0]);
            var symptoms = (await Opened<SymptomCheckerSymtoms>()).BindingContext as SymptomCheckerSymtomsViewModel;
            await Until(() => symptoms.Symptoms.Any());
            var symptom = symptoms.Symptoms[0];
            Tap(nameof(symptoms.SelectedSymptomCommand), symptom);
            var content = (await Opened<SymptomCheckerContent>()).BindingContext as SymptomCheckerContentViewModel;
            await Until(() => content.SymptomContent != null);

            // The expected content is fetched for the chosen symptom's ID. The symptom name, the
            // page text and the first internal link text must all be on screen.
            var first = await Ask<SymptomContentModel>("/ar/getSymContent", new SymptomContentRequestModel { Id = symptom.SymptomID });
            var screen = Screen();
            Assert.Contains(symptom.SymptomName, screen);
            Assert.Contains(first.PageContent, screen);
            Assert.Contains(first.InternalLinksText[0], screen);

            // Tapping the first link text opens another content page. Waiting for the binding
            // context to change keeps the old page from being taken for the new one.
            Tap(nameof(content.SelectedSymptomOptionCommand), first.InternalLinksText[0]);
            await Until(() => Page.BindingContext != content);
            var next = (await Opened<SymptomCheckerContent>()).BindingContext as SymptomCheckerContentViewModel;
            await Until(() => next.SymptomContent != null);
            // The linked page is requested with Id -1, the link's page ID and the symptom's page
            // name as folder. The header must still show the original symptom's name.
            var linked = await Ask<SymptomContentModel>("/ar/getSymContent", new SymptomContentRequestModel { Id = -1, PageID = first.InternalLinksId[0], FolderPath = symptom.SymptomPageName });
            Assert.Contains(linked.PageContent, Screen());
            Assert.Equal(symptom.SymptomName, next.Header);
            Assert.Empty(Alerts);
        }

        [Fact]
        public async Task ThreeDAnatomyShowsTheArabicPage()
        {
            await OpenTool<ThreeDBody>("ThreeDBody");
            var url = WebViewUrl();
            // The WebView must show the path the anatomy service returns for true, and that file
            // must exist.
            Assert.Equal(DependencyService.Get<I3DAnatomy>().GetHtmlPath(true), url);
            Assert.True(File.Exists(url));
        }

        [Fact]
        public async Task ThreeDQuizShowsTheShippedQuizPage()
        {
            await OpenTool<ThreeDQuiz>("ThreeDQuiz");
            // The quiz URL is relative and must name a file under Assets in the run's base
            // directory.
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", WebViewUrl())));
        }
    }
}
