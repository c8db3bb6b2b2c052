/*
 * Code-behind for a content view whose layout is declared in XAML and compiled at build time.
 */
using JALRIFEN.Controls;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleListControl : ContentView
    {
        public ArticleListControl()
        {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
