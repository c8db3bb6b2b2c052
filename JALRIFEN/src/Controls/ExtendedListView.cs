using System.Windows.Input;
using Xamarin.Forms;

namespace JALRIFEN.Controls
{
    public class ExtendedListView : ListView
    {
        public static readonly BindableProperty ItemTapCommandProperty =
			BindableProperty.Create(
            "ItemTapCommand",
            typeof(ICommand),
			typeof(ExtendedListView),
            propertyChanged: null, defaultBindingMode: BindingMode.TwoWay);

        public ExtendedListView()
		{
			ItemTapped += OnItemTapped;
		}

        public ICommand ItemTapCommand
		{
			get { return (ICommand)GetValue(ItemTapCommandProperty); }
			set { SetValue(ItemTapCommandProperty, value); }
		}

        /// <summary>
        /// Null items are ignored. CanExecute and Execute both receive the tapped item. Selection
        /// is left in place.
        /// </summary>
        void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (e.Item == null)
				return;

			if (ItemTapCommand != null && ItemTapCommand.CanExecute(e.Item))
				ItemTapCommand.Execute(e.Item);
		}
    }
}
