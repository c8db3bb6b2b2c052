/*
 * Code-behind for a reusable Xamarin.Forms view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsControl : ContentView
    {
        public NewsControl()
        {
            // Builds the view's elements from its XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
