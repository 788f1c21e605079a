// Stand-in for Gma.System.MouseKeyHook.KeyEventArgsExt (key event of the global keyboard hook, with the scan code).
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
	public class KeyEventArgsExt : KeyEventArgs
	{
		public KeyEventArgsExt(Keys keyData, int scanCode, bool isExtended)
			: base(keyData)
		{
			ScanCode = scanCode;
			IsExtended = isExtended;
		}

		public int ScanCode { get; private set; }

		/// <summary>
		/// Whether the key is an extended key (its scan code has the E0 prefix).
		/// </summary>
		public bool IsExtended { get; private set; }
	}
}
