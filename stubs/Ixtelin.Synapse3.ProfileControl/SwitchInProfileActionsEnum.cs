// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ProfileControl.SwitchInProfileActionsEnum (named values of a profile-switch action).
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ProfileControl
{
	/// <summary>
	/// A constant holder, not an enum: its values are compared with a SelectedProfileAction, which is an
	/// InterDevice_ProfileNavigationAssignment.
	/// </summary>
	public static class SwitchInProfileActionsEnum
	{
		/// <summary>
		/// No profile-switch action chosen.
		/// </summary>
		public const InterDevice_ProfileNavigationAssignment NONE = InterDevice_ProfileNavigationAssignment.NONE;
	}
}
