// Stand-in for the Synapse 3 host's list-type button-assignment screens: the functions of the model the screen shows (its DataContext) as a list, the chosen one as the model's selection.
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixtelin.Synapse3.ButtonAssignment
{
	public abstract class ListAssignmentScreen : UserControl, BtnAssignmentScreenInterface
	{
		/// <summary>
		/// Lists the model's itemsPath, each shown by its displayPath, with the model's selectedPath as the chosen one.
		/// </summary>
		protected ListAssignmentScreen(string itemsPath, string selectedPath, string displayPath)
		{
			Content = CreateList(itemsPath, selectedPath, displayPath);
		}

		/// <summary>
		/// A list of the model's itemsPath, each shown by its displayPath, with the model's selectedPath as the chosen one.
		/// </summary>
		protected static ListBox CreateList(string itemsPath, string selectedPath, string displayPath)
		{
			ListBox list = new ListBox { DisplayMemberPath = displayPath };
			list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(itemsPath));
			list.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(selectedPath) { Mode = BindingMode.TwoWay, Converter = new ChoiceOnly() });
			return list;
		}

		/// <summary>
		/// Hands on only a chosen item: a list that loses its selection (its items change) leaves the model's choice as it is.
		/// </summary>
		protected class ChoiceOnly : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return value;
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return value ?? Binding.DoNothing;
			}
		}
	}
}
