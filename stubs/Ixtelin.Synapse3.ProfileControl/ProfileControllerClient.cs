// Stand-in for the Synapse service's ProfileControllerClient (reads a device's profiles, sets the active one, deletes one).
using System;
using System.Collections.Generic;
using Contract.Common;

namespace Ixtelin.Synapse3.ProfileControl
{
	public class ProfileControllerClient : IDisposable
	{
		public List<Profile> GetProfilesByDeviceHandle(long handle)
		{
			return ServiceStore.GetProfiles(handle);
		}

		public Profile GetActiveProfileByDeviceHandle(long handle)
		{
			return ServiceStore.GetActiveProfile(handle);
		}

		/// <summary>
		/// Makes the profile the active one of its device (adding it when the device does not have it yet,
		/// renaming it when the name differs). Returns false when the profile names no known device.
		/// </summary>
		public bool Set(Profile profile)
		{
			return ServiceStore.SetProfile(profile);
		}

		/// <summary>
		/// Deletes the profile from its device with its mappings (the device's first profile becomes active when the
		/// deleted one was). Returns false when nothing was deleted: the profile is unknown or its device's only one.
		/// </summary>
		public bool Delete(Profile profile)
		{
			return ServiceStore.DeleteProfile(profile);
		}

		public void Dispose()
		{
		}
	}
}
