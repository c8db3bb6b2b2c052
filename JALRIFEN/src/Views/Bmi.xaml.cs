/*
 * The constructor hands this compiled-XAML page to App.BurgerMenuSetup, and only afterwards loads
 * its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Bmi : ContentPage
    {
        public Bmi()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }
    }
}
