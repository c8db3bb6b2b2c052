/*
 * Popup page that dims the screen beneath with a translucent black backdrop.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : PopupPage
    {
        public LoadingPage()
        {
            InitializeComponent();            
            // Set after InitializeComponent, overriding any XAML background; 0.4 alpha leaves the
            // page beneath partly visible.
            this.BackgroundColor = new Color(0, 0, 0, 0.4);
        }
    }
}
