// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.SaveRemappedButton.MainWindow (the dialog "save the changed button assignment?": Save, Don't save or Cancel).
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.SaveRemappedButton
{
	public class MainWindow : Window
	{
		public MainWindow()
		{
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			StackPanel buttons = new StackPanel();
			buttons.Orientation = Orientation.Horizontal;
			buttons.Children.Add(ChoiceButton("Save", "Save"));
			buttons.Children.Add(ChoiceButton("Don't save", "DontSave"));
			buttons.Children.Add(ChoiceButton("Cancel", "Cancel"));
			Content = buttons;
		}

		/// <summary>
		/// The user's choice: "Save", "DontSave" or "Cancel" (empty if the window was closed without one).
		/// </summary>
		public string result { get; private set; } = string.Empty;

		private Button ChoiceButton(string text, string choice)
		{
			Button button = new Button();
			button.Content = text;
			button.Click += (sender, e) =>
			{
				result = choice;
				DialogResult = true;
			};
			return button;
		}
	}
}
