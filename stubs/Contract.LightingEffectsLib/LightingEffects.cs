// Stand-in for the Synapse service's Contract.LightingEffectsLib.LightingEffects (a lightpac: a named lighting effect).
using System;

namespace Contract.LightingEffectsLib
{
	public class LightingEffects
	{
		public Guid Guid { get; set; }

		public string Name { get; set; }
	}
}
