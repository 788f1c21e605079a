// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.CommonResources.Common.RzSubMenuTabControl (the tab control of a plug-in's sub-menu).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonResources.Common
{
	public class RzSubMenuTabControl : TabControl
	{
		/// <summary>
		/// Direction of the navigation that selects a tab: 1 forward, -1 back.
		/// </summary>
		public int IsBackForward { get; set; }

		/// <summary>
		/// Selects the tab at index, as a choice from the sub-menu drop-down.
		/// </summary>
		public void IsSelectedTabFromDropDown(int index)
		{
			if (index >= 0 && index < Items.Count)
			{
				SelectedIndex = index;
			}
		}
	}
}
