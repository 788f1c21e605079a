// Stand-in for the Synapse service's ProfileControllerClient (reads a device's profiles and sets the active one).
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

		public void Dispose()
		{
		}
	}
}
