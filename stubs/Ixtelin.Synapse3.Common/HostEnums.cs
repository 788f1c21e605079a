// Stand-in for the Synapse 3 host's smaller enums and constant holders in Ixtelin.Synapse3.Common (navigation states, call-back kinds, messages, module names).
namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// Enums of the host's navigation between configurator views.
	/// </summary>
	public static class ModelEnums
	{
		/// <summary>
		/// The views (and requests to launch them) a plug-in navigates between.
		/// </summary>
		public enum NavigationalStates
		{
			LaunchMainScreen,
			LaunchButtonAssignmentConfig,
			LaunchLightingConfig,
			LaunchMacroConfig,
			ButtonConfigState,
			MacroConfigState
		}

		/// <summary>
		/// Options of the button the button configurator was last opened for.
		/// </summary>
		public enum ButtonOptions
		{
		}
	}

	/// <summary>
	/// The moments at which the host calls a plug-in's call-back.
	/// </summary>
	public enum CallBackType
	{
		OnSelfTabSwitchOut
	}

	/// <summary>
	/// Why the profiles (or lightpacks) can or cannot be switched by a button.
	/// </summary>
	public enum CanSwitchProfilesMessage
	{
		CanSwitchProfiles,
		CannotSwitchEmpty,
		CannotSwitchNoLightpacs
	}

	/// <summary>
	/// Macro playback options by the service's number (the Id of a PlaybackOption).
	/// </summary>
	public enum PlaybackOptionsEnum
	{
		LoopOption = (int)global::Contract.MappingsLib.MacroPlaybackOption.LoopOption
	}

	/// <summary>
	/// Ids of the sensitivity functions of the mouse-function list (compared with a sensitivity type's int TypeId).
	/// </summary>
	public static class MouseSensitivityType
	{
		public const int MouseFunction_Increase_Sensitivity = 0;
		public const int MouseFunction_Decrease_Sensitivity = 1;
		public const int MouseFunction_Cycle_Sensitivity = 2;
		public const int MouseFunction_Sensitivity_Clutch = 3;
		public const int MouseFunction_Sensitivity_Clutch_Toggle = 4;
		public const int MouseFunction_Precision_Aim = 5;
	}

	/// <summary>
	/// Names of the host's modules and views.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Code (and resource key of the display name) of the lighting module.
		/// </summary>
		public const string IXTELIN_CHROMA_MODULE = "IXTELIN_CHROMA_MODULE";

		/// <summary>
		/// Code (and resource key of the display name) of the macro module.
		/// </summary>
		public const string IXTELIN_MACRO_MODULE = "IXTELIN_MACRO_MODULE";

		/// <summary>
		/// Name of the tab item that opens the plug-ins drop-down of the sub menu (it is no view of its own).
		/// </summary>
		public const string IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME = "PluginsSubMenuDropDown";
	}
}
