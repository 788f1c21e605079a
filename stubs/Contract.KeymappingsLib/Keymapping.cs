// Stand-in for the Synapse service's Contract.KeymappingsLib.Keymapping (a key-mapping profile of another device).
using System;

namespace Contract.KeymappingsLib
{
	public class Keymapping
	{
		public Guid Id { get; set; }

		public string Name { get; set; }
	}
}
