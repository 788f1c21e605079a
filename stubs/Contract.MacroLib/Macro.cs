// Stand-in for the Synapse service's Contract.MacroLib macro contracts (a recorded macro, its kind, and the ids of the mouse functions a macro records).
using System;

namespace Contract.MacroLib
{
	public enum MacroType
	{
		Workflow,
		Loop,
		InfiniteLoop
	}

	public enum MacroRecord
	{
		ScrollModeSwitch = 14,
		Mod = 15
	}

	public enum MacroRecordStart
	{
		RepeatScrollUp = 16,
		RepeatScrollDown,
		RepeatScrollLeft,
		RepeatScrollRight
	}

	public class Macro
	{
		public Guid Guid { get; set; }

		public string Name { get; set; }

		public MacroType Type { get; set; }
	}
}
