// Stand-in for the Synapse 3 host's assignment enums in Ixtelin.Synapse3.Common (button keys and the functions a button can be assigned).
using System.ComponentModel;

namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// The kinds of function a button can be assigned. Each value's text (its description) is the name of
	/// the function in the button's function list; several names of one kind share its text.
	/// </summary>
	public enum AssignmentType
	{
		[Description("DEFAULT")]
		DEFAULT,
		[Description("DISABLE")]
		DISABLE,
		[Description("DEFAULT")]
		Default,
		[Description("DISABLE")]
		Disable,
		[Description("IXTELIN HYPERSHIFT")]
		HypershiftMode,
		[Description("INTER-DEVICE")]
		InterDeviceBinding,
		[Description("INTER-DEVICE")]
		Interdevice,
		[Description("IXTELIN HYPERSHIFT")]
		IxtelinHypershift,
		[Description("KEYBOARD FUNCTION")]
		Keyboard,
		[Description("KEYBOARD FUNCTION")]
		KeyboardFunction,
		[Description("LAUNCH PROGRAM")]
		LaunchProgram,
		[Description("MACRO")]
		Macro,
		[Description("MOUSE FUNCTION")]
		Mouse,
		[Description("MOUSE FUNCTION")]
		MouseFunction,
		[Description("MULTIMEDIA")]
		Multimedia,
		[Description("SENSITIVITY")]
		Sensitivity,
		[Description("SWITCH LIGHTING")]
		SwitchLightPack,
		[Description("SWITCH LIGHTING")]
		SwitchLighting,
		[Description("SWITCH PROFILE")]
		SwitchProfile,
		[Description("TEXT FUNCTION")]
		TextBlock,
		[Description("TEXT FUNCTION")]
		TextFunction,
		[Description("WINDOWS 8 CHARMS")]
		WindowsCharms,
		[Description("WINDOWS SHORTCUTS")]
		WindowsShortcut,
		[Description("WINDOWS SHORTCUTS")]
		WindowsShortcuts
	}

	/// <summary>
	/// The buttons of the host's mice, by the key names of their button lists (a button named two ways has the text of the one its list uses).
	/// </summary>
	public enum ButtonKeyType
	{
		Back,
		[Description("PreviousButton")]
		BackClick,
		Bottom,
		Cool,
		CpiButton,
		DPIClutch,
		DPICycleUp,
		DPICycleUpScrollTilt,
		DpiMinus,
		DpiPlus,
		Forward,
		[Description("NextButton")]
		ForwardClick,
		Left,
		LeftClick,
		Left_DPI_DOWN,
		Left_DPI_UP,
		Middle,
		MiddleClick,
		[Description("ScrollDown")]
		MouseWheelDown,
		[Description("ScrollUp")]
		MouseWheelUp,
		NextButton,
		PerformanceMode,
		PreviousButton,
		Right,
		RightClick,
		Right_DPI_DOWN,
		Right_DPI_UP,
		ScrollDown,
		ScrollLeft,
		ScrollRight,
		ScrollShift,
		ScrollUp,
		ScrollWheelDPI,
		SystemButton,
		ThumbDown,
		ThumbUp,
		TiltLeft,
		TiltRight,
		Zoom
	}

	/// <summary>
	/// The hardware keys of the host's mice, as the firmware names them (an input named two ways has the text the service uses).
	/// </summary>
	public enum HardwareKeyType
	{
		AC0004,
		AC0005,
		AC0006,
		AC0007,
		AC0008,
		AC0009,
		AC000A,
		AC000C,
		AC000F,
		AC0010,
		AC0014,
		AC001D,
		AC001E,
		AC0041,
		CoolinButton,
		CpiButton,
		CursorScrollLeft,
		CursorScrollRight,
		DpiMinusButton,
		DpiPlusButton,
		Game,
		GameMiddle,
		GearShiftDown,
		GearShiftUp,
		[Description("ThumbButtonBack")]
		GesturePrimaryBack,
		[Description("ThumbButtonForward")]
		GesturePrimaryForward,
		LED,
		[Description("LeftClick")]
		Left,
		LeftClick,
		[Description("MiddleClick")]
		Middle,
		MiddleClick,
		[Description("TiltDown")]
		MouseWheelDown,
		[Description("TiltUp")]
		MouseWheelUp,
		[Description("RightClick")]
		Right,
		RightClick,
		Scroll_Tilt_Left,
		ThumbButtonBack,
		ThumbButtonForward,
		TiltDown,
		TiltLeft,
		TiltRight,
		TiltUp,
		Wheel,
		Zoom
	}

	/// <summary>
	/// Mouse functions a button can be assigned. Names of one function (the one the save path compares, the one the
	/// reload shows) share its text; so do those of the multimedia and sensitivity functions below.
	/// </summary>
	public enum MouseAssignmentType
	{
		Back,
		Button4,
		Button5,
		[Description("Left Click")]
		Click,
		DPI,
		Default,
		DoubleClick,
		Forward,
		GhostMode,
		LeftClick,
		LeftScroll,
		Middle,
		MouseButton1,
		MouseButton4,
		MouseButton5,
		MouseForward,
		NoAction,
		OSDefault,
		PlayPause,
		RapidLeftClick,
		RapidRightClick,
		RapidSet1000,
		RapidSet1800,
		[Description("Right Click")]
		Right,
		RightClick,
		RightScroll,
		ScrollClick,
		ScrollDown,
		ScrollGearSwitchDown,
		ScrollGearSwitchTiltRight,
		ScrollGearSwitchUp,
		ScrollLeft,
		ScrollRight,
		ScrollTiltLeft,
		ScrollTiltRight,
		ScrollUp,
		Set1000,
		Set1800,
		SwitchProfile,
		ThreeClicks,
		Unknown
	}

	/// <summary>
	/// Multimedia functions a button can be assigned.
	/// </summary>
	public enum MultimediaAssignmentType
	{
		DefaultMultimedia,
		Forward,
		GhostMultimedia,
		Homepage,
		Lockscreen,
		Mute,
		MyComputer,
		NextTrack,
		PlayPause,
		PreviousTrack,
		Rewind,
		Stop,
		[Description("Volume Down")]
		VolumeDecrease,
		VolumeDown,
		[Description("Volume Up")]
		VolumeIncrease,
		VolumeUp
	}

	/// <summary>
	/// Windows shortcuts a button can be assigned.
	/// </summary>
	public enum WindowsShortcutAssignmentType
	{
		Calculator,
		CloseWindows,
		Copy,
		Cut,
		Default,
		DirectionBack,
		DirectionForward,
		Find,
		LeftClick,
		Mail,
		Maximize,
		Messenger,
		MinimizeWindow,
		Mode,
		New,
		OpenApps,
		Paste,
		PinchIn,
		PinchOut,
		Preview,
		PreviewPreviousPage,
		Print,
		Redo,
		RightClick,
		RotateClockwise,
		RotateCounterClockwise,
		Save,
		ScrollBack,
		ScrollForward,
		SearchOnWeb,
		SelectAll,
		Settings,
		ThreeFingerSwipeDown,
		ThreeFingerSwipeLeft,
		ThreeFingerSwipeRight,
		ThreeFingerSwipeUp,
		Undo,
		WebBrowser,
		WindowsOption
	}

	/// <summary>
	/// The disable function of a button.
	/// </summary>
	public enum DisableAssignmentType
	{
		Disable,
		Disabled
	}

	/// <summary>
	/// The Hypershift function of a button.
	/// </summary>
	public enum HyperShiftAssignmentType
	{
		Hypershift
	}

	/// <summary>
	/// Sensitivity functions a button can be assigned.
	/// </summary>
	public enum SensitivityAssignmentType
	{
		CYCLE_FORWARD,
		CurrentDpi,
		[Description("Cycle Sensitivity")]
		Cycle,
		CycleSensitivityDown,
		[Description("Cycle Sensitivity")]
		CycleSensitivityUp,
		Decrease,
		DecreaseSensitivity,
		[Description("Decrease Sensitivity")]
		Decrement,
		EnableGameMode,
		IncreaseSensitivity,
		[Description("Increase Sensitivity")]
		Increment,
		Mouse,
		OnTheFly,
		SPECIFIC,
		Sensitivity,
		SensitivityToggle,
		Set1000,
		Set1800,
		Set6400,
		SetSensitivity,
		WheelDpi,
		X,
		XYMode
	}

	/// <summary>
	/// Profile and keymap navigation functions (of this device or of another connected device). The names that the
	/// plug-in's paths (save, load, reopen) give one action share its value and its text: a switch to the chosen profile,
	/// next and previous profile, next and previous keymap.
	/// </summary>
	public enum InterDevice_ProfileNavigationAssignment
	{
		ActiveKeymapList,
		[Description("Switch to Profile")]
		ActiveProfileList,
		CycleLightpac,
		DONT_SWITCH_KEY_MAPPING_PROFILE,
		DONT_SWITCH_PROFILE,
		DPI_DOWN,
		DPI_UP,
		Default,
		DefaultKeymap,
		[Description("Previous Keymap")]
		FastKeyMapSwitchDown,
		[Description("Next Keymap")]
		FastKeyMapSwitchUp,
		FastProfileSwitchDown,
		FastProfileSwitchUp,
		GO_TO_FIRST,
		GO_TO_FIRST_KEYMAP,
		GO_TO_KEYMAP,
		GO_TO_LAST,
		GO_TO_LAST_KEYMAP,
		GhostKeymap,
		GhostSwitchProfile,
		Goback,
		Keymap,
		KeymapDriverControls,
		KeymapGoback,
		KeymapLoop,
		KeymapSelect,
		Loop,
		NAV_KEYMAP_TO_FIRST,
		NAV_KEYMAP_TO_ID,
		NAV_KEYMAP_TO_LAST,
		NAV_PROFILE_TO_FIRST,
		NAV_PROFILE_TO_LAST,
		NEXT_PREVIOUS_KEYMAP,
		NEXT_PREVIOUS_ONBOARDMEMORY_PROFILE,
		NONE,
		[Description("Next Profile")]
		NextProfile,
		None,
		ONBOARD_MEMORY_PROFILE_ONCLICK,
		ONBOARD_MEMORY_PROFILE_ONPRESS,
		ONBOARD_MEMORY_PROFILE_ONRELEASE,
		PROFILE_CYCLE,
		PROFILE_DOWN,
		PROFILE_UP,
		[Description("Previous Profile")]
		PreviousProfile,
		RESET_KEYMAP,
		SPECIFIC_KEY_MAPPING_PROFILE,
		SPECIFIC_PROFILE,
		SWITCHKEYMAP,
		SWITCH_KEY_MAPPING_PROFILE,
		SwitchProfile,
		[Description("Switch to Profile")]
		Custom = ActiveProfileList,
		[Description("Switch to Profile")]
		GO_TO_PROFILE = ActiveProfileList,
		[Description("Switch to Profile")]
		NAV_PROFILE_TO_ID = ActiveProfileList,
		[Description("Switch to Profile")]
		Select = ActiveProfileList,
		[Description("Switch to Profile")]
		SWITCH_PROFILE = ActiveProfileList,
		[Description("Switch to Profile")]
		SWITCHPROFILE = ActiveProfileList,
		[Description("Next Profile")]
		Next = NextProfile,
		[Description("Next Profile")]
		GO_TO_NEXT = NextProfile,
		[Description("Next Profile")]
		NAV_PROFILE_TO_NEXT = NextProfile,
		[Description("Next Profile")]
		NEXT_PROFILE = NextProfile,
		[Description("Next Profile")]
		NEXT_ONBOARDMEMORY_PROFILE = NextProfile,
		[Description("Previous Profile")]
		Previous = PreviousProfile,
		[Description("Previous Profile")]
		GO_TO_PREVIOUS = PreviousProfile,
		[Description("Previous Profile")]
		NAV_PROFILE_TO_PREVIOUS = PreviousProfile,
		[Description("Previous Profile")]
		PREVIOUS_PROFILE = PreviousProfile,
		[Description("Previous Profile")]
		PREVIOUS_ONBOARDMEMORY_PROFILE = PreviousProfile,
		[Description("Next Keymap")]
		KeymapNext = FastKeyMapSwitchUp,
		[Description("Next Keymap")]
		GO_TO_NEXT_KEYMAP = FastKeyMapSwitchUp,
		[Description("Next Keymap")]
		NAV_KEYMAP_TO_NEXT = FastKeyMapSwitchUp,
		[Description("Next Keymap")]
		NEXT_KEY_MAPPING_PROFILE = FastKeyMapSwitchUp,
		[Description("Next Keymap")]
		NEXT_KEYMAP = FastKeyMapSwitchUp,
		[Description("Previous Keymap")]
		KeymapPrevious = FastKeyMapSwitchDown,
		[Description("Previous Keymap")]
		GO_TO_PREVIOUS_KEYMAP = FastKeyMapSwitchDown,
		[Description("Previous Keymap")]
		NAV_KEYMAP_TO_PREVIOUS = FastKeyMapSwitchDown,
		[Description("Previous Keymap")]
		PREV_KEY_MAPPING_PROFILE = FastKeyMapSwitchDown,
		[Description("Previous Keymap")]
		PREVIOUS_KEYMAP = FastKeyMapSwitchDown
	}

	/// <summary>
	/// Macro playback options, as the assignment screens show them.
	/// </summary>
	public enum PlayBackOptionsEnum
	{
		ApplicationFocus,
		CONTINUOUSLY,
		DefineRepeatCount,
		HoldDown,
		HoldForever,
		HoldToRepeat,
		KeepDown,
		LoopOption,
		MacroKeyScreen,
		ONCEPERPRESS,
		PressAndReleaseToRepeat,
		RepeatWhileHold,
		RepeatXTimes,
		StartStop,
		Toggle,
		UNTILPRESSED,
		UNTILRELEASED,
		UntilNextKeyPress
	}
}
