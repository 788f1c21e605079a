// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.CombinedLightingEffects.CombinedLightingEffects (the combined lighting effects of a device's lighting page).
using System.Windows.Controls;
using Contract.LightingEffectsLib;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
	public class CombinedLightingEffects : UserControl
	{
		private readonly ContentControl defaultEffect = new ContentControl();
		private readonly ContentControl keyEffect = new ContentControl();
		private readonly ContentControl stationEffect = new ContentControl();

		public CombinedLightingEffects()
		{
			StackPanel panel = new StackPanel();
			panel.Children.Add(defaultEffect);
			panel.Children.Add(keyEffect);
			panel.Children.Add(stationEffect);
			Content = panel;
		}

		/// <summary>
		/// Called when the lighting page opens (the effects come in through the Set... methods).
		/// </summary>
		public void OnLoad()
		{
		}

		/// <summary>
		/// Called when the lighting page closes: drops the effects shown.
		/// </summary>
		public void Unload()
		{
			defaultEffect.Content = null;
			keyEffect.Content = null;
			stationEffect.Content = null;
		}

		/// <summary>
		/// Called when the app language changes (the stand-in shows no translated text).
		/// </summary>
		public void UtilityFunctions_LanguageChanged()
		{
		}

		public void SetDefaultLightingEffect(LightingEffects effect)
		{
			defaultEffect.Content = effect?.Name;
		}

		public void SetKeyLightingEffect(LightingEffectsDS effect)
		{
			keyEffect.Content = effect;
		}

		public void SetStationLightingEffect(LightingEffectsDS effect)
		{
			stationEffect.Content = effect;
		}
	}
}
