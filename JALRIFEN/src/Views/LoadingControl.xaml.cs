/*
 * Content view whose visual tree is built from its compiled XAML when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingControl : ContentView
    {
        public LoadingControl()
        {
            InitializeComponent();
        }
    }
}
