// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.DynamicTabMenuControl.TabMenu (the app's device tab menu; its DataContext is a TabMenuVM).
using System.Windows.Controls;
using Contract.Common;

namespace Ixtelin.Synapse3.DynamicTabMenuControl
{
	public class TabMenu : UserControl
	{
		/// <summary>
		/// The device whose tab is selected.
		/// </summary>
		public Device SelectedDevice { get; set; }

		/// <summary>
		/// The profile selected on that device (the plug-in's own profile type).
		/// </summary>
		public object GetSelectedProfile { get; set; }
	}
}
