// Stand-in for the Synapse 3 host's button-assignment screens in Ixtelin.Synapse3.Common (DisableControl, HypershiftControl, MultiMedia, SwitchLighting, SwitchProfile, Windows8Charms, WindowsShortCuts, AssignMacro).
using System.Windows.Controls;
using Ixtelin.Synapse3.ButtonAssignment;

namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// Screen of the Disable function.
	/// </summary>
	public class DisableControl : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the Hypershift function.
	/// </summary>
	public class HypershiftControl : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the multimedia functions (shows a MultimediaModel).
	/// </summary>
	public class MultiMedia : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the lightpack switch (shows a SwitchLightingModel).
	/// </summary>
	public class SwitchLighting : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the profile switch (shows a SwitchProfileModel).
	/// </summary>
	public class SwitchProfile : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the Windows 8 charms (shows a Windows8CharmsModel).
	/// </summary>
	public class Windows8Charms : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the Windows shortcuts (shows a WindowsShortcutsModel).
	/// </summary>
	public class WindowsShortCuts : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the macro assignment (shows a MacrosConfigrationModel).
	/// </summary>
	public class AssignMacro : UserControl, BtnAssignmentScreenInterface
	{
	}
}
