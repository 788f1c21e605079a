// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.LowPowerModeEffects.LowPowerModeEffects (the low power mode setting of a device's power page).
using System.Windows.Controls;
using Contract.Common;

namespace Ixtelin.Synapse3.LowPowerModeEffects
{
	public class LowPowerModeEffects : UserControl
	{
		/// <summary>
		/// Takes the device whose setting the control shows.
		/// </summary>
		public void SetAndLoadDevice(Device device)
		{
			Content = device?.Name;
		}
	}
}
