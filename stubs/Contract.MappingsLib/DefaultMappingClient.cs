// Stand-in for the Synapse service's DefaultMappingClient (the client for a device's factory mappings).
using System;
using Contract.Common;
using Contract.DefaultMappingsLib;

namespace Contract.MappingsLib
{
	public class DefaultMappingClient : IDisposable
	{
		/// <summary>
		/// Returns the factory mappings of the device's buttons (the stand-in service knows every device as a mouse).
		/// </summary>
		public DefaultMappings GetByDeviceHandle(long handle)
		{
			return new DefaultMappings { MappingList = ServiceStore.FactoryMappings() };
		}

		public void Dispose()
		{
		}
	}
}
