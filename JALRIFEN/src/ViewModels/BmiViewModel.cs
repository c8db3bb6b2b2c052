/*
 * Runs a body-mass-index calculator from three picker selections: whole kilograms, hundreds of
 * grams and height in centimetres. Each Selected* property is used as an index into its matching
 * list, not as the measurement itself, so the lists and the indexes must stay in step.
 * CalculateCommand converts the picked values to kilograms and metres and works out the BMI and
 * the ideal weight range. It then fills the bound result strings and picks an image and colour for
 * the BMI band. ResetCommand puts the indexes back to the first entry of each list and hides the
 * result.
 */
using System.Collections.Generic;
using JALRIFEN.Helpers;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    /// <summary>
    /// View model behind the BMI page; every bound property raises change notifications through
    /// SetProperty so the view refreshes when Calculate or Reset runs.
    /// </summary>
    public class BmiViewModel : BaseViewModel
    {
        private int _selectedWeightKG;
        private int _selectedWeightGram;
        private int _selectedHeightCM;
        private string _result;
        private string _score;
        private string _idealData;
        private string _resultImage;
        private bool _isVisible;
        private Color _resultColor;

        public BmiViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            // Both commands take a string argument that their handlers never read, so the view may
            // pass anything or nothing.
            CalculateCommand = new DelegateCommand<string>(OnCalculateCommandExecuted);
            ResetCommand = new DelegateCommand<string>(OnResetCommandExecuted);

        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The title is looked up each time the page is shown, so it follows the current
            // language.
            Title = TranslateExtension.GetValue("BMI_Title");
        }

        /// <summary>
        /// Builds a new list on every read, holding 40 to 159 kg (120 entries); index 0 is 40 kg.
        /// </summary>
        public List<int> WeightKGList
        {
            get
            {
                var list = new List<int>();

                for( var i = 40; i < 160; i++)
                {
                    list.Add(i);
                }

                return list;
            }

        }

        /// <summary>
        /// Index into WeightKGList, not a weight; Calculate reads WeightKGList[SelectedWeightKG].
        /// </summary>
        public int SelectedWeightKG
        {
            get
            {
                return _selectedWeightKG;
            }
            set
            {
                SetProperty(ref _selectedWeightKG, value);
            }
        }

        /// <summary>
        /// Ten entries, 0 to 900 in steps of 100, read as grams and added to the kilogram value.
        /// </summary>
        public List<int> WeightGramList
        {
            get
            {
                var list = new List<int>();

                for (var i = 0; i <= 900; i += 100)
                {
                    list.Add(i);
                }

                return list;
            }

        }

        /// <summary>
        /// Index into WeightGramList; for example index 5 selects 500 g.
        /// </summary>
        public int SelectedWeightGram
        {
            get
            {
                return _selectedWeightGram;
            }
            set
            {
                SetProperty(ref _selectedWeightGram, value);
            }
        }

        /// <summary>
        /// Heights 130 to 220 cm inclusive (91 entries), also rebuilt on every read.
        /// </summary>
        public List<int> HeightCMList
        {
            get
            {
                var list = new List<int>();

                for (var i = 130; i <= 220; i++)
                {
                    list.Add(i);
                }

                return list;
            }

        }

        /// <summary>
        /// Index into HeightCMList; index 0 is 130 cm.
        /// </summary>
        public int SelectedHeightCM
        {
            get
            {
                return _selectedHeightCM;
            }
            set
            {
                SetProperty(ref _selectedHeightCM, value);
            }
        }

        public string Result
        {
            get
            {
                return _result;
            }
            set
            {
                SetProperty(ref _result, value);
            }
        }

        /// <summary>
        /// BMI rendered with at most two decimals by the Calculate handler.
        /// </summary>
        public string Score
        {
            get
            {
                return _score;
            }
            set
            {
                SetProperty(ref _score, value);
            }
        }

        /// <summary>
        /// Localized sentence giving the healthy weight range for the selected height.
        /// </summary>
        public string IdealData
        {
            get
            {
                return _idealData;
            }
            set
            {
                SetProperty(ref _idealData, value);
            }
        }

        public string ResultImage
        {
            get
            {
                return _resultImage;
            }
            set
            {
                SetProperty(ref _resultImage, value);
            }
        }

        /// <summary>
        /// Shows or hides the result area; Calculate sets it true first and Reset sets it false.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                SetProperty(ref _isVisible, value);
            }
        }

        /// <summary>
        /// Colour of the BMI band chosen in Calculate; Reset does not change it.
        /// </summary>
        public Color ResultColor
        {
            get
            {
                return _resultColor;
            }
            set
            {
                SetProperty(ref _resultColor, value);
            }
        }

        public DelegateCommand<string> CalculateCommand { get; }

        /// <summary>
        /// Example: indexes 30, 5 and 45 give 70 kg + 0.5 kg = 70.5 kg and 1.75 m. That is 70.5 /
        /// 3.0625 ≈ 23.02, which falls in the 18.5–25 band. Any exception, such as an index outside
        /// its list, is caught and shown through ErrorMessage.
        /// </summary>
        private void OnCalculateCommandExecuted(string param)
        {
            try
            {
                IsVisible = true;
                // The picked int is turned into a decimal so the BMI arithmetic runs in decimal.
                var weightKG = decimal.Parse(WeightKGList[SelectedWeightKG].ToString());

                var weightGRAM = decimal.Parse(WeightGramList[SelectedWeightGram].ToString());
                // Grams divided by 1000 become the fractional kilograms, e.g. 500 → 0.5.
                var weight = weightKG + (weightGRAM / 1000);
                // Centimetres divided by 100 give metres, e.g. 175 → 1.75.
                var heightM = decimal.Parse(HeightCMList[SelectedHeightCM].ToString()) / 100;
                var bmi = weight / (heightM * heightM);
                // The ideal range is height² times 18.5 and 24.9, done in double. For 1.75 m that
                // is 56.66 to 76.26 kg after formatting.
                var idealWeightLow = System.Convert.ToDouble(heightM * heightM) * 18.5;
                var idealWeightHigh = System.Convert.ToDouble(heightM * heightM) * 24.9;

                Result = TranslateExtension.GetValue("BMI_Score");
                // "0.##" rounds to at most two decimals and drops trailing zeros, so 23.0204 shows
                // as 23.02.
                Score = string.Format("{0:0.##}", bmi);
                IdealData = string.Format("{0} {1} - {2} {3}", TranslateExtension.GetValue("BMI_IdealWeight"), string.Format("{0:0.##}", idealWeightLow), string.Format("{0:0.##}", idealWeightHigh), TranslateExtension.GetValue("BMI_Kg"));                

                // Bands: below 18.5, 18.5 up to 25, 25 up to 30, 30 up to 40, and 40 or more in
                // the final else. ApplicationSettings.RTL picks the _AR or _EN image for each
                // band.
                if (bmi < 18.5m)
                {
                    ResultImage = ApplicationSettings.RTL ? "BMI_UnderWeight_AR.png" : "BMI_UnderWeight_EN.png";
                    ResultColor = Color.FromHex("#53ADC8");                   
                }
                else if (bmi >= 18.5m && bmi < 25.0m)
                {
                    ResultImage = ApplicationSettings.RTL ? "BMI_Normal_AR.png" : "BMI_Normal_EN.png";
                    ResultColor = Color.FromHex("#64B86B");
                }
                else if (bmi >= 25.0m && bmi < 30.0m)
                {
                    ResultImage = ApplicationSettings.RTL ? "BMI_OverWeight_AR.png" : "BMI_OverWeight_EN.png";
                    ResultColor = Color.FromHex("#FED742");
                }
                else if (bmi >= 30.0m && bmi < 40.0m)
                {
                    ResultImage = ApplicationSettings.RTL ? "BMI_Obesity_AR.png" : "BMI_Obesity_EN.png";
                    ResultColor = Color.FromHex("#F59E35");
                }
                else
                {
                    ResultImage = ApplicationSettings.RTL ? "BMI_Massive_AR.png" : "BMI_Massive_EN.png";
                    ResultColor = Color.FromHex("#C74F6B");
                }
            }
            catch (System.Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DelegateCommand<string> ResetCommand { get; }

        /// <summary>
        /// Setting the indexes to 0 selects the first entry of each list (40 kg, 0 g, 130 cm)
        /// rather than clearing the pickers.
        /// </summary>
        private void OnResetCommandExecuted(string param)
        {
            try
            {
                SelectedWeightKG = 0;
                SelectedWeightGram = 0;
                SelectedHeightCM = 0;
                Result = string.Empty;
                IdealData = string.Empty;
                ResultImage = string.Empty;
                Score = string.Empty;
                IsVisible = false;
            }
            catch (System.Exception ex)
            {
                ErrorMessage = ex.Message;
            }
          

        }

    }
}
