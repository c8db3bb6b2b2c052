/*
 * Popup page from the Rg.Plugins.Popup library whose constructor only loads its XAML layout.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SocialShareControl : PopupPage
    {
        public SocialShareControl()
        {
            InitializeComponent();
        }
    }
}
