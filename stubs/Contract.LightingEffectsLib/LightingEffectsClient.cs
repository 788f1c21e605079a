// Stand-in for the Synapse service's Contract.LightingEffectsLib.LightingEffectsClient (reads the lightpac in use).
using System;
using Contract.Common;

namespace Contract.LightingEffectsLib
{
	public class LightingEffectsClient : IDisposable
	{
		/// <summary>
		/// Returns the lightpac in use, or null when there is none.
		/// </summary>
		public LightingEffects GetActiveLightPacSync()
		{
			return ServiceStore.GetActiveLightPac();
		}

		public void Dispose()
		{
		}
	}
}
