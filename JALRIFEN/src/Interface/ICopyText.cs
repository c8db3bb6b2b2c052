/*
 * A platform service that places the given text on the clipboard.
 */
namespace JALRIFEN.Interface
{
    public interface ICopyText
    {
        void CopyToClipboard(string text);
    }
}
