/*
 * A Label subclass with no members of its own; it acts exactly like Label.
 */
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class HyperLinkLabel : Label
    {
    }
}
