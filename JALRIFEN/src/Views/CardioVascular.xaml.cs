using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardioVascular : ContentPage
    {
        public CardioVascular()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }

        // Called by the view model after a calculation: brings the result panel into view.
        public void Handle_Focused()
        {
            scroll.ScrollToAsync(resultPanel, ScrollToPosition.Start, false);
        }
    }
}
