// Stand-in for the Synapse service's Contract.MappingsLib.MappingClient (reads and sets the button mappings of a device's profile).
using System;
using Contract.Common;

namespace Contract.MappingsLib
{
	public class MappingClient : IDisposable
	{
		/// <summary>
		/// Returns the mappings of the device's active profile, with the device and the profile.
		/// </summary>
		public Mappings GetByDeviceHandle(long handle)
		{
			return ServiceStore.GetMappings(handle);
		}

		/// <summary>
		/// Sets the given mappings in the given profile (the active one when none is given); each replaces
		/// the profile's mapping of the same input and layer. Raises DeviceEventsClient.OnEventSetMappingsChanged.
		/// </summary>
		public void Set(Mappings mappings)
		{
			ServiceStore.SetMappings(mappings);
		}

		public void Dispose()
		{
		}
	}
}
