/*
 * A Xamarin.Forms content view with no logic beyond its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaveOfflineControl : ContentView
    {
        public SaveOfflineControl()
        {
            // Creates the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
