/*
 * Reusable view whose content comes entirely from its XAML, compiled at build time instead of
 * parsed at runtime.
 */
namespace JALRIFEN.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchViewArabic : ContentView
    {
        public SearchViewArabic()
        {
            InitializeComponent();
        }
    }
}
