// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.PluginModel (the host's description of a plug-in or module in its menu).
namespace Ixtelin.Synapse3.Common
{
	public class PluginModel
	{
		/// <summary>
		/// Name shown in the menu.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Code of the module (see Constants).
		/// </summary>
		public string PluginCode { get; set; }

		/// <summary>
		/// Kind of plug-in, a key of UtilityFunctions.pluginListDictionary.
		/// </summary>
		public string Type { get; set; }
	}
}
