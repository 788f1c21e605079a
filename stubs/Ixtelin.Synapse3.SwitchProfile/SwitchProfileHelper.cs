// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.SwitchProfile.SwitchProfileHelper (reads a button's profile-switch assignment for its screen).
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.SwitchProfile
{
	public static class SwitchProfileHelper
	{
		/// <summary>
		/// The assignment text the profile-switch screen loads: the text of a navigation (next, previous...) or,
		/// for a switch to one profile, "text|profile id" and "|lightpac id" when a lightpac switches with it.
		/// </summary>
		public static string GetAssignmentFromSwitchProfileButtonModel(ButtonModel button)
		{
			if (button == null)
			{
				return string.Empty;
			}
			SwitchProfileModel model = button.ButtonAssignmentModel as SwitchProfileModel;
			if (model == null)
			{
				return button.AssignmentValue;
			}
			switch (model.SelectedProfileAction)
			{
				case InterDevice_ProfileNavigationAssignment.NEXT_ONBOARDMEMORY_PROFILE:
				case InterDevice_ProfileNavigationAssignment.PREVIOUS_ONBOARDMEMORY_PROFILE:
				case InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_ONBOARDMEMORY_PROFILE:
				case InterDevice_ProfileNavigationAssignment.NONE:
					return model.SelectedProfileAction.GetLocalizedValue();
			}
			if (model.SelectedProfile == null)
			{
				return model.SelectedProfileAction.GetLocalizedValue();
			}
			string value = button.AssignmentValue + "|" + model.SelectedProfile.ProfileId;
			if (model.SwitchLightpacsProfile && model.SelectedLightPac != null)
			{
				value += "|" + model.SelectedLightPac.Guid;
			}
			return value;
		}
	}
}
