/*
 * A ViewCell that stores a bindable SelectedBackgroundColor. The class only holds the value and
 * does nothing else with it.
 */
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class ExtendedViewCell : ViewCell
    {
        /// <summary>
        /// The default is Color.Default, and binding is two-way by default, so a value set on the
        /// cell can flow back to a bound source property.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(propertyName: "SelectedBackgroundColor",
                returnType: typeof(Color),
                declaringType: typeof(ExtendedViewCell),
                defaultValue: Color.Default, defaultBindingMode: BindingMode.TwoWay);

        public Color SelectedBackgroundColor
        {
            get
            {
                return (Color)GetValue(SelectedBackgroundColorProperty);
            }
            set
            {
                SetValue(SelectedBackgroundColorProperty, value);
            }
        }
    }
}
