/*
 * Estimates a ten-year heart-disease risk from values bound to the screen and shows it as a score,
 * a percentage, a band, a picture and colours. The calculate command runs Validate, then adds
 * three parts: the age and smoking points from CalculateAgeBasedScore (which pulls in one of five
 * cholesterol tables by age), the HDL points and the blood-pressure points. It doubles that sum
 * for diabetes and passes the total to CalculateRisk. The risk figure then feeds SetRisk for the
 * band text and CalculateRiskPer for the rest of the result panel. Gender, smoking and diabetes
 * are stored as index properties into option lists rebuilt from translations, and are compared as
 * translated text.
 */
using JALRIFEN.Helpers;
using JALRIFEN.Views;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    /// <summary>
    /// Screen model for the ten-year heart-disease risk estimate. Inputs are whole numbers; a point
    /// score is built from age band, smoking, cholesterol, HDL and blood pressure, then mapped to a
    /// risk percentage, band, explanation, picture and colours.
    /// </summary>
    public class CardioVascularViewModel : BaseViewModel
    {
        /// <summary>
        /// While true, setting the numeric inputs does not run Validate, so the defaults and
        /// construction do not light up error flags before the page is shown. It is cleared in
        /// OnNavigatingTo.
        /// </summary>
        private bool _isLoadedFirst;
        /// <summary>
        /// Both commands are created once here and kept in get-only properties. Field initializers
        /// have already run by this point and assign the backing fields directly, so _userAge = 20
        /// never reaches the validating setter.
        /// </summary>
        public CardioVascularViewModel(INavigationService navigationService, IPageDialogService dialogService)
            : base(navigationService, dialogService)
        {
            _isLoadedFirst = true;
            // The calculate command receives the page element as its parameter so the result can
            // be focused after a successful run.
            CalculateCommand = new DelegateCommand<VisualElement>(OnCalculateCommandExecuted);
            ResetCommand = new DelegateCommand<string>(OnResetCommandExecuted);
        }
        /// <summary>
        /// Defaults to 20, the lowest age Validate accepts. The numeric inputs below default to 0,
        /// which Validate rejects, so Calculate fails until the user enters them.
        /// </summary>
        private int _userAge = 20;
        /// <summary>
        /// Validate checks all four numeric inputs, not just age. After navigation, the first edit
        /// of any one field therefore also raises error flags for the others still at their
        /// defaults. Example: typing an age of 45 while cholesterol, HDL and blood pressure are 0
        /// sets all three of their invalid flags.
        /// </summary>
        public int UserAge { get { return _userAge; } set { SetProperty(ref _userAge, value); if (!_isLoadedFirst) { Validate(); } } }

        /// <summary>
        /// A new list is built on every read, with Yes at index 0 and No at index 1. SelectedSmoker
        /// and SelectedDiabetic are indexes into this order, so reordering the options changes
        /// their meaning.
        /// </summary>
        public List<string> GetSmoker { get { return new List<string> { TranslateExtension.GetValue("Option_Yes"), TranslateExtension.GetValue("Option_No") }; } }
        /// <summary>
        /// Defaults to 0, which selects the first option, Yes, so a new screen scores as a smoker
        /// until the picker is changed.
        /// </summary>
        private int _selectedSmoker;
        /// <summary>
        /// Unlike the numeric inputs, the picker indexes do not trigger Validate, which has no rule
        /// for them.
        /// </summary>
        public int SelectedSmoker { get { return _selectedSmoker; } set { SetProperty(ref _selectedSmoker, value); } }
        public List<string> GetDiabetic { get { return new List<string> { TranslateExtension.GetValue("Option_Yes"), TranslateExtension.GetValue("Option_No") }; } }
        /// <summary>
        /// Defaults to 0, the Yes option, so the score is doubled for diabetes unless the user
        /// picks No.
        /// </summary>
        private int _selectedDiabetic;
        public int SelectedDiabetic { get { return _selectedDiabetic; } set { SetProperty(ref _selectedDiabetic, value); } }
        /// <summary>
        /// Male is index 0 and Female index 1. The scoring compares the translated text rather than
        /// the index, so both must come from the same translation key.
        /// </summary>
        public List<string> GetGender { get { return new List<string> { TranslateExtension.GetValue("Option_Male"), TranslateExtension.GetValue("Option_Female") }; } }
        /// <summary>
        /// Defaults to 0, the Male option, which selects the male tables throughout the
        /// calculation.
        /// </summary>
        private int _selectedGender;
        public int SelectedGender { get { return _selectedGender; } set { SetProperty(ref _selectedGender, value); } }
        /// <summary>
        /// Starts at 0, outside the 50 to 350 range that Validate accepts.
        /// </summary>
        private int _TotalCholesterol;
        public int GetTotalCholesterol { get { return _TotalCholesterol; } set { SetProperty(ref _TotalCholesterol, value); if (!_isLoadedFirst) { Validate(); } } }
        /// <summary>
        /// HDL starts at 0. Validate accepts 20 to 100, and CalculateHDL turns the value into -1 to
        /// 2 points.
        /// </summary>
        private int _HDL;
        public int GetHDL { get { return _HDL; } set { SetProperty(ref _HDL, value); if (!_isLoadedFirst) { Validate(); } } }
        /// <summary>
        /// Blood pressure starts at 0. Validate accepts 100 to 225, and CalculateBP reads it
        /// against bands that start at 120.
        /// </summary>
        private int _BP;
        public int GetBP { get { return _BP; } set { SetProperty(ref _BP, value); if (!_isLoadedFirst) { Validate(); } } }
        /// <summary>
        /// Text of the final score after the diabetes doubling, set by the calculate command and
        /// cleared to empty by reset.
        /// </summary>
        private string _ResultScore;
        public string ResultScore { get { return _ResultScore; } set { SetProperty(ref _ResultScore, value); } }
        /// <summary>
        /// Holds the score-range label chosen in CalculateRiskPer, such as 9-11 for a male at 5-9
        /// percent, not the computed score itself.
        /// </summary>
        private string _result;
        public string Result { get { return _result; } set { SetProperty(ref _result, value); } }
        /// <summary>
        /// Band text from SetRisk: low, moderate or high, looked up by translation key.
        /// </summary>
        private string _RiskIn10Years;
        public string RiskIn10Years { get { return _RiskIn10Years; } set { SetProperty(ref _RiskIn10Years, value); } }
        /// <summary>
        /// Percentage range text written by CalculateRiskPer; it is a literal such as 5-9% and is
        /// not translated.
        /// </summary>
        private string _RiskPercentage;
        public string RiskPercentage { get { return _RiskPercentage; } set { SetProperty(ref _RiskPercentage, value); } }
        /// <summary>
        /// Translated explanation chosen by the same percentage band as RiskPercentage.
        /// </summary>
        private string _explanation;
        public string Explanation { get { return _explanation; } set { SetProperty(ref _explanation, value); } }
        /// <summary>
        /// File name of the result picture, with a right-to-left or left-to-right variant; reset
        /// does not clear it.
        /// </summary>
        private string _resultImage;
        public string ResultImage { get { return _resultImage; } set { SetProperty(ref _resultImage, value); } }
        /// <summary>
        /// Read only by CalculateBP to choose the treated table; Validate does not check it.
        /// </summary>
        private bool _SwtTreated;
        public bool SwtTreated { get { return _SwtTreated; } set { SetProperty(ref _SwtTreated, value); } }

        /// <summary>
        /// Named colour for the result text, one per percentage band, running from LawnGreen at the
        /// lowest band to Red at the highest.
        /// </summary>
        private Color _textColor;

        public Color TextColor
        {
            get { return _textColor; }
            set { SetProperty(ref _textColor, value); }
        }
        /// <summary>
        /// Shows the result panel. It is set true after a successful calculation and false on
        /// reset, and left as it was when validation fails.
        /// </summary>
        private bool _isVisible;
        public bool IsVisible { get { return _isVisible; } set { SetProperty(ref _isVisible, value); } }
        /// <summary>
        /// The error flags below are written by Validate on every call, so each reflects the latest
        /// value of its field.
        /// </summary>
        private bool _isInvalidUserAge;
        public bool IsInvalidUserAge { get { return _isInvalidUserAge; } set { SetProperty(ref _isInvalidUserAge, value); } }
        private bool _isInvalidCardioCholesterol;
        public bool IsInvalidCardioCholesterol { get { return _isInvalidCardioCholesterol; } set { SetProperty(ref _isInvalidCardioCholesterol, value); } }
        private bool _isInvalidCardioHDL;
        public bool IsInvalidCardioHDL { get { return _isInvalidCardioHDL; } set { SetProperty(ref _isInvalidCardioHDL, value); } }
        private bool _isInvalidCardioBP;
        public bool IsInvalidCardioBP { get { return _isInvalidCardioBP; } set { SetProperty(ref _isInvalidCardioBP, value); } }
        /// <summary>
        /// Hex colour for the result, differing slightly between the male and female variant of
        /// each band.
        /// </summary>
        private Color _resultColor;
        public Color ResultColor { get { return _resultColor; } set { SetProperty(ref _resultColor, value); } }

        //********************Functions*************************
        #region Navigation

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The title text is looked up again on each navigation to this page.
            Title = TranslateExtension.GetValue("Cardio_Title");
            // From here on, every change to age, cholesterol, HDL or blood pressure re-runs
            // Validate and updates the error flags live.
            _isLoadedFirst = false;
        }
        #endregion

        /// <summary>
        /// Bound by the page; its parameter is the element used to move focus once the result is
        /// shown.
        /// </summary>
        public DelegateCommand<VisualElement> CalculateCommand { get; }
        /// <summary>
        /// Runs the whole estimate in a fixed order: validate, add the part scores, double for
        /// diabetes, map score to risk, then set band and display. Any exception is shown through
        /// ErrorMessage instead of propagating.
        /// </summary>
        private void OnCalculateCommandExecuted(VisualElement page)
        {
            // Exceptions from list indexing or any setter end up here. Their message goes to
            // ErrorMessage, and any properties already set keep their new values.
            try
            {
                // Stops before any result property changes, so an invalid input leaves the
                // previous result on screen.
                if (!Validate())
                    return;

                int Score = 0;
                int Risk = 0;
                // Indexes the freshly built option list; an index outside 0 or 1 throws and ends
                // up in ErrorMessage.
                string strGender = GetGender[SelectedGender];
                // The diabetic text is compared to the translated Yes below; any other value,
                // including No, skips the doubling.
                string strDiabetic = GetDiabetic[SelectedDiabetic];

                // Parts are added in this order: age, smoking and cholesterol together, then HDL,
                // then blood pressure. Example: a female aged 45, non-smoker, cholesterol 250, HDL
                // 45, blood pressure 145 untreated, gets 3 + 0 + 8 = 11, then 12, then 15.
                Score = CalculateAgeBasedScore(strGender);
                Score += CalculateHDL(strGender);
                Score += CalculateBP(strGender);
                // The diabetes doubling applies to the sum of all parts, including negative
                // scores. Example: a score of -3 becomes -6 and still maps to the lowest risk.
                if (strDiabetic == TranslateExtension.GetValue("Option_Yes"))
                    Score = Score * 2;
                // The shown score is the value after doubling, so a diabetic total of 15 is
                // displayed as 30.
                ResultScore = Score.ToString();

                // The risk passed on is a percentage figure, or -1 when the score is below the
                // table, which the later steps treat as the lowest band.
                Risk = CalculateRisk(strGender, Score);
                // SetRisk and CalculateRiskPer both read the same risk figure and write different
                // properties. Continuing the female example, a score of 15 gives a risk of 3, the
                // low band and the under-5 display. If she were diabetic, 30 would give a risk of
                // 30, the high band and the top display.
                SetRisk(Risk);
                CalculateRiskPer(Risk, strGender);

                // The result panel is shown after every result property has been set.
                IsVisible = true;
                // Only a CardioVascular page gets focus moved to the result; any other element or
                // null is ignored.
                if (page != null)
                {
                    // A failed cast gives null, so a page of another type skips the focus call.
                    var cardioPage = page as CardioVascular;
                    if (cardioPage != null)
                        cardioPage.Handle_Focused();
                }
            }
            catch (Exception ex)
            {
                // Validation failures do not reach this handler; only exceptions do.
                ErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// Checks every field rather than stopping at the first failure, so all invalid flags are
        /// set in one pass. Accepted ranges, inclusive: age 20 to 79, total cholesterol 50 to 350,
        /// HDL 20 to 100, blood pressure 100 to 225.
        /// </summary>
        private bool Validate()
        {
            // Starts true and is cleared by any failing field, while each field's own flag is set
            // or cleared on every call.
            var isValid = true;

            // Bounds are inclusive, so 20 and 79 pass while 19 and 80 fail.
            if (UserAge < 20 || UserAge > 79)
            {
                isValid = false;
                IsInvalidUserAge = true;
            }
            else
                IsInvalidUserAge = false;

            // Cholesterol must be 50 to 350. A valid value under 160 scores 0 in every cholesterol
            // table.
            if (GetTotalCholesterol < 50 || GetTotalCholesterol > 350)
            {
                isValid = false;
                IsInvalidCardioCholesterol = true;
            }
            else
                IsInvalidCardioCholesterol = false;

            // HDL must be 20 to 100. Any value from 20 to 39 earns the top HDL points.
            if (GetHDL < 20 || GetHDL > 100)
            {
                isValid = false;
                IsInvalidCardioHDL = true;
            }
            else
                IsInvalidCardioHDL = false;

            // Blood pressure must be 100 to 225. Values from 100 to 119 pass here and score 0 in
            // CalculateBP.
            if (GetBP < 100 || GetBP > 225)
            {
                isValid = false;
                IsInvalidCardioBP = true;
            }
            else
                IsInvalidCardioBP = false;

            return isValid;
        }
        /// <summary>
        /// Adds age, smoking and the age-matched cholesterol points. The age bands cover 20 to 79
        /// with no gaps, matching Validate; an age outside them scores 0. Example: a male aged 52
        /// who smokes, cholesterol 210, gets 6 + 3 + 3 = 12.
        /// </summary>
        private int CalculateAgeBasedScore(string Gender)
        {
            // Each age band adds its age points first, then smoking points, then calls the
            // cholesterol table for its decade.
            int Score = 0;
            // The smoker option is compared by translated text, like the gender option.
            string isSmoker = GetSmoker[SelectedSmoker];
            // Any gender text other than the translated Male takes the female tables.
            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                // Male smoking points shrink with age: 8 up to 39, 5 in the forties, 3 in the
                // fifties and 1 from 60 on.
                if (UserAge >= 20 && UserAge <= 34)
                {
                    // Example: a male aged 30 who smokes, with cholesterol 170, gets -9 + 8 + 4 =
                    // 3.
                    Score = Score - 9;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 8;
                    // Bands 20-34 and 35-39 share the 20-39 cholesterol table, and each later
                    // decade pairs its two bands the same way.
                    Score = Score + CalcCholesterol20_39(Gender);
                }
                else if (UserAge >= 35 && UserAge <= 39)
                {
                    Score = Score - 4;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 8;
                    Score = Score + CalcCholesterol20_39(Gender);
                }
                else if (UserAge >= 40 && UserAge <= 44)
                {
                    Score = Score + 0;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 5;
                    Score = Score + CalcCholesterol40_49(Gender);
                }
                else if (UserAge >= 45 && UserAge <= 49)
                {
                    Score = Score + 3;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 5;
                    Score = Score + CalcCholesterol40_49(Gender);
                }
                else if (UserAge >= 50 && UserAge <= 54)
                {
                    Score = Score + 6;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 3;
                    Score = Score + CalcCholesterol50_59(Gender);
                }
                else if (UserAge >= 55 && UserAge <= 59)
                {
                    Score = Score + 8;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 3;
                    Score = Score + CalcCholesterol50_59(Gender);
                }
                else if (UserAge >= 60 && UserAge <= 64)
                {
                    // From 60 on, the male age points alone reach 10 or more, while smoking and
                    // cholesterol together add at most 4.
                    Score = Score + 10;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 1;
                    Score = Score + CalcCholesterol60_69(Gender);
                }
                else if (UserAge >= 65 && UserAge <= 69)
                {
                    Score = Score + 11;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 1;
                    Score = Score + CalcCholesterol60_69(Gender);
                }
                else if (UserAge >= 70 && UserAge <= 74)
                {
                    Score = Score + 12;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 1;
                    Score = Score + CalcCholesterol70_79(Gender);
                }
                else if (UserAge >= 75 && UserAge <= 79)
                {
                    Score = Score + 13;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 1;
                    Score = Score + CalcCholesterol70_79(Gender);
                }
            }
            else
            {
                // Female age points run from -7 to 16, and smoking adds 9, 7, 4, 2 and 1 across
                // the five decades.
                if (UserAge >= 20 && UserAge <= 34)
                {
                    // Example: a female aged 25 who does not smoke, with cholesterol 150, gets -7
                    // + 0 + 0 = -7.
                    Score = Score - 7;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 9;
                    Score = Score + CalcCholesterol20_39(Gender);
                }
                else if (UserAge >= 35 && UserAge <= 39)
                {
                    Score = Score - 3;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 9;
                    Score = Score + CalcCholesterol20_39(Gender);
                }
                else if (UserAge >= 40 && UserAge <= 44)
                {
                    Score = Score;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 7;
                    Score = Score + CalcCholesterol40_49(Gender);
                }
                else if (UserAge >= 45 && UserAge <= 49)
                {
                    Score = Score + 3;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 7;
                    Score = Score + CalcCholesterol40_49(Gender);
                }
                else if (UserAge >= 50 && UserAge <= 54)
                {
                    Score = Score + 6;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 4;
                    Score = Score + CalcCholesterol50_59(Gender);
                }
                else if (UserAge >= 55 && UserAge <= 59)
                {
                    Score = Score + 8;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 4;
                    Score = Score + CalcCholesterol50_59(Gender);
                }
                else if (UserAge >= 60 && UserAge <= 64)
                {
                    Score = Score + 10;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 2;
                    Score = Score + CalcCholesterol60_69(Gender);
                }
                else if (UserAge >= 65 && UserAge <= 69)
                {
                    Score = Score + 12;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 2;
                    Score = Score + CalcCholesterol60_69(Gender);
                }
                else if (UserAge >= 70 && UserAge <= 74)
                {
                    Score = Score + 14;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 1;
                    Score = Score + CalcCholesterol70_79(Gender);
                }
                else if (UserAge >= 75 && UserAge <= 79)
                {
                    Score = Score + 16;
                    if (isSmoker == TranslateExtension.GetValue("Option_Yes"))
                        Score = Score + 1;
                    Score = Score + CalcCholesterol70_79(Gender);
                }
            }
            // The calculate command calls this only after Validate has passed, so one age band
            // matches and its points are in the result.
            return Score;
        }
        /// <summary>
        /// Cholesterol points for ages 20 to 39. Bands are under 160, 160-199, 200-239, 240-279 and
        /// 280 or more; the same bands are used by the other age-group methods below with different
        /// points.
        /// </summary>
        private int CalcCholesterol20_39(string Gender)
        {
            int Score = 0;
            int Cholesterol = GetTotalCholesterol;

            // Female points are equal to or higher than male points in each band of this table.
            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                // This check is not part of the else-if chain that follows; values under 160
                // simply keep the initial 0.
                if (Cholesterol < 160)
                    Score = 0;
                // The ranges are contiguous from 160 up, so every value from 160 gets exactly one
                // score. Example: 239 scores 7 for a male and 8 for a female, while 240 scores 9
                // and 11.
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 4;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 7;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 9;
                else if (Cholesterol >= 280)
                    Score = 11;
            }
            else
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 4;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 8;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 11;
                else if (Cholesterol >= 280)
                    Score = 13;
            }

            return Score;
        }
        /// <summary>
        /// Same bands as the 20-39 table with lower points: male 0, 3, 5, 6, 8 and female 0, 3, 6,
        /// 8, 10.
        /// </summary>
        private int CalcCholesterol40_49(string Gender)
        {
            int Score = 0;
            int Cholesterol = GetTotalCholesterol;
            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 3;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 5;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 6;
                else if (Cholesterol >= 280)
                    Score = 8;
            }
            else
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 3;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 6;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 8;
                else if (Cholesterol >= 280)
                    Score = 10;
            }

            return Score;
        }
        /// <summary>
        /// Points for ages 50 to 59: male 0, 2, 3, 4, 5 and female 0, 2, 4, 5, 7.
        /// </summary>
        private int CalcCholesterol50_59(string Gender)
        {
            int Score = 0;
            int Cholesterol = GetTotalCholesterol;

            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 2;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 3;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 4;
                else if (Cholesterol >= 280)
                    Score = 5;
            }
            else
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 2;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 4;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 5;
                else if (Cholesterol >= 280)
                    Score = 7;
            }
            return Score;
        }
        /// <summary>
        /// Points for ages 60 to 69: male 0, 1, 1, 2, 3 and female 0, 1, 2, 3, 4, so for a male 160
        /// and 239 score the same.
        /// </summary>
        private int CalcCholesterol60_69(string Gender)
        {
            int Score = 0;
            int Cholesterol = GetTotalCholesterol;

            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 1;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 1;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 2;
                else if (Cholesterol >= 280)
                    Score = 3;
            }
            else
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 1;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 2;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 3;
                else if (Cholesterol >= 280)
                    Score = 4;
            }
            return Score;
        }
        /// <summary>
        /// Points for ages 70 to 79 reach at most 1 for a male, from 240 up, and at most 2 for a
        /// female.
        /// </summary>
        private int CalcCholesterol70_79(string Gender)
        {
            int Score = 0;
            int Cholesterol = GetTotalCholesterol;
            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 0;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 0;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 1;
                else if (Cholesterol >= 280)
                    Score = 1;
            }
            else
            {
                if (Cholesterol < 160)
                    Score = 0;
                if (Cholesterol >= 160 && Cholesterol <= 199)
                    Score = 1;
                else if (Cholesterol >= 200 && Cholesterol <= 239)
                    Score = 1;
                else if (Cholesterol >= 240 && Cholesterol <= 279)
                    Score = 2;
                else if (Cholesterol >= 280)
                    Score = 2;
            }
            return Score;
        }
        /// <summary>
        /// HDL points fall as HDL rises: 60 or more gives -1, 50-59 gives 0, 40-49 gives 1, under
        /// 40 gives 2. Both sexes currently use the same table.
        /// </summary>
        private int CalculateHDL(string Gender)
        {
            // Starts at 0 and changes by band; the 50-59 band leaves it at 0.
            int Score = 0;
            int HDL = GetHDL;
            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                // Example: HDL 60 gives -1, HDL 59 gives 0 and HDL 39 gives 2.
                if (HDL >= 60)
                    Score = Score - 1;
                else if (HDL >= 50 && HDL <= 59)
                    Score = Score;
                else if (HDL >= 40 && HDL <= 49)
                    Score++;
                else if (HDL < 40)
                    Score = Score + 2;
            }
            else
            {
                if (HDL >= 60)
                    Score = Score - 1;
                else if (HDL >= 50 && HDL <= 59)
                    Score = Score;
                else if (HDL >= 40 && HDL <= 49)
                    Score++;
                else if (HDL < 40)
                    Score = Score + 2;
            }
            return Score;
        }
        /// <summary>
        /// Systolic pressure points, with a higher table when SwtTreated is set. Example: a female
        /// at 135 scores 4 treated and 2 untreated.
        /// </summary>
        private int CalculateBP(string Gender)
        {
            int Score = 0;
            int BP = GetBP;

            // The tables split four ways by gender and treatment. Each one has its own points for
            // the bands under 120, 120-129, 130-139, 140-159 and 160 or more.
            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                if (SwtTreated == true)
                {
                    // Male treated points are 0, 1, 2, 2, 3. Example: 150 gives 2 treated and 1
                    // untreated.
                    if (BP < 120)
                        Score = 0;
                    else if (BP >= 120 && BP <= 129)
                        Score = 1;
                    else if (BP >= 130 && BP <= 139)
                        Score = 2;
                    else if (BP >= 140 && BP <= 159)
                        Score = 2;
                    else if (BP >= 160)
                        Score = 3;
                }
                else
                {
                    if (BP < 120)
                        Score = 0;
                    else if (BP >= 120 && BP <= 129)
                        Score = 0;
                    else if (BP >= 130 && BP <= 139)
                        Score = 1;
                    else if (BP >= 140 && BP <= 159)
                        Score = 1;
                    else if (BP >= 160)
                        Score = 2;
                }
            }
            else
            {
                if (SwtTreated == true)
                {
                    // Female treated points run up to 6, two more than the untreated maximum of 4.
                    if (BP < 120)
                        Score = 0;
                    else if (BP >= 120 && BP <= 129)
                        Score = 3;
                    else if (BP >= 130 && BP <= 139)
                        Score = 4;
                    else if (BP >= 140 && BP <= 159)
                        Score = 5;
                    else if (BP >= 160)
                        Score = 6;
                }
                else
                {
                    if (BP < 120)
                        Score = 0;
                    else if (BP >= 120 && BP <= 129)
                        Score = 1;
                    else if (BP >= 130 && BP <= 139)
                        Score = 2;
                    else if (BP >= 140 && BP <= 159)
                        Score = 3;
                    else if (BP >= 160)
                        Score = 4;
                }
            }
            return Score;
        }

        /// <summary>
        /// Maps the total score to a ten-year risk percentage. The female table starts higher: a
        /// female score of 9 and a male score of 0 both give 1. Scores below the table give -1 and
        /// scores at or above the top give 30.
        /// </summary>
        private int CalculateRisk(string Gender, int Score)
        {
            // Every integer score falls into one branch of each table, so this starting value is
            // never returned.
            int Risk = 0;

            if (Gender == TranslateExtension.GetValue("Option_Male"))
            {
                // Male scores 0 to 4 give 1, and the figures climb to 30 at 17. Example: a score
                // of 12 gives 10 and a score of 14 gives 16.
                if (Score < 0)
                    Risk = -1;
                else if (Score == 0 || Score == 1 || Score == 2 || Score == 3 || Score == 4)
                    Risk = 1;
                else if (Score == 5 || Score == 6)
                    Risk = 2;
                else if (Score == 7)
                    Risk = 3;
                else if (Score == 8)
                    Risk = 4;
                else if (Score == 9)
                    Risk = 5;
                else if (Score == 10)
                    Risk = 6;
                else if (Score == 11)
                    Risk = 8;
                else if (Score == 12)
                    Risk = 10;
                else if (Score == 13)
                    Risk = 12;
                else if (Score == 14)
                    Risk = 16;
                else if (Score == 15)
                    Risk = 20;
                else if (Score == 16)
                    Risk = 25;
                else if (Score >= 17)
                    Risk = 30;
            }
            else
            {
                // Female scores under 9 return -1 even when above zero. Further up, 20 gives 11
                // and 24 gives 27.
                if (Score < 9)
                    Risk = -1;
                else if (Score == 9 || Score == 10 || Score == 11 || Score == 12)
                    Risk = 1;
                else if (Score == 13 || Score == 14)
                    Risk = 2;
                else if (Score == 15)
                    Risk = 3;
                else if (Score == 16)
                    Risk = 4;
                else if (Score == 17)
                    Risk = 5;
                else if (Score == 18)
                    Risk = 6;
                else if (Score == 19)
                    Risk = 8;
                else if (Score == 20)
                    Risk = 11;
                else if (Score == 21)
                    Risk = 14;
                else if (Score == 22)
                    Risk = 17;
                else if (Score == 23)
                    Risk = 22;
                else if (Score == 24)
                    Risk = 27;
                else if (Score >= 25)
                    Risk = 30;
            }
            return Risk;
        }
        /// <summary>
        /// Sets only RiskIn10Years, using three bands: 9 or less is low, 10 to 15 is moderate and
        /// 16 or more is high. Example: a male score of 12 gives risk 10, the moderate band, while
        /// 14 gives 16, the high band.
        /// </summary>
        private void SetRisk(int Risk)
        {
            // A risk of -1 falls into the low band here, since it is 9 or less.
            if (Risk <= 9)
                RiskIn10Years = TranslateExtension.GetValue("Cardio_LowRisk");
            else if (Risk >= 10 && Risk <= 15)
                RiskIn10Years = TranslateExtension.GetValue("Cardio_ModRisk");
            else if (Risk >= 16)
                RiskIn10Years = TranslateExtension.GetValue("Cardio_HighRisk");
        }
        /// <summary>
        /// Picks the percentage text, explanation, score-range label, picture and colours from the
        /// risk value. Every integer falls into exactly one branch, and -1 counts as under 5.
        /// Pictures have separate right-to-left variants chosen by ApplicationSettings.RTL.
        /// </summary>
        private void CalculateRiskPer(int Risk, string Gender)
        {
            // Catches -1 and the figures 1 to 4. Example: a female score of 16 gives risk 4, so
            // she lands here with the 0-16 label.
            if (Risk < 5)
            {
                RiskPercentage = "<5%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_5");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = "0-8";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_8_AR.png" : "Cardio_M_8_EN.png";
                    ResultColor = Color.FromHex("#B3D037");
                }
                else
                {
                    Result = "0-16";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_0_16_AR.png" : "Cardio_F_0_16_EN.png";
                    ResultColor = Color.FromHex("#B3D22F");
                }
                TextColor = Color.LawnGreen;
            }
            else if (Risk >= 5 && Risk <= 9)
            {
                // Covers risks 5, 6 and 8, which both gender tables produce.
                RiskPercentage = "5-9%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_5_9");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = "9-11";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_9_11_AR.png" : "Cardio_M_9_11_EN.png";
                    ResultColor = Color.FromHex("#6FA743");
                }
                else
                {
                    Result = "17-19";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_17_19_AR.png" : "Cardio_F_17_19_EN.png";
                    ResultColor = Color.FromHex("#6FA550");
                }
                TextColor = Color.ForestGreen;
            }
            else if (Risk >= 10 && Risk <= 15)
            {
                // Male risks 10 and 12 and female risks 11 and 14 fall here.
                RiskPercentage = "10-15%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_10_15");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = "12-13";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_12_13_AR.png" : "Cardio_M_12_13_EN.png";
                    ResultColor = Color.FromHex("#3DC9ED");
                }
                else
                {
                    Result = "20-21";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_20_21_AR.png" : "Cardio_F_20_21_EN.png";
                    ResultColor = Color.FromHex("#3EC8ED");
                }
                TextColor = Color.DarkSlateBlue;
            }
            else if (Risk >= 16 && Risk <= 19)
            {
                // Receives 16 from the male table and 17 from the female table; SetRisk marks both
                // as high.
                RiskPercentage = "16-19%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_16_19");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = "14";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_14_AR.png" : "Cardio_M_14_EN.png";
                    ResultColor = Color.FromHex("#F6F148");
                }
                else
                {
                    Result = "22";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_22_AR.png" : "Cardio_F_22_EN.png";
                    ResultColor = Color.FromHex("#F5F04B");
                }
                TextColor = Color.Orange;
            }
            else if (Risk >= 20 && Risk <= 24)
            {
                // Male risk 20 and female risk 22 land here.
                RiskPercentage = "20-24%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_20_24");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = "15";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_15_AR.png" : "Cardio_M_15_EN.png";
                    ResultColor = Color.FromHex("#EFB81C");
                }
                else
                {
                    Result = "23";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_23_AR.png" : "Cardio_F_23_EN.png";
                    ResultColor = Color.FromHex("#F2B816");
                }
                TextColor = Color.OrangeRed;
            }
            else if (Risk >= 25 && Risk <= 29)
            {
                // Male risk 25 and female risk 27 land here.
                RiskPercentage = "25-29%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_25_29");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = "16";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_16_AR.png" : "Cardio_M_16_EN.png";
                    ResultColor = Color.FromHex("#F8931F");
                }
                else
                {
                    Result = "24";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_24_AR.png" : "Cardio_F_24_EN.png";
                    ResultColor = Color.FromHex("#FB921C");
                }
                TextColor = Color.DarkOrange;
            }
            else if (Risk >= 30)
            {
                // Risk 30, the top of both tables, is the one value from CalculateRisk that
                // reaches this branch.
                RiskPercentage = ">30%";
                Explanation = TranslateExtension.GetValue("Cardio_Explanation_30");
                if (Gender == TranslateExtension.GetValue("Option_Male"))
                {
                    Result = ">=17";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_M_17_AR.png" : "Cardio_M_17_EN.png";
                    ResultColor = Color.FromHex("#E7213B");
                }
                else
                {
                    Result = ">=25";
                    ResultImage = ApplicationSettings.RTL ? "Cardio_F_25_AR.png" : "Cardio_F_25_EN.png";
                    ResultColor = Color.FromHex("#D9283B");
                }
                TextColor = Color.Red;
            }
        }
        /// <summary>
        /// Bound by the page; its string parameter is passed on to the handler.
        /// </summary>
        public DelegateCommand<string> ResetCommand { get; }
        /// <summary>
        /// Puts the inputs back to their start values and hides the result. After navigation these
        /// setters re-run Validate, so the zeroed numeric fields show as invalid straight away.
        /// SwtTreated and the picture and colour properties are left unchanged.
        /// </summary>
        private void OnResetCommandExecuted(string param)
        {
            // Exceptions from any setter are shown through ErrorMessage, as in the calculate
            // command.
            try
            {
                // Age goes back to the default 20, which passes Validate, while the three numeric
                // fields below go to 0 and fail it.
                UserAge = 20;
                // Picker indexes return to 0, which selects Yes for smoking and diabetes and Male
                // for gender.
                SelectedSmoker = 0;
                SelectedDiabetic = 0;
                SelectedGender = 0;
                SelectedDiabetic = 0;
                GetTotalCholesterol = 0;
                GetHDL = 0;
                GetBP = 0;
                // Text results are cleared to empty strings rather than null.
                ResultScore = string.Empty;
                Result = string.Empty;
                RiskIn10Years = string.Empty;
                RiskPercentage = string.Empty;
                Explanation = string.Empty;
                // The result panel is hidden, and only a new successful calculation shows it
                // again.
                IsVisible = false;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
