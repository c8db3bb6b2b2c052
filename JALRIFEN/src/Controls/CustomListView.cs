/*
 * A ListView that passes each tap on a non-null item to a bindable command, with the tapped item
 * as the command parameter. After the command runs it clears the selection, so the row does not
 * stay selected.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class CustomListView : ListView
    {
        public static readonly BindableProperty ItemTapCommandProperty =
            BindableProperty.Create(
            "ItemTapCommand",
            typeof(ICommand),
            typeof(CustomListView),
            propertyChanged: null, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The handler is attached once per instance here and is never detached.
        /// </summary>
        public CustomListView()
        {
            ItemTapped += OnItemTapped;
        }

        public ICommand ItemTapCommand
        {
            get { return (ICommand)GetValue(ItemTapCommandProperty); }
            set { SetValue(ItemTapCommandProperty, value); }
        }

        /// <summary>
        /// CanExecute and Execute both receive the tapped item. Null items are ignored.
        /// </summary>
        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            if (ItemTapCommand != null && ItemTapCommand.CanExecute(e.Item))
            {
                ItemTapCommand.Execute(e.Item);
                // The selection is cleared only when the command ran. A null command, or
                // CanExecute returning false, leaves the tapped row selected.
                SelectedItem = null;
            }
        }
    }
}
