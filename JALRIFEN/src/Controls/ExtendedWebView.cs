/*
 * A WebView subclass with no members of its own; it acts exactly like WebView.
 */
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class ExtendedWebView : WebView
    {
    }
}
