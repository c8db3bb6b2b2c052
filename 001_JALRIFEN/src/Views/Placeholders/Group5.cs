// PLACEHOLDER: delete this file once every page below has its own XAML and code-behind.
namespace JALRIFEN.Views
{
    public class NewsEventsSubMenu : Xamarin.Forms.ContentPage { }
    public class News : Xamarin.Forms.ContentPage { }
    public class NewsDetails : Xamarin.Forms.ContentPage { }
    public class Events : Xamarin.Forms.ContentPage { }
    public class EventDetails : Xamarin.Forms.ContentPage { }
    public class SearchResult : Xamarin.Forms.ContentPage { }
    public class MoreResourcesSubMenu : Xamarin.Forms.ContentPage { }
    public class IslamicHistory : Xamarin.Forms.ContentPage { }
    public class IslamicScholars : Xamarin.Forms.ContentPage { }
    public class IslamicMedicine : Xamarin.Forms.ContentPage { }
    public class IslamicHealthGuide : Xamarin.Forms.ContentPage { }
    public class ArabMedicalPhilology : Xamarin.Forms.ContentPage { }
    public class ArticleDetailsMoreResource : Xamarin.Forms.ContentPage { }
    public class ArabHealthLibrary : Xamarin.Forms.ContentPage { }
    public class ArabHealthPdfList : Xamarin.Forms.ContentPage { }
    public class ArabHealthPdfDetails : Xamarin.Forms.ContentPage { }
    public class DictionaryMedicalTerminology : Xamarin.Forms.ContentPage { }
}
