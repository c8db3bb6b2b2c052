/*
 * A Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
namespace JALRIFEN.Views
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ArticleDetailsControl : 
            global::Xamarin.Forms.ContentView
    {
        public ArticleDetailsControl()
        {
            // Builds the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
