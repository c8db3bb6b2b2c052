/*
 * Declares a Xamarin.Forms content view whose layout is defined in its paired XAML, which is
 * compiled at build time.
 */
namespace JALRIFEN.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CommentsEditorControl : global::Xamarin.Forms.ContentView {
        
        public CommentsEditorControl() {
            // Builds the child elements declared in the XAML; without this call the view would
            // stay empty.
            this.InitializeComponent();
        }
    }
}
