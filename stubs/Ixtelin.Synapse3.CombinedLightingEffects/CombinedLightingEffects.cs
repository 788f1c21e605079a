// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.CombinedLightingEffects.CombinedLightingEffects (the combined lighting effects of a device's lighting page).
using Ixtelin.Synapse3.Lighting;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
	public class CombinedLightingEffects : LightingControl
	{
		/// <summary>
		/// Called when the lighting page closes: drops the effects shown.
		/// </summary>
		public void Unload()
		{
			SetDefaultLightingEffect(null);
			SetKeyLightingEffect(null);
			SetStationLightingEffect(null);
		}

		/// <summary>
		/// Called when the app language changes (the stand-in shows no translated text).
		/// </summary>
		public void UtilityFunctions_LanguageChanged()
		{
		}
	}
}
