// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.InterdeviceModel (a button assigned a function of another connected device).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Contract.Common;
using Contract.KeymappingsLib;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class InterdeviceModel : ObservableObjectModel, IBaseModel
	{
		private List<ConnectedDevice> connectedDevices = new List<ConnectedDevice>();
		private ConnectedDevice selectedDevice = new ConnectedDevice { Device = new Device() };
		private List<Profile> deviceProfiles = new List<Profile>();
		private List<Keymapping> keyMappingProfiles = new List<Keymapping>();
		private List<InterdeviceOptions> options;
		private InterdeviceOptions selectedOption;
		private SensitivityModel objSensitivityModel;
		private Profile selectedProfile;
		private Keymapping selectedKeyMappingProfile;
		private LightingEffects selectedLightPac;
		private InterDevice_ProfileNavigationAssignment selectedProfileAction = InterDevice_ProfileNavigationAssignment.None;
		private bool isSelectedDeviceMapped;
		private bool showKeymaps;
		private bool switchLightpacsKeymap;
		private bool switchLightpacsProfile;
		private bool valuesToBeLoaded;
		private readonly bool isDualMode;

		/// <summary>
		/// isDualMode: the assignment is for the Hypershift layer (its sensitivity functions leave out the clutch).
		/// </summary>
		public InterdeviceModel(bool isDualMode)
		{
			this.isDualMode = isDualMode;
			options = new List<InterdeviceOptions>
			{
				new InterdeviceOptions { Option = Localized.Text("INTERDEVICE_OPTION_SENSITIVITY") },
				new InterdeviceOptions { Option = Localized.Text("INTERDEVICE_OPTION_SWITCHKEYMAP") },
				new InterdeviceOptions { Option = Localized.Text("INTERDEVICE_OPTION_SWITCHPROFILE") }
			};
			ObjSensitivityModel = new SensitivityModel(isDualMode);
		}

		/// <summary>
		/// The devices offered (a change is reported as "IsDevicesCollectionChanged").
		/// </summary>
		public List<ConnectedDevice> ConnectedDevices
		{
			get { return connectedDevices; }
			set
			{
				connectedDevices = value ?? new List<ConnectedDevice>();
				OnPropertyChanged(nameof(ConnectedDevices));
				OnPropertyChanged("IsDevicesCollectionChanged");
			}
		}

		public ConnectedDevice SelectedDevice
		{
			get { return selectedDevice; }
			set
			{
				selectedDevice = value;
				OnPropertyChanged(nameof(SelectedDevice));
			}
		}

		/// <summary>
		/// Whether the selected device is the one of the saved assignment.
		/// </summary>
		public bool IsSelectedDeviceMapped
		{
			get { return isSelectedDeviceMapped; }
			set
			{
				isSelectedDeviceMapped = value;
				OnPropertyChanged(nameof(IsSelectedDeviceMapped));
			}
		}

		/// <summary>
		/// The profiles of the selected device.
		/// </summary>
		public List<Profile> DeviceProfiles
		{
			get { return deviceProfiles; }
			set
			{
				deviceProfiles = value;
				OnPropertyChanged(nameof(DeviceProfiles));
			}
		}

		/// <summary>
		/// The key-mapping profiles of the selected device.
		/// </summary>
		public List<Keymapping> KeyMappingProfiles
		{
			get { return keyMappingProfiles; }
			set
			{
				keyMappingProfiles = value;
				OnPropertyChanged(nameof(KeyMappingProfiles));
			}
		}

		/// <summary>
		/// What the button can do on the other device: set its sensitivity, switch its keymap, switch its profile.
		/// </summary>
		public List<InterdeviceOptions> Options
		{
			get { return options; }
			set
			{
				options = value;
				OnPropertyChanged(nameof(Options));
			}
		}

		public InterdeviceOptions SelectedOption
		{
			get { return selectedOption; }
			set
			{
				selectedOption = value;
				OnPropertyChanged(nameof(SelectedOption));
			}
		}

		/// <summary>
		/// The sensitivity function, for the sensitivity option (its changes are reported as "IsSensitivityChanged").
		/// </summary>
		public SensitivityModel ObjSensitivityModel
		{
			get { return objSensitivityModel; }
			set
			{
				if (objSensitivityModel != null)
				{
					objSensitivityModel.PropertyChanged -= OnSensitivityChanged;
				}
				objSensitivityModel = value;
				if (objSensitivityModel != null)
				{
					objSensitivityModel.PropertyChanged += OnSensitivityChanged;
				}
				OnPropertyChanged(nameof(ObjSensitivityModel));
			}
		}

		public Profile SelectedProfile
		{
			get { return selectedProfile; }
			set
			{
				selectedProfile = value;
				OnPropertyChanged(nameof(SelectedProfile));
			}
		}

		public Keymapping SelectedKeyMappingProfile
		{
			get { return selectedKeyMappingProfile; }
			set
			{
				selectedKeyMappingProfile = value;
				OnPropertyChanged(nameof(SelectedKeyMappingProfile));
			}
		}

		public LightingEffects SelectedLightPac
		{
			get { return selectedLightPac; }
			set
			{
				selectedLightPac = value;
				OnPropertyChanged(nameof(SelectedLightPac));
			}
		}

		public InterDevice_ProfileNavigationAssignment SelectedProfileAction
		{
			get { return selectedProfileAction; }
			set
			{
				selectedProfileAction = value;
				OnPropertyChanged(nameof(SelectedProfileAction));
			}
		}

		public bool ShowKeymaps
		{
			get { return showKeymaps; }
			set
			{
				showKeymaps = value;
				OnPropertyChanged(nameof(ShowKeymaps));
			}
		}

		/// <summary>
		/// Whether switching the keymap also switches the lightpac.
		/// </summary>
		public bool SwitchLightpacsKeymap
		{
			get { return switchLightpacsKeymap; }
			set
			{
				switchLightpacsKeymap = value;
				OnPropertyChanged(nameof(SwitchLightpacsKeymap));
			}
		}

		/// <summary>
		/// Whether switching the profile also switches the lightpac.
		/// </summary>
		public bool SwitchLightpacsProfile
		{
			get { return switchLightpacsProfile; }
			set
			{
				switchLightpacsProfile = value;
				OnPropertyChanged(nameof(SwitchLightpacsProfile));
			}
		}

		/// <summary>
		/// Whether the screen is to show the values of a saved assignment (rather than its first choices).
		/// </summary>
		public bool ValuesToBeLoaded
		{
			get { return valuesToBeLoaded; }
			set
			{
				valuesToBeLoaded = value;
				OnPropertyChanged(nameof(ValuesToBeLoaded));
			}
		}

		/// <summary>
		/// Whether the current change comes from loading a saved assignment into the screen (not from the user).
		/// </summary>
		public bool IsCallBackFromEdit { get; set; }

		public bool Compare(IBaseModel other)
		{
			InterdeviceModel model = other as InterdeviceModel;
			if (model == null)
			{
				return false;
			}
			if (DeviceIds(SelectedDevice) != DeviceIds(model.SelectedDevice)
				|| OptionOf(SelectedOption) != OptionOf(model.SelectedOption)
				|| SelectedProfileAction != model.SelectedProfileAction
				|| SwitchLightpacsKeymap != model.SwitchLightpacsKeymap
				|| SwitchLightpacsProfile != model.SwitchLightpacsProfile)
			{
				return false;
			}
			//The profile is the assignment's only for a switch to it (a next or previous profile saves it but does not load it)
			if ((SelectedProfileAction == InterDevice_ProfileNavigationAssignment.ActiveProfileList
					&& (SelectedProfile == null ? System.Guid.Empty : SelectedProfile.ProfileId) != (model.SelectedProfile == null ? System.Guid.Empty : model.SelectedProfile.ProfileId))
				|| (SelectedKeyMappingProfile == null ? System.Guid.Empty : SelectedKeyMappingProfile.Id) != (model.SelectedKeyMappingProfile == null ? System.Guid.Empty : model.SelectedKeyMappingProfile.Id)
				|| (SelectedLightPac == null ? System.Guid.Empty : SelectedLightPac.Guid) != (model.SelectedLightPac == null ? System.Guid.Empty : model.SelectedLightPac.Guid))
			{
				return false;
			}
			if (ObjSensitivityModel == null || model.ObjSensitivityModel == null)
			{
				return ObjSensitivityModel == model.ObjSensitivityModel;
			}
			return ObjSensitivityModel.Compare(model.ObjSensitivityModel);
		}

		public IBaseModel Copy()
		{
			InterdeviceModel copy = new InterdeviceModel(isDualMode)
			{
				connectedDevices = connectedDevices == null ? null : connectedDevices.ToList(),
				selectedDevice = selectedDevice,
				isSelectedDeviceMapped = isSelectedDeviceMapped,
				deviceProfiles = deviceProfiles == null ? null : deviceProfiles.ToList(),
				keyMappingProfiles = keyMappingProfiles == null ? null : keyMappingProfiles.ToList(),
				options = options == null ? null : options.ToList(),
				selectedOption = selectedOption == null ? null : new InterdeviceOptions { Option = selectedOption.Option },
				selectedProfile = selectedProfile,
				selectedKeyMappingProfile = selectedKeyMappingProfile,
				selectedLightPac = selectedLightPac,
				selectedProfileAction = selectedProfileAction,
				showKeymaps = showKeymaps,
				switchLightpacsKeymap = switchLightpacsKeymap,
				switchLightpacsProfile = switchLightpacsProfile,
				valuesToBeLoaded = valuesToBeLoaded,
				IsCallBackFromEdit = IsCallBackFromEdit
			};
			if (selectedDevice != null && connectedDevices != null && !connectedDevices.Contains(selectedDevice))
			{
				copy.selectedDevice = new ConnectedDevice { Device = CopyOf(selectedDevice.Device), Enabled = selectedDevice.Enabled };
			}
			copy.ObjSensitivityModel = objSensitivityModel == null ? null : (SensitivityModel)objSensitivityModel.Copy();
			return copy;
		}

		/// <summary>
		/// Sets the option texts and the sensitivity texts again from their resources.
		/// </summary>
		public void UpdateTranslations()
		{
			string[] keys = { "INTERDEVICE_OPTION_SENSITIVITY", "INTERDEVICE_OPTION_SWITCHKEYMAP", "INTERDEVICE_OPTION_SWITCHPROFILE" };
			if (options != null)
			{
				for (int i = 0; i < options.Count && i < keys.Length; i++)
				{
					bool isSelected = selectedOption != null && selectedOption.Option == options[i].Option;
					options[i].Option = Localized.Text(keys[i]);
					if (isSelected)
					{
						selectedOption.Option = options[i].Option;
					}
				}
				OnPropertyChanged(nameof(Options));
				OnPropertyChanged(nameof(SelectedOption));
			}
			if (objSensitivityModel != null)
			{
				objSensitivityModel.UpdateTranslations();
			}
		}

		private void OnSensitivityChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged("IsSensitivityChanged");
		}

		private static string DeviceIds(ConnectedDevice device)
		{
			return device == null || device.Device == null ? string.Empty : device.Device.Product_ID + "_" + device.Device.Edition_ID;
		}

		private static string OptionOf(InterdeviceOptions option)
		{
			return option == null ? null : option.Option;
		}

		private static Device CopyOf(Device device)
		{
			return device == null ? null : new Device { Handle = device.Handle, Name = device.Name, Product_ID = device.Product_ID, Edition_ID = device.Edition_ID };
		}
	}
}
