// Stand-in for the Synapse service's DefaultMappingClient (the client for a device's factory mappings).
using System;
using Contract.DefaultMappingsLib;

namespace Contract.MappingsLib
{
	public class DefaultMappingClient : IDisposable
	{
		/// <summary>
		/// Returns the factory mappings of the device's buttons. The stand-in service knows no factory data: a
		/// newly plugged device starts with empty mappings, so its factory list is empty too.
		/// </summary>
		public DefaultMappings GetByDeviceHandle(long handle)
		{
			return new DefaultMappings();
		}

		public void Dispose()
		{
		}
	}
}
