// Stand-in for the Synapse 3 host's Synapse3.Macros.Common.Utilities.RzKeyConverter (modifier keys as the macro engine numbers and names them).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Synapse3.Macros.Common.Utilities
{
	public static class RzKeyConverter
	{
		/// <summary>
		/// The modifier flags (below the service's Extended and fn flags), with the name of each and its keys.
		/// </summary>
		private static readonly Modifier[] modifiers =
		{
			new Modifier(0x01, "Left Ctrl", Keys.LControlKey, Keys.ControlKey),
			new Modifier(0x02, "Left Shift", Keys.LShiftKey, Keys.ShiftKey),
			new Modifier(0x04, "Left Alt", Keys.LMenu, Keys.Menu),
			new Modifier(0x08, "Left Win", Keys.LWin),
			new Modifier(0x10, "Right Ctrl", Keys.RControlKey),
			new Modifier(0x20, "Right Shift", Keys.RShiftKey),
			new Modifier(0x40, "Right Alt", Keys.RMenu),
			new Modifier(0x80, "Right Win", Keys.RWin)
		};

		/// <summary>
		/// The modifier flag of a key (a System.Windows.Forms.Keys code), or 0 when the key is no modifier.
		/// </summary>
		public static int GetRzModifierForMappings(int keyCode)
		{
			Keys key = (Keys)keyCode & Keys.KeyCode;
			Modifier modifier = modifiers.FirstOrDefault(m => m.KeyCodes.Contains(key));
			return modifier == null ? 0 : modifier.Flag;
		}

		/// <summary>
		/// The names of the modifiers in the flags, each followed by " + " (empty when there is none).
		/// </summary>
		public static string GetRzModifierName(int modifierFlags)
		{
			StringBuilder name = new StringBuilder();
			foreach (Modifier modifier in modifiers.Where(m => (modifierFlags & m.Flag) != 0))
			{
				name.Append(modifier.Name).Append(" + ");
			}
			return name.ToString();
		}

		private class Modifier
		{
			public Modifier(int flag, string name, params Keys[] keys)
			{
				Flag = flag;
				Name = name;
				KeyCodes = new List<Keys>(keys);
			}

			public int Flag { get; private set; }

			public string Name { get; private set; }

			public List<Keys> KeyCodes { get; private set; }
		}
	}
}
