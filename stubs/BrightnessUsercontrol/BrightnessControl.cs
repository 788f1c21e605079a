// Stand-in for the Synapse 3 host's BrightnessUsercontrol.BrightnessControl (the brightness slider of a device's lighting page).
using System.Windows.Controls;

namespace BrightnessUsercontrol
{
	public class BrightnessControl : UserControl
	{
		public BrightnessControl()
		{
			Content = new Slider { Minimum = 0, Maximum = 100 };
		}

		/// <summary>
		/// Called when the lighting page opens (the stand-in has nothing to load).
		/// </summary>
		public void OnLoad()
		{
		}

		/// <summary>
		/// Called when the lighting page closes (the stand-in has nothing to release).
		/// </summary>
		public void Unload()
		{
		}
	}
}
