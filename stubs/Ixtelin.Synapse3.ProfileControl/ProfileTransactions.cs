// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ProfileControl.ProfileTransactions (the profile being created and the saving of a profile's settings).
using System.Collections.Generic;
using Contract.Common;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ProfileControl
{
	public static class ProfileTransactions
	{
		/// <summary>
		/// Id (as text) of the current device's profile being created or edited; empty when there is none.
		/// </summary>
		public static string CurrentProfileCreation { get; private set; } = string.Empty;

		/// <summary>
		/// Makes the current device's profile at this place (0-based) the profile being created or edited.
		/// </summary>
		public static void UpdateCurrentProfileCreation(uint profileIndex)
		{
			DeviceInfo device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
			if (device == null)
			{
				CurrentProfileCreation = string.Empty;
				return;
			}
			using (ProfileControllerClient client = new ProfileControllerClient())
			{
				List<Profile> profiles = client.GetProfilesByDeviceHandle(device.Handle);
				CurrentProfileCreation = profiles != null && profileIndex < profiles.Count ? profiles[(int)profileIndex].ID.ToString() : string.Empty;
			}
		}

		/// <summary>
		/// Saves the performance settings of the profile. The stand-in service keeps no performance settings and the
		/// sensitivity controls of the stand-ins only show the values handed to them, so the stand-in saves nothing.
		/// </summary>
		public static void SavePerfManagerSettings()
		{
		}
	}
}
