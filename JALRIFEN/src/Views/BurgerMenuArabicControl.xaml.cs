/*
 * Code-behind for a compiled XAML content view whose constructor only builds the layout declared
 * in markup.
 */
using JALRIFEN.Controls;
using JALRIFEN.Converter;
using JALRIFEN.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BurgerMenuArabicControl : ContentView
    {
        public BurgerMenuArabicControl()
        {
            // Creates the elements declared in XAML; any constructor code that uses them must come
            // after this call.
            InitializeComponent();
        }
    }
}
