// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Configurator.Plugins.PluginNames (the host's plug-ins by their number in UtilityFunctions.pluginListDictionary).
namespace Ixtelin.Synapse3.Configurator.Plugins
{
	public enum PluginNames
	{
		Macro = 0
	}
}
