// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.TextFunction (the text-function assignment screen: the text of the TextFunctionModel it shows).
using System.Windows.Controls;
using Ixtelin.Synapse3.ButtonAssignment;

namespace Ixtelin.Synapse3.Common
{
	public class TextFunction : UserControl, BtnAssignmentScreenInterface
	{
		private readonly TextBox textBox = new TextBox();

		public TextFunction()
		{
			textBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("TextValue") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
			Content = textBox;
		}

		/// <summary>
		/// Whether the text box has the keyboard focus (keys typed there are no shortcuts).
		/// </summary>
		public bool IsTextBoxFocused()
		{
			return textBox.IsKeyboardFocusWithin;
		}
	}
}
