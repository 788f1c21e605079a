// Stand-in for Gma.System.MouseKeyHook.IKeyboardMouseEvents (the key events of a keyboard hook).
using System;

namespace Gma.System.MouseKeyHook
{
	public interface IKeyboardMouseEvents : IDisposable
	{
		event EventHandler<KeyEventArgsExt> KeyDownExt;

		event EventHandler<KeyEventArgsExt> KeyUpExt;
	}
}
