using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BurgerMenuEnglishAnonymous : PopupPage
    {
        public BurgerMenuEnglishAnonymous()
        {
            // A popup over the stack, not a page in it: App.BurgerMenuView sets the BindingContext.
            InitializeComponent();
        }
    }
}
