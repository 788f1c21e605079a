// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Plugins.PluginType (the kinds of plug-in, numbered as in UtilityFunctions.pluginListDictionary).
namespace Ixtelin.Synapse3.Plugins
{
	public enum PluginType
	{
		Lighting = 2
	}
}
