// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.MacroModel.MacroModel (the macro editor's model and its names of the device's own macros).
using System.Collections.Generic;

namespace Ixtelin.Synapse3.MacroModel
{
	public class MacroModel
	{
		/// <summary>
		/// Names shown for macros recorded on the device itself, by kind ("default": a macro the app did not record).
		/// </summary>
		public static Dictionary<string, string> MacroNameMappings = new Dictionary<string, string>
		{
			{ "default", "On-The-Fly Macro" }
		};
	}
}
