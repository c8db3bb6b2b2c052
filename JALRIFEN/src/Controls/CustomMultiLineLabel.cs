/*
 * A Label subclass that carries one extra bindable integer, Lines, which defaults to -1 and binds
 * two-way.
 */
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class CustomMultiLineLabel : Label
    {
        /// <summary>
        /// Static initializers run in textual order, so this field must stay above LinesProperty;
        /// if it moved below, the property would register 0 as its default.
        /// </summary>
        private static int _defaultLineSetting = -1;

        public static readonly BindableProperty LinesProperty =
            BindableProperty.Create(propertyName: "Lines",
                returnType: typeof(int),
                declaringType: typeof(CustomMultiLineLabel),
                defaultValue: _defaultLineSetting,
                defaultBindingMode: BindingMode.TwoWay);

        public int Lines
        {
            get { return (int)GetValue(LinesProperty); }
            set { SetValue(LinesProperty, value); }
        }
    }
}
