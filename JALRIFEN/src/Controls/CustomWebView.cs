/*
 * A WebView with an extra two-way bindable string Uri that is empty by default. Nothing in this
 * class copies it into Source.
 */
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create("Uri", typeof(string), typeof(CustomWebView), string.Empty, defaultBindingMode: BindingMode.TwoWay);

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
