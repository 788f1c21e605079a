// Stand-in for the Synapse service's Contract.LightingEffectsLib.LightingEffectsClient (saves and lists lightpacs, sets and reads the lightpac in use).
using System;
using System.Collections.Generic;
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

		/// <summary>
		/// Returns the lightpacs saved.
		/// </summary>
		public List<LightingEffects> GetAllLightPacsSync()
		{
			return ServiceStore.GetLightPacs();
		}

		/// <summary>
		/// Saves a lightpac.
		/// </summary>
		public void Add(LightingEffects lightPac)
		{
			ServiceStore.AddLightPac(lightPac);
		}

		/// <summary>
		/// Makes the lightpac with this id the one in use.
		/// </summary>
		public void SetActiveLightPacSync(Guid id)
		{
			ServiceStore.SetActiveLightPac(id);
		}

		public void Dispose()
		{
		}
	}
}
