// Stand-in for Gma.System.MouseKeyHook.Hook (creates the global keyboard hook; a global OS hook cannot run here, so the events it gives never fire).
using System;

namespace Gma.System.MouseKeyHook
{
	public static class Hook
	{
		/// <summary>
		/// A new set of global key events.
		/// </summary>
		public static IKeyboardMouseEvents GlobalEvents()
		{
			return new GlobalKeyEvents();
		}

		private class GlobalKeyEvents : IKeyboardMouseEvents
		{
			public event EventHandler<KeyEventArgsExt> KeyDownExt;

			public event EventHandler<KeyEventArgsExt> KeyUpExt;

			/// <summary>
			/// Unhooks: drops every handler.
			/// </summary>
			public void Dispose()
			{
				KeyDownExt = null;
				KeyUpExt = null;
			}
		}
	}
}
