/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using JALRIFEN.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationControl : ContentView
    {
        public ApplicationControl()
        {
            // Builds the XAML-declared content; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}
