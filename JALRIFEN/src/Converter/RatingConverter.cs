/*
 * A converter that chooses one of three image file names by subtracting the converter parameter
 * from the bound numeric value. A null value, or an input that cannot be converted, gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace JALRIFEN.Converter
{
    public class RatingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            try
            {
                var val = System.Convert.ToDecimal(value);
                // Convert.ToDecimal returns 0 for a null parameter. A value or parameter that
                // cannot be converted throws, and the catch returns null.
                var para = System.Convert.ToDecimal(parameter);
                // For example, with value 3.5: parameter 3 gives 0.5 and rating02, parameter 4
                // gives -0.5 and rating03, and parameter 5 gives -1.5 and rating01. A difference
                // of exactly -1 also gives rating01.
                var comp = val - para;

                if (comp >= 0)
                    return "rating02.png";
                if (comp > -1)
                    return "rating03.png";
                return "rating01.png";
            }
            catch (Exception) { }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
