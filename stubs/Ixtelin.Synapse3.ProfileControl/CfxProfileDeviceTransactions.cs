// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ProfileControl.CfxProfileDeviceTransactions (loads a device's ghost-profile mapping).
namespace Ixtelin.Synapse3.ProfileControl
{
	public static class CfxProfileDeviceTransactions
	{
		/// <summary>
		/// Loads the mapping of the ghost profile (the profile the device runs without the app) into the host.
		/// The stand-in service keeps no ghost profiles, so there is nothing to load.
		/// </summary>
		public static void LoadGhostProfileMapping(string ghostProfile)
		{
		}
	}
}
