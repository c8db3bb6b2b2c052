/*
 * Compiled-XAML page code-behind: the constructor passes the page to App.BurgerMenuSetup, then
 * builds its XAML content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthyLifeSubMenu : ContentPage
    {
        public HealthyLifeSubMenu()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }
    }
}
