/*
 * A content view whose layout comes only from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaveFavouriteControl : ContentView
    {
        public SaveFavouriteControl()
        {
            // Without this call the view renders empty.
            InitializeComponent();
        }
    }
}
