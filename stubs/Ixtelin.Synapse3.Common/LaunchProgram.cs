// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.LaunchProgram (the launch-program assignment screen: a program or a website).
using System.Windows.Controls;
using Ixtelin.Synapse3.ButtonAssignment;

namespace Ixtelin.Synapse3.Common
{
	public class LaunchProgram : UserControl, BtnAssignmentScreenInterface
	{
		private readonly TextBox websiteBox = new TextBox();

		public LaunchProgram()
		{
			websiteBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("SiteAddress") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
			Content = websiteBox;
		}

		/// <summary>
		/// Whether the website address box has the keyboard focus (keys typed there are no shortcuts).
		/// </summary>
		public bool IsWebsiteBoxFocused()
		{
			return websiteBox.IsKeyboardFocusWithin;
		}
	}
}
