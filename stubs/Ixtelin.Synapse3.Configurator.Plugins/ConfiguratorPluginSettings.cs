// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Configurator.Plugins.ConfiguratorPluginSettings (one setting that a configurator plug-in loads).
namespace Ixtelin.Synapse3.Configurator.Plugins
{
	public class ConfiguratorPluginSettings
	{
	}
}
