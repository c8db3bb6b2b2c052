/*
 * The constructor hands this compiled-XAML page to App.BurgerMenuSetup, and only afterwards loads
 * its XAML content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfflineArticle : ContentPage
    {
        public OfflineArticle()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }
    }
}
