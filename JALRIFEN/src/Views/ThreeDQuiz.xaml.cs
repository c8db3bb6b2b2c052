/*
 * Page code-behind that runs App.BurgerMenuSetup on the page before loading its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThreeDQuiz : ContentPage
    {
        public ThreeDQuiz()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }
    }
}
