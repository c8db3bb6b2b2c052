/*
 * A checkbox view that exposes its checked state and color as bindable properties, both two-way by
 * default so a bound view model gets updates made on the control. Every change to IsChecked,
 * whether from the setter or a binding, goes through the static change callback, which raises
 * Checked on that instance.
 */
using System;
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class CustomCheckbox : View
    {
        /// <summary>
        /// The default is true, so a new checkbox starts checked. Xamarin.Forms runs the callback
        /// only when the stored value actually changes, so setting the same value again raises no
        /// Checked event.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create("IsChecked", typeof(bool), typeof(CustomCheckbox), true, propertyChanged: OnIsCheckedChanged, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create("Color", typeof(Color), typeof(CustomCheckbox), Color.Default, propertyChanged: null, defaultBindingMode: BindingMode.TwoWay);

        public event EventHandler Checked;

        /// <summary>
        /// Property-changed callbacks are static and shared, so the instance is recovered from the
        /// bindable argument before the event is raised.
        /// </summary>
        static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var customCheckbox = bindable as CustomCheckbox;
            customCheckbox?.OnChecked(new EventArgs());
        }

        /// <summary>
        /// Checked fires on both checking and unchecking, so handlers must read IsChecked to learn
        /// the new state.
        /// </summary>
        protected virtual void OnChecked(EventArgs e)
        {
            Checked?.Invoke(this, e);
        }

        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        public Color Color
        {
            get
            {
                return (Color)GetValue(ColorProperty);
            }
            set
            {
                SetValue(ColorProperty, value);
            }
        }
    }
}
