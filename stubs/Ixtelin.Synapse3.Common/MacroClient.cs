// Stand-in for the Synapse service's MacroClient (reads and saves the recorded macros).
using System;
using System.Collections.Generic;
using Contract.Common;
using Contract.MacroLib;

namespace Ixtelin.Synapse3.Common
{
	public class MacroClient : IDisposable
	{
		/// <summary>
		/// Returns the macro with this id, or null when there is none.
		/// </summary>
		public Macro Get(Guid id)
		{
			return ServiceStore.GetMacro(id);
		}

		/// <summary>
		/// Returns every macro with only its id and name filled in.
		/// </summary>
		public List<Macro> GetAllNameAndIdOnly()
		{
			return ServiceStore.GetMacroNamesAndIds();
		}

		/// <summary>
		/// Saves a recorded macro.
		/// </summary>
		public void Add(Macro macro)
		{
			ServiceStore.AddMacro(macro);
		}

		public void Dispose()
		{
		}
	}
}
