/*
 * Compiled-XAML ContentView code-behind whose constructor only creates the elements its XAML
 * defines.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommentsControl : ContentView
    {
        public CommentsControl()
        {
            InitializeComponent();
        }
    }
}
