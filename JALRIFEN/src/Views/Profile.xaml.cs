using JALRIFEN.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Profile : ContentPage
    {
        public Profile()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The view model builds the interest tree into stkInterest of this page; it is attached
            // right after construction, before OnNavigatingTo loads the profile.
            if (BindingContext is ProfileViewModel viewModel)
            {
                viewModel.InterestPage = this;
            }
        }
    }
}
