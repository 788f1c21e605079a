// Stand-in for the Synapse service's assignment groups in Contract.MappingsLib (the details of each kind of assignment a mapping can hold).
using System;
using Contract.Common;

namespace Contract.MappingsLib
{
	public class KeyAssignment
	{
		public ushort Scancode { get; set; }

		public ushort VirtualKey { get; set; }

		public ExtendedKey ExtendedKey { get; set; }

		public Modifier Modifier { get; set; }
	}

	// Turbo (auto-fire) setting of a key or mouse assignment.
	public class TurboSetting
	{
		public bool IsTurbo { get; set; }

		public int KeysPerSecond { get; set; }
	}

	public class KeyGroup
	{
		public KeyAssignment KeyAssignment { get; set; } = new KeyAssignment();

		public TurboSetting TurboMode { get; set; } = new TurboSetting();
	}

	public class MouseGroup
	{
		public MouseAssignment MouseAssignment { get; set; }

		public TurboSetting TurboMode { get; set; } = new TurboSetting();
	}

	public class MacroGroup
	{
		public Guid Id { get; set; }

		public int RepeatCount { get; set; }

		public MacroPlaybackOption MacroPlaybackOption { get; set; }
	}

	public class LaunchGroup
	{
		public Guid Id { get; set; }

		public string Path { get; set; } = string.Empty;

		public string Url { get; set; } = string.Empty;
	}

	public class MultimediaGroup
	{
		public MultimediaAssignment MultimediaAssignment { get; set; }
	}

	public class SensitivityGroup
	{
		public SensitivityAssignment SensitivityAssignment { get; set; }

		public bool Independent { get; set; }

		public uint X { get; set; }

		public uint Y { get; set; }
	}

	public class TextBlockGroup
	{
		public Guid Id { get; set; }

		public string Text { get; set; } = string.Empty;
	}

	public class Windows8CharmsGroup
	{
		public Windows8CharmsAssignment Windows8CharmsAssignment { get; set; }
	}

	public class WindowsShortcutGroup
	{
		public WindowsShortcutAssignment WindowsShortcutAssignment { get; set; }
	}

	public class ProfileNavigationGroup
	{
		public ProfileNavigationAssignment ProfileNavigationAssignment { get; set; }
	}

	public class KeymapGroup
	{
		public Guid Id { get; set; }

		public string Name { get; set; } = string.Empty;

		public KeymapAssignmentType KeymapAssignmentType { get; set; }

		public Guid LightpackGuid { get; set; }
	}

	// An assignment that acts on another device (Inter-device): which device, and what it does there.
	public class InterDeviceGroup
	{
		public ushort PID { get; set; }

		public ushort EID { get; set; }

		public InterDeviceType InterDeviceType { get; set; }

		public Guid Guid { get; set; }

		public Guid LightpackGuid { get; set; }

		public Profile ProfileGroup { get; set; } = new Profile();

		public KeymapGroup KeymapGroup { get; set; } = new KeymapGroup();

		public ProfileNavigationGroup ProfileNavigationGroup { get; set; } = new ProfileNavigationGroup();

		public SensitivityGroup SensitivityGroup { get; set; } = new SensitivityGroup();
	}

	// The physical button a mapping belongs to (its index on the device).
	public class MappingButton
	{
		public int ButtonMapping { get; set; }
	}

	// What the button does when it runs a macro that was recorded on the device itself.
	public class ButtonFunctionalityMap
	{
		public bool IsCustomMacro { get; set; }

		public string CustomMacroName { get; set; }

		public string MacroID { get; set; }

		public bool IsCustommacro()
		{
			return IsCustomMacro || !string.IsNullOrEmpty(MacroID);
		}
	}
}
