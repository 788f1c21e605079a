// Stand-in for the Synapse service's Contract.MappingsLib.Mappings (the mappings of a device's profile).
using System.Collections.Generic;
using Contract.Common;

namespace Contract.MappingsLib
{
	public class Mappings
	{
		public Device Device { get; set; }

		public Profile Profile { get; set; }

		public List<Mapping> MappingList { get; set; } = new List<Mapping>();
	}
}
