// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.CommonResources.Common.RzTabItem (a tab of the sub-menu tab control).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonResources.Common
{
	public class RzTabItem : TabItem
	{
	}
}
