// PLACEHOLDER: delete this file once every page below has its own XAML and code-behind.
namespace JALRIFEN.Views
{
    public class Bmi : Xamarin.Forms.ContentPage { }
    public class CardioVascular : Xamarin.Forms.ContentPage { public void Handle_Focused() { } }
    public class SymptomChecker : Xamarin.Forms.ContentPage { }
    public class SymptomCheckerBodyParts : Xamarin.Forms.ContentPage { }
    public class SymptomCheckerSymtoms : Xamarin.Forms.ContentPage { }
    public class SymptomCheckerContent : Xamarin.Forms.ContentPage { }
    public class ThreeDBody : Xamarin.Forms.ContentPage { }
}
