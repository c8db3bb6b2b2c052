// PLACEHOLDER: delete this file once every page below has its own XAML and code-behind.
namespace JALRIFEN.Views
{
    public class DiseasesSubMenu : Xamarin.Forms.ContentPage { }
    public class HealthyLifeSubMenu : Xamarin.Forms.ContentPage { }
    public class DiagnosisSubMenu : Xamarin.Forms.ContentPage { }
    public class Diseases : Xamarin.Forms.ContentPage { }
    public class HealthyLifestyle : Xamarin.Forms.ContentPage { }
    public class Diagnosis : Xamarin.Forms.ContentPage { }
    public class DiseaseDetails : Xamarin.Forms.ContentPage { }
    public class HealthyLifestyleDetails : Xamarin.Forms.ContentPage { }
    public class DiagnosisDetails : Xamarin.Forms.ContentPage { }
    public class FavouritesDetails : Xamarin.Forms.ContentPage { }
    public class Favourites : Xamarin.Forms.ContentPage { }
    public class OfflineArticle : Xamarin.Forms.ContentPage { }
    public class OfflineArticleDetails : Xamarin.Forms.ContentPage { }
}
