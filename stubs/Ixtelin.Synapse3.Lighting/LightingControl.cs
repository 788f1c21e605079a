// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Lighting.LightingControl (the lighting effect of a device's lighting page).
using System.Windows.Controls;
using Contract.LightingEffectsLib;

namespace Ixtelin.Synapse3.Lighting
{
	public class LightingControl : UserControl
	{
		private readonly ContentControl defaultEffect = new ContentControl();
		private readonly ContentControl keyEffect = new ContentControl();
		private readonly ContentControl stationEffect = new ContentControl();

		public LightingControl()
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
