// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.ApplicationSetting (the app's settings and its current-device state, one instance for the app).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixtelin.Synapse3.Common
{
	using global::Contract.Common;

	public class ApplicationSetting
	{
		/// <summary>
		/// The one instance (read directly by some callers, so it exists from the start).
		/// </summary>
		public static ApplicationSetting _instance = new ApplicationSetting();

		public ApplicationSetting()
		{
			PlugedDevices = new ObservableCollection<Device>();
			EnglishDictionary = new Dictionary<string, string>
			{
				{ "LeftClick", "Left Click" },
				{ "Play_Sequence", "Play Sequence" },
				{ "RepeatScrollUp", "Repeat Scroll Up" },
				{ "RepeatScrollDown", "Repeat Scroll Down" },
				{ "RepeatScrollLeft", "Repeat Scroll Left" },
				{ "RepeatScrollRight", "Repeat Scroll Right" },
				{ "ScrollModeSwitch", "Scroll Mode Switch" },
				{ "Sensitivity_Clutch", "Sensitivity Clutch" },
				{ "On_The_Fly_Sensitivity", "On-The-Fly Sensitivity" },
				{ "DEFAULT", "DEFAULT" },
				{ "assignmentTypeMouse", "Mouse" },
				{ "Function_DEFAULT", "DEFAULT" },
				{ "Function_KEYBOARD_FUNCTION", "KEYBOARD FUNCTION" },
				{ "Function_MOUSE_FUNCTION", "MOUSE FUNCTION" },
				{ "Function_SENSITIVITY", "SENSITIVITY" },
				{ "Function_MACRO", "MACRO" },
				{ "Function_IXTELIN_HYPERSHIFT", "IXTELIN HYPERSHIFT" },
				{ "Function_SWITCH_PROFILE", "SWITCH PROFILE" },
				{ "Function_Switch", "SWITCH LIGHTING" },
				{ "Function_LAUNCH_PROGRAM", "LAUNCH PROGRAM" },
				{ "Function_MULTIMEDIA", "MULTIMEDIA" },
				{ "Function_WINDOWS_SHORTCUTS", "WINDOWS SHORTCUTS" },
				{ "Function_WINDOWS_8_CHARMS", "WINDOWS 8 CHARMS" },
				{ "Function_Text", "TEXT FUNCTION" },
				{ "Function_INTERDEVICE", "INTER-DEVICE" },
				{ "Function_DISABLE", "DISABLE" },
				{ "INTERDEVICE_OPTION_SENSITIVITY", "Sensitivity" },
				{ "INTERDEVICE_OPTION_SWITCHKEYMAP", "Switch Keymap" },
				{ "INTERDEVICE_OPTION_SWITCHPROFILE", "Switch Profile" },
				{ "DeviceNotFound", "Device not found" },
				{ Constants.IXTELIN_CHROMA_MODULE, "Chroma" },
				{ Constants.IXTELIN_MACRO_MODULE, "Macro" }
			};
			OthersDictionary = new Dictionary<string, string>(EnglishDictionary);
			CurrentCulture = "en-US";
			ButtonAction = string.Empty;
			IsFirstLoad = true;
			IsHybridStorageFirstLoad = true;
			IsHypershiftFirstLoad = true;
			IsScrollWheelModeFirstLoad = true;
		}

		public static ApplicationSetting GetApplicationSettingInstance()
		{
			if (_instance == null)
			{
				_instance = new ApplicationSetting();
			}
			return _instance;
		}

		/// <summary>
		/// The device whose plug-in is shown (set by the host).
		/// </summary>
		public DeviceInfo CurrentDevice { get; set; }

		/// <summary>
		/// The devices connected now.
		/// </summary>
		public ObservableCollection<Device> PlugedDevices { get; private set; }

		/// <summary>
		/// The active profile of the current device.
		/// </summary>
		public Profile ActiveProfile { get; set; }

		/// <summary>
		/// Key of the button whose action is being assigned (e.g. "ScrollUp").
		/// </summary>
		public string ButtonAction { get; set; }

		/// <summary>
		/// Name of the UI culture (e.g. "en-US").
		/// </summary>
		public string CurrentCulture { get; set; }

		/// <summary>
		/// The app's texts in English, by key (the host holds the current language's texts as its app resources).
		/// </summary>
		public Dictionary<string, string> EnglishDictionary { get; private set; }

		/// <summary>
		/// The app's texts in the current language, by key (English until the host loads another language).
		/// </summary>
		public Dictionary<string, string> OthersDictionary { get; private set; }

		/// <summary>
		/// Whether the app runs without an account (no cloud profiles).
		/// </summary>
		public bool IsBasicMode { get; set; }

		/// <summary>
		/// Whether Windows uses a high-contrast theme.
		/// </summary>
		public bool WindowsHighContrastTheme { get; set; }

		// Whether the first-use hint of each feature is still to be shown.
		public bool IsFirstLoad { get; set; }

		public bool IsHybridStorageFirstLoad { get; set; }

		public bool IsHypershiftFirstLoad { get; set; }

		public bool IsScrollWheelModeFirstLoad { get; set; }
	}
}
