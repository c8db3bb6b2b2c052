/*
 * Content page that runs the shared burger-menu setup before loading its XAML layout, and opens a
 * fixed web page externally when tapped.
 */
namespace JALRIFEN.Views
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class AboutUs : ContentPage
    {
        private const string UriString = "https://www.media.gov.sa";
        public AboutUs()
        {
            App.BurgerMenuSetup(this);
            InitializeComponent();
        }

        private void Handle_Tapped(object sender, EventArgs e)
        {
            // Device.OpenUri passes the address to the platform, which opens it outside the app.
            Device.OpenUri(new Uri(UriString));
        }
    }
}
