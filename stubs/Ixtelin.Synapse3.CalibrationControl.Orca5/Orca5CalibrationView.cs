// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.CalibrationControl.Orca5.Orca5CalibrationView (the surface calibration view; its DataContext is the calibration view model).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CalibrationControl.Orca5
{
	public class Orca5CalibrationView : UserControl
	{
	}
}
