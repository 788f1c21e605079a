// Stand-in for the Synapse 3 host's transition control (a content host that moves to the next configurator view).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonResources.Common
{
	public class TransitionControl : ContentControl
	{
		public void MoveTo(object view)
		{
			Content = view;
		}
	}
}
