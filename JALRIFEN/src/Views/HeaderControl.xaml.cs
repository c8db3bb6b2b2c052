using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderControl : ContentView
    {
        public HeaderControl()
        {
            // Binds to the hosting page's view model: Title, BackButtonCommand, BurgerMenuCommand.
            InitializeComponent();
        }
    }
}
