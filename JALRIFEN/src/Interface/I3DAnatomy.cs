/*
 * A platform service that returns the path to HTML content, choosing the Arabic or English
 * version.
 */
namespace JALRIFEN.Interface
{
    public interface I3DAnatomy
    {
        string GetHtmlPath(bool isArabic);
    }
}
