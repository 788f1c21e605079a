// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ButtonAssignment.ButtonAssignmentFactory (creates the assignment screen of a function).
using System;
using System.Collections.Generic;
using System.Windows;

namespace Ixtelin.Synapse3.ButtonAssignment
{
	public static class ButtonAssignmentFactory
	{
		/// <summary>
		/// Resource key of each function's name, with the screen that assigns it.
		/// </summary>
		private static readonly Dictionary<string, Func<BtnAssignmentScreenInterface>> screens =
			new Dictionary<string, Func<BtnAssignmentScreenInterface>>
			{
				{ "Function_DEFAULT", () => new DefaultButtonAssignment() },
				{ "Function_MOUSE_FUNCTION", () => new MouseFunction() },
				{ "Function_KEYBOARD_FUNCTION", () => new KeyboardFunction() },
				{ "Function_Text", () => new Common.TextFunction() },
				{ "Function_SENSITIVITY", () => new SensitivityType() },
				{ "Function_INTERDEVICE", () => new Common.InterDevice() },
				{ "Function_MACRO", () => new Common.AssignMacro() },
				{ "Function_SWITCH_PROFILE", () => new Common.SwitchProfile() },
				{ "Function_Switch", () => new Common.SwitchLighting() },
				{ "Function_LAUNCH_PROGRAM", () => new Common.LaunchProgram() },
				{ "Function_MULTIMEDIA", () => new Common.MultiMedia() },
				{ "Function_WINDOWS_8_CHARMS", () => new Common.Windows8Charms() },
				{ "Function_WINDOWS_SHORTCUTS", () => new Common.WindowsShortCuts() },
				{ "Function_DISABLE", () => new Common.DisableControl() },
				{ "Function_IXTELIN_HYPERSHIFT", () => new Common.HypershiftControl() }
			};

		/// <summary>
		/// Creates the screen of the function with this name (its text in the current language, in any case),
		/// or returns null when no function has that name.
		/// </summary>
		public static BtnAssignmentScreenInterface CreateandReturnObj(string type)
		{
			if (string.IsNullOrEmpty(type))
			{
				return null;
			}
			foreach (KeyValuePair<string, Func<BtnAssignmentScreenInterface>> screen in screens)
			{
				string name = Application.Current == null ? null : Application.Current.TryFindResource(screen.Key) as string;
				if (string.Equals(type, name ?? screen.Key, StringComparison.CurrentCultureIgnoreCase))
				{
					return screen.Value();
				}
			}
			return null;
		}
	}
}
