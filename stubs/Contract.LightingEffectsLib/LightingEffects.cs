// Stand-in for the Synapse service's Contract.LightingEffectsLib.LightingEffects (a lightpac: a named lighting effect; two lightpacs with the same Guid are the same lightpac).
using System;

namespace Contract.LightingEffectsLib
{
	public class LightingEffects
	{
		public Guid Guid { get; set; }

		public string Name { get; set; }

		public override bool Equals(object obj)
		{
			LightingEffects other = obj as LightingEffects;
			return other != null && other.Guid == Guid;
		}

		public override int GetHashCode()
		{
			return Guid.GetHashCode();
		}
	}
}
