using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BurgerMenuEnglish : PopupPage
    {
        public BurgerMenuEnglish()
        {
            // A popup over the stack, not a page in it: App.BurgerMenuView sets the BindingContext.
            InitializeComponent();
        }
    }
}
