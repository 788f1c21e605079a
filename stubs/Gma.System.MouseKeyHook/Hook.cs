// Stand-in for Gma.System.MouseKeyHook.Hook (the keyboard hook: this replacement raises the key events of the app's own input, not of the whole system).
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Forms = System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
	public static class Hook
	{
		/// <summary>
		/// A new set of key events, raised for every key pressed or released while the app has the keyboard.
		/// </summary>
		public static IKeyboardMouseEvents GlobalEvents()
		{
			return new GlobalKeyEvents();
		}

		private class GlobalKeyEvents : IKeyboardMouseEvents
		{
			private const uint MAPVK_VK_TO_VSC_EX = 4;

			public GlobalKeyEvents()
			{
				InputManager.Current.PreProcessInput += InputManager_PreProcessInput;
			}

			public event EventHandler<KeyEventArgsExt> KeyDownExt;

			public event EventHandler<KeyEventArgsExt> KeyUpExt;

			/// <summary>
			/// Unhooks: no more key events are raised.
			/// </summary>
			public void Dispose()
			{
				InputManager.Current.PreProcessInput -= InputManager_PreProcessInput;
				KeyDownExt = null;
				KeyUpExt = null;
			}

			[DllImport("user32.dll")]
			private static extern uint MapVirtualKey(uint code, uint mapType);

			private void InputManager_PreProcessInput(object sender, PreProcessInputEventArgs e)
			{
				KeyEventArgs key = e.StagingItem.Input as KeyEventArgs;
				if (key == null || (key.RoutedEvent != Keyboard.PreviewKeyDownEvent && key.RoutedEvent != Keyboard.PreviewKeyUpEvent))
				{
					return;
				}

				int virtualKey = KeyInterop.VirtualKeyFromKey(key.Key == Key.System ? key.SystemKey : key.Key);
				Forms.Keys keyData = (Forms.Keys)virtualKey;
				if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) keyData |= Forms.Keys.Control;
				if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) keyData |= Forms.Keys.Shift;
				if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)) keyData |= Forms.Keys.Alt;
				uint scanCode = MapVirtualKey((uint)virtualKey, MAPVK_VK_TO_VSC_EX);
				KeyEventArgsExt keyExt = new KeyEventArgsExt(keyData, (int)(scanCode & 0xFF), (scanCode & 0xFF00) == 0xE000);

				(key.RoutedEvent == Keyboard.PreviewKeyDownEvent ? KeyDownExt : KeyUpExt)?.Invoke(this, keyExt);
				if (keyExt.Handled)
				{
					key.Handled = true;
				}
			}
		}
	}
}
