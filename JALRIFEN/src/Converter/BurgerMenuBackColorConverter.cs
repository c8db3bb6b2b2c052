/*
 * A value converter that gives a grey background to the menu entry whose bound string equals the
 * currently selected menu name, and the default color to every other entry. Converting back is not
 * supported.
 */
using System;
using System.Globalization;
using JALRIFEN.Helpers;
using Xamarin.Forms;

namespace JALRIFEN.Converter
{
    public class BurgerMenuBackColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast turns any non-string value into null, so a non-string matches only when
            // BurgerMenuSelected is also null.
            if(value as string == ApplicationSettings.BurgerMenuSelected)
            {
                return Color.FromHex("#999999");
            }

            return Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
