// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator (the battery indicator of a wireless device; its DataContext is the battery view model).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.BatteryIndicator
{
	public class NewBatteryIndicator : UserControl
	{
	}
}
