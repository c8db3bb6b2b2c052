/*
 * A Picker with a bindable float FontSize, defaulting to 12, that asks layout to measure it again
 * whenever the selected index changes, because the text it shows changes with the selection.
 */
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(float), typeof(CustomPicker), 12f, defaultBindingMode: BindingMode.TwoWay);

        public float FontSize
        {
            get { return (float)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The base handling runs first. Only SelectedIndex changes call InvalidateMeasure; all
            // other properties pass through unchanged.
            if (propertyName == SelectedIndexProperty.PropertyName)
                InvalidateMeasure();
        }
    }
}
