// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Configurator.Plugins.IConfiguratorPlugin (a configurator plug-in, such as the macro configurator, that a device page opens).
using System.Collections.Generic;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
	public interface IConfiguratorPlugin
	{
		/// <summary>
		/// Fills in the plug-in's settings.
		/// </summary>
		void LoadSettings(ref List<ConfiguratorPluginSettings> settings);

		/// <summary>
		/// Hands the plug-in the app's settings for the device (name to value).
		/// </summary>
		void InformApp(Dictionary<string, object> settingsFromApp);

		/// <summary>
		/// Creates the plug-in's view for the device.
		/// </summary>
		void ShowPluginView(out dynamic view, Dictionary<string, object> settingsFromApp);
	}
}
