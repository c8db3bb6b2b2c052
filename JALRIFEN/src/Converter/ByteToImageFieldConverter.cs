/*
 * A converter that turns a bound byte array into an ImageSource read from an in-memory stream. A
 * null value, or a value that is not a byte array, yields null.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace JALRIFEN.Converter
{
    public class ByteToImageFieldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    // A value of any other type throws InvalidCastException here, and the empty
                    // catch turns that into a null result.
                    byte[] imageAsBytes = (byte[])value;
                    // The factory builds a new stream each time the image source opens it, so the
                    // source can be read more than once.
                    return ImageSource.FromStream(() => new MemoryStream(imageAsBytes));
                }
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
