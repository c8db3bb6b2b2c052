/*
 * Code-behind for a home view whose tap handlers forward the health tip, disease and news taps to
 * the matching HomeViewModel methods, taken from BindingContext. The handlers are async void
 * because the event signature returns void, and each one awaits its opening call.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeControl : ContentView
    {
        public HomeControl()
        {
            InitializeComponent();
        }

        async void Handle_TappedHealthTip(object sender, EventArgs e)
        {
            await (BindingContext as ViewModels.HomeViewModel).OpenHealthTipDetail();
        }

        async void Handle_TappedDisease(object sender, EventArgs e)
        {
            await (BindingContext as ViewModels.HomeViewModel).OpenDiseaseDetails();
        }

        async void Handle_TappedNews(object sender, EventArgs e)
        {
            await (BindingContext as ViewModels.HomeViewModel).OpenNewsDetail();
        }
    }
}
