// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.CommonViews.DualDongle.DonglePairingLaunch (the entry to the dongle pairing of a dual-mode wireless device).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.DualDongle
{
	public class DonglePairingLaunch : UserControl
	{
	}
}
