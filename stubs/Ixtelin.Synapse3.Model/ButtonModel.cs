// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.ButtonModel (a button of the device, its functions and its assignment).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class ButtonModel : ObservableObjectModel
	{
		private string buttonKey = string.Empty;
		private string assignment = string.Empty;
		private string assignmentValue = string.Empty;
		private string defaultValue = string.Empty;
		private ObservableCollection<AssignmentFunctions> functionList = new ObservableCollection<AssignmentFunctions>();
		private IBaseModel buttonAssignmentModel;
		private Mapping mappingModel;
		private FunctionModel functionModel;
		private Brush functionBackgroundBrush;
		private TurboModeModel turboModeKeyboard = new TurboModeModel();
		private TurboModeModel turboModeMouse = new TurboModeModel();
		private bool isMapped;
		private bool isAssigned;
		private bool isFocused;
		private bool isSelected;
		private bool isMacro;
		private bool isDisabled;
		private bool isInvalidForOBM;
		private bool isInterDeviceNotConnected;
		private byte[] buttonImage;
		private ImageSource profileImage;

		/// <summary>
		/// Name of the button (e.g. "LeftClick").
		/// </summary>
		public string ButtonKey
		{
			get { return buttonKey; }
			set { Set(ref buttonKey, value, nameof(ButtonKey)); }
		}

		/// <summary>
		/// The kind of function assigned (e.g. "Default", "Macro").
		/// </summary>
		public string Assignment
		{
			get { return assignment; }
			set { Set(ref assignment, value, nameof(Assignment)); }
		}

		/// <summary>
		/// The text of the function assigned (e.g. "Left Click", a macro's name).
		/// </summary>
		public string AssignmentValue
		{
			get { return assignmentValue; }
			set { Set(ref assignmentValue, value, nameof(AssignmentValue)); }
		}

		/// <summary>
		/// The text of the button's default function.
		/// </summary>
		public string DefaultValue
		{
			get { return defaultValue; }
			set { Set(ref defaultValue, value, nameof(DefaultValue)); }
		}

		/// <summary>
		/// The functions the button can be assigned.
		/// </summary>
		public ObservableCollection<AssignmentFunctions> FunctionList
		{
			get { return functionList; }
			set { Set(ref functionList, value ?? new ObservableCollection<AssignmentFunctions>(), nameof(FunctionList)); }
		}

		/// <summary>
		/// The model of the assigned function (a MacrosConfigrationModel, a SensitivityModel...).
		/// </summary>
		public IBaseModel ButtonAssignmentModel
		{
			get { return buttonAssignmentModel; }
			set { Set(ref buttonAssignmentModel, value, nameof(ButtonAssignmentModel)); }
		}

		/// <summary>
		/// The service's mapping of the button.
		/// </summary>
		public Mapping MappingModel
		{
			get { return mappingModel; }
			set { Set(ref mappingModel, value, nameof(MappingModel)); }
		}

		/// <summary>
		/// The function shown for the button (set from its mapping).
		/// </summary>
		public FunctionModel FunctionModel
		{
			get { return functionModel; }
			set { Set(ref functionModel, value, nameof(FunctionModel)); }
		}

		public Brush FunctionBackgroundBrush
		{
			get { return functionBackgroundBrush; }
			set { Set(ref functionBackgroundBrush, value, nameof(FunctionBackgroundBrush)); }
		}

		public TurboModeModel TurboModeKeyboard
		{
			get { return turboModeKeyboard; }
			set { Set(ref turboModeKeyboard, value, nameof(TurboModeKeyboard)); }
		}

		public TurboModeModel TurboModeMouse
		{
			get { return turboModeMouse; }
			set { Set(ref turboModeMouse, value, nameof(TurboModeMouse)); }
		}

		/// <summary>
		/// Whether the button does something other than its default.
		/// </summary>
		public bool IsMapped
		{
			get { return isMapped; }
			set { Set(ref isMapped, value, nameof(IsMapped)); }
		}

		public bool IsAssigned
		{
			get { return isAssigned; }
			set { Set(ref isAssigned, value, nameof(IsAssigned)); }
		}

		/// <summary>
		/// Whether the button is the one being edited.
		/// </summary>
		public bool IsFocused
		{
			get { return isFocused; }
			set { Set(ref isFocused, value, nameof(IsFocused)); }
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set { Set(ref isSelected, value, nameof(IsSelected)); }
		}

		public bool IsMacro
		{
			get { return isMacro; }
			set { Set(ref isMacro, value, nameof(IsMacro)); }
		}

		public bool IsDisabled
		{
			get { return isDisabled; }
			set { Set(ref isDisabled, value, nameof(IsDisabled)); }
		}

		/// <summary>
		/// Whether the assignment cannot be kept in the device's on-board memory.
		/// </summary>
		public bool IsInvalidForOBM
		{
			get { return isInvalidForOBM; }
			set { Set(ref isInvalidForOBM, value, nameof(IsInvalidForOBM)); }
		}

		/// <summary>
		/// Whether the button is assigned to a device that is not connected.
		/// </summary>
		public bool IsInterDeviceNotConnected
		{
			get { return isInterDeviceNotConnected; }
			set { Set(ref isInterDeviceNotConnected, value, nameof(IsInterDeviceNotConnected)); }
		}

		/// <summary>
		/// The device's picture for the button list.
		/// </summary>
		public byte[] ButtonImage
		{
			get { return buttonImage; }
			set { Set(ref buttonImage, value, nameof(ButtonImage)); }
		}

		/// <summary>
		/// The picture of the profile the button belongs to.
		/// </summary>
		public ImageSource ProfileImage
		{
			get { return profileImage; }
			set { Set(ref profileImage, value, nameof(ProfileImage)); }
		}

		/// <summary>
		/// A new model of this button showing the given mapping (its kind and text of function) with the given pictures.
		/// </summary>
		public ButtonModel ToButtonModel(Mapping mapping, byte[] image, ImageSource profileImageSource)
		{
			ButtonModel button = new ButtonModel
			{
				buttonKey = buttonKey,
				defaultValue = defaultValue,
				functionList = new ObservableCollection<AssignmentFunctions>(functionList),
				buttonAssignmentModel = buttonAssignmentModel,
				turboModeKeyboard = turboModeKeyboard,
				turboModeMouse = turboModeMouse,
				isFocused = isFocused,
				isSelected = isSelected,
				buttonImage = image,
				profileImage = profileImageSource,
				mappingModel = mapping
			};
			if (mapping == null)
			{
				button.assignment = assignment;
				button.assignmentValue = assignmentValue;
				button.isMapped = isMapped;
				button.isAssigned = isAssigned;
				return button;
			}
			MappingGroup group = mapping.IsDefault ? MappingGroup.Default : mapping.MappingGroup;
			button.isMapped = group != MappingGroup.Default;
			button.isAssigned = button.isMapped;
			button.isMacro = group == MappingGroup.MACRO || group == MappingGroup.MacroTrigger;
			button.assignment = KindOf(group).GetStringValue();
			button.assignmentValue = TextOf(mapping, group) ?? assignmentValue;
			button.turboModeKeyboard = new TurboModeModel { IsEnabled = mapping.KeyGroup != null && mapping.KeyGroup.TurboMode.IsTurbo, TurboSpeed = mapping.KeyGroup == null ? 0 : mapping.KeyGroup.TurboMode.KeysPerSecond };
			button.turboModeMouse = new TurboModeModel { IsEnabled = mapping.MouseGroup != null && mapping.MouseGroup.TurboMode.IsTurbo, TurboSpeed = mapping.MouseGroup == null ? 0 : mapping.MouseGroup.TurboMode.KeysPerSecond };
			button.functionModel = new FunctionModel(group) { DisplayText = button.assignmentValue };
			return button;
		}

		private static AssignmentType KindOf(MappingGroup group)
		{
			switch (group)
			{
				case MappingGroup.DISABLE: return AssignmentType.Disable;
				case MappingGroup.KEYBOARD: return AssignmentType.Keyboard;
				case MappingGroup.MOUSE: return AssignmentType.Mouse;
				case MappingGroup.MACRO:
				case MappingGroup.MacroTrigger: return AssignmentType.Macro;
				case MappingGroup.LAUNCH: return AssignmentType.LaunchProgram;
				case MappingGroup.MULTIMEDIA: return AssignmentType.Multimedia;
				case MappingGroup.SENSITIVITY_CONTROL: return AssignmentType.Sensitivity;
				case MappingGroup.TEXT: return AssignmentType.TextBlock;
				case MappingGroup.WINDOW_8CHARMS: return AssignmentType.WindowsCharms;
				case MappingGroup.WINDOW_SHORTCUTS: return AssignmentType.WindowsShortcuts;
				case MappingGroup.HYPER_SHIFT_MODE: return AssignmentType.HypershiftMode;
				case MappingGroup.INTERDEVICE_GROUP: return AssignmentType.Interdevice;
				case MappingGroup.SWITCH_LIGHTPAC: return AssignmentType.SwitchLighting;
				case MappingGroup.SWITCH_PROFILE_GROUP:
				case MappingGroup.IsNextProfile:
				case MappingGroup.IsPrevProfile: return AssignmentType.SwitchProfile;
				default: return AssignmentType.Default;
			}
		}

		/// <summary>
		/// The text of the mapped function, or null when the mapping does not hold it (a key's or a macro's name).
		/// </summary>
		private string TextOf(Mapping mapping, MappingGroup group)
		{
			switch (group)
			{
				case MappingGroup.Default: return defaultValue;
				case MappingGroup.DISABLE: return DisableAssignmentType.Disabled.GetLocalizedValue();
				case MappingGroup.MOUSE: return mapping.MouseGroup == null ? null : mapping.MouseGroup.MouseAssignment.GetLocalizedValue();
				case MappingGroup.MACRO:
				case MappingGroup.MacroTrigger:
					return mapping.ButtonFunctionalityMap != null && mapping.ButtonFunctionalityMap.IsCustommacro() ? mapping.ButtonFunctionalityMap.CustomMacroName : null;
				case MappingGroup.LAUNCH:
					if (mapping.LaunchGroup == null)
					{
						return null;
					}
					return string.IsNullOrEmpty(mapping.LaunchGroup.Path) ? mapping.LaunchGroup.Url : Path.GetFileName(mapping.LaunchGroup.Path);
				case MappingGroup.MULTIMEDIA: return mapping.MultimediaGroup == null ? null : mapping.MultimediaGroup.MultimediaAssignment.GetLocalizedValue();
				case MappingGroup.SENSITIVITY_CONTROL: return mapping.SensitivityGroup == null ? null : mapping.SensitivityGroup.SensitivityAssignment.GetLocalizedValue();
				case MappingGroup.TEXT: return mapping.TextBlockGroup == null ? null : mapping.TextBlockGroup.Text;
				case MappingGroup.WINDOW_8CHARMS: return mapping.Windows8CharmsGroup == null ? null : mapping.Windows8CharmsGroup.Windows8CharmsAssignment.GetLocalizedValue();
				case MappingGroup.WINDOW_SHORTCUTS: return mapping.WindowsShortcutGroup == null ? null : mapping.WindowsShortcutGroup.WindowsShortcutAssignment.GetLocalizedValue();
				case MappingGroup.HYPER_SHIFT_MODE: return HyperShiftAssignmentType.Hypershift.GetStringValue();
				case MappingGroup.SWITCH_LIGHTPAC: return mapping.LightpacGroup == null ? null : mapping.LightpacGroup.Name;
				case MappingGroup.INTERDEVICE_GROUP:
				case MappingGroup.SWITCH_PROFILE_GROUP:
					return mapping.ProfileGroup == null || string.IsNullOrEmpty(mapping.ProfileGroup.Name) ? null : mapping.ProfileGroup.Name;
				case MappingGroup.IsNextProfile:
				case MappingGroup.IsPrevProfile:
					return mapping.ProfileNavigationGroup == null ? null : mapping.ProfileNavigationGroup.ProfileNavigationAssignment.GetLocalizedValue();
				default: return null;
			}
		}

		private void Set<T>(ref T field, T value, string propertyName)
		{
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				OnPropertyChanged(propertyName);
			}
		}
	}
}
