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
			websiteBox.TextChanged += WebsiteBox_TextChanged;
			Content = websiteBox;
		}

		/// <summary>
		/// An address typed in the box makes the website, not a program, what the button launches.
		/// </summary>
		private void WebsiteBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			Model.LaunchProgramsModel model = DataContext as Model.LaunchProgramsModel;
			if (model != null && websiteBox.IsKeyboardFocusWithin)
			{
				model.SelectedWebsite = true;
				model.SelectedProgram = false;
			}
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
