using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    /// <summary>
    /// A Label whose text is HTML; a platform renderer shows it formatted, like HyperLinkLabel it
    /// adds no members of its own.
    /// </summary>
    public class HtmlLabel : Label
    {
    }
}
