/*
 * Compiled-XAML page code-behind: the constructor passes the page to App.BurgerMenuSetup, then
 * builds its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThreeDBody : ContentPage
    {
        public ThreeDBody()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }
    }
}
