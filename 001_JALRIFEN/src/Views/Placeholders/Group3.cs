// PLACEHOLDER: delete this file once every page below has its own XAML and code-behind.
namespace JALRIFEN.Views
{
    public class Home : Xamarin.Forms.ContentPage { }
    public class Settings : Xamarin.Forms.ContentPage { }
    public class Login : Xamarin.Forms.ContentPage { }
    public class Register : Xamarin.Forms.ContentPage { }
    public class Profile : Xamarin.Forms.ContentPage { }
    public class ContactUs : Xamarin.Forms.ContentPage { }
}
namespace JALRIFEN.Views
{
    public class BurgerMenuArabic : Rg.Plugins.Popup.Pages.PopupPage { }
    public class BurgerMenuEnglish : Rg.Plugins.Popup.Pages.PopupPage { }
    public class BurgerMenuArabicAnonymous : Rg.Plugins.Popup.Pages.PopupPage { }
    public class BurgerMenuEnglishAnonymous : Rg.Plugins.Popup.Pages.PopupPage { }
}
