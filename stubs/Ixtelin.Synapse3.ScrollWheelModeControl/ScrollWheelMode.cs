// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ScrollWheelModeControl.ScrollWheelMode (the scroll wheel mode switch of a mouse page).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ScrollWheelModeControl
{
	public class ScrollWheelMode : UserControl
	{
	}
}
