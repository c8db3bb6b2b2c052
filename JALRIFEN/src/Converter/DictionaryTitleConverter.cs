/*
 * A converter that picks the Arabic or English title of a bound DictionaryModel using the app-wide
 * RTL flag. It returns an empty string for null or for a value of any other type.
 */
using System;
using System.Globalization;
using JALRIFEN.Helpers;
using SharedModel.Response;
using Xamarin.Forms;

namespace JALRIFEN.Converter
{
    public class DictionaryTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var response = value as DictionaryModel;

                if (response != null)
                {
                    // RTL is read only when a conversion runs and is not observed. After the
                    // language changes, existing bindings keep their old title until they convert
                    // again.
                    return ApplicationSettings.RTL ? response.TitleArabic : response.TitleEnglish;
                }
            }
            catch (Exception) { }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
