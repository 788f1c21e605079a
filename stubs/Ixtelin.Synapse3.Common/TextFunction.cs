// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.TextFunction (the text-function assignment screen).
using System.Windows.Controls;
using Ixtelin.Synapse3.ButtonAssignment;

namespace Ixtelin.Synapse3.Common
{
	public class TextFunction : UserControl, BtnAssignmentScreenInterface
	{
		private readonly TextBox textBox = new TextBox();

		public TextFunction()
		{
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
