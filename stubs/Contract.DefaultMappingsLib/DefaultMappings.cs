// Stand-in for the Synapse service's Contract.DefaultMappingsLib.DefaultMappings (the factory mappings of a device's buttons).
using System.Collections.Generic;
using Contract.MappingsLib;

namespace Contract.DefaultMappingsLib
{
	public class DefaultMappings
	{
		public List<Mapping> MappingList { get; set; } = new List<Mapping>();
	}
}
