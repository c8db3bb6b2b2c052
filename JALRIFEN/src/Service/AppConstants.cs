/*
 * Holds string constants shared across the app.
 */
namespace JALRIFEN.Service
{
    public static class AppConstants
    {
        public const string SEARCH_PARAMETER = "FromSearch";
    }
}
