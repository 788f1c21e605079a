// Stand-in for the Synapse 3 host's button configurator in Ixtelin.Synapse3.Common (its view, its model, the button-group handler and the busy flag).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// The button configurator view a plug-in opens for its buttons.
	/// </summary>
	public class ButtonAssignment : UserControl
	{
		/// <summary>
		/// Settings path of the device the configurator works for (e.g. "Darlene").
		/// </summary>
		public string CommonSettingPath { get; set; }

		/// <summary>
		/// The plug-in view that opened the configurator (where it returns to).
		/// </summary>
		public UserControl HomeView { get; set; }

		public ButtonAssignmentBaseModel Model
		{
			get { return DataContext as ButtonAssignmentBaseModel; }
			set { DataContext = value; }
		}
	}

	/// <summary>
	/// The model behind the button configurator view.
	/// </summary>
	public class ButtonAssignmentBaseModel
	{
	}

	/// <summary>
	/// Keeps the host's button models in step with the button groups.
	/// </summary>
	public static class ButtonGroupHandler
	{
		/// <summary>
		/// Tells the host that the button models changed. The stand-in keeps no button models of its own,
		/// so there is nothing to refresh.
		/// </summary>
		public static void UpdateButtonModel()
		{
		}
	}

	/// <summary>
	/// The host's busy indicator.
	/// </summary>
	public static class BusyAnimation
	{
		/// <summary>
		/// Whether the host is busy (e.g. saving a profile).
		/// </summary>
		public static bool IsBusy { get; set; }
	}
}
