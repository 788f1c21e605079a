// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.InterDevice (the inter-device assignment screen).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Contract.Common;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;

namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// Shows an InterdeviceModel (its DataContext) as lists: the device, the option and, for the option chosen, its
	/// sensitivity function, its profile action (with the profile and the lightpac that a switch takes) or its keymap
	/// action. The actions offered are those that the plug-in saves, shows back on the button and reopens.
	/// </summary>
	public class InterDevice : ListAssignmentScreen
	{
		private static readonly InterDevice_ProfileNavigationAssignment[] profileActions =
		{
			InterDevice_ProfileNavigationAssignment.ActiveProfileList,
			InterDevice_ProfileNavigationAssignment.NextProfile,
			InterDevice_ProfileNavigationAssignment.PreviousProfile
		};

		private static readonly InterDevice_ProfileNavigationAssignment[] keymapActions =
		{
			InterDevice_ProfileNavigationAssignment.FastKeyMapSwitchUp,
			InterDevice_ProfileNavigationAssignment.FastKeyMapSwitchDown
		};

		private readonly MouseDPIModel mouseDpiModel = new MouseDPIModel();
		private readonly List<LightingEffects> lightPacs;
		private readonly ListBox sensitivityTypes = CreateList("ObjSensitivityModel.SensitivityTypes", "ObjSensitivityModel.SelectedType", "Type");
		private readonly ListBox profileActionList = CreateActionList(profileActions);
		private readonly ListBox deviceProfiles = CreateList("DeviceProfiles", "SelectedProfile", "Name");
		private readonly CheckBox switchLightpac = new CheckBox { Content = "Switch Lighting" };
		private readonly ListBox lightPacList = new ListBox { DisplayMemberPath = "Name" };
		private readonly ListBox keymapActionList = CreateActionList(keymapActions);
		private InterdeviceModel model;

		public InterDevice()
			: base("ConnectedDevices", "SelectedDevice", "Device.Name")
		{
			using (LightingEffectsClient client = new LightingEffectsClient())
			{
				lightPacs = client.GetAllLightPacsSync();
			}
			lightPacList.ItemsSource = lightPacs;
			lightPacList.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedLightPac") { Mode = BindingMode.TwoWay, Converter = new ChoiceOnly() });
			switchLightpac.SetBinding(ToggleButton.IsCheckedProperty, new Binding("SwitchLightpacsProfile"));
			UIElement devices = (UIElement)Content;
			Content = null;
			StackPanel panel = new StackPanel();
			panel.Children.Add(devices);
			panel.Children.Add(CreateList("Options", "SelectedOption", "Option"));
			panel.Children.Add(sensitivityTypes);
			panel.Children.Add(profileActionList);
			panel.Children.Add(deviceProfiles);
			panel.Children.Add(switchLightpac);
			panel.Children.Add(lightPacList);
			panel.Children.Add(keymapActionList);
			Content = panel;
			DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// The sensitivity values (X, Y) the screen edits for an inter-device sensitivity assignment.
		/// </summary>
		public MouseDPIModel GetMouseDPIModel
		{
			get { return mouseDpiModel; }
		}

		private static ListBox CreateActionList(InterDevice_ProfileNavigationAssignment[] actions)
		{
			ListBox list = new ListBox { DisplayMemberPath = "Value", SelectedValuePath = "Key" };
			list.ItemsSource = actions.Select(a => new KeyValuePair<InterDevice_ProfileNavigationAssignment, string>(a, a.GetLocalizedValue())).ToList();
			list.SetBinding(Selector.SelectedValueProperty, new Binding("SelectedProfileAction") { Mode = BindingMode.TwoWay, Converter = new ChoiceOnly() });
			return list;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (model != null)
			{
				model.PropertyChanged -= OnModelChanged;
			}
			model = e.NewValue as InterdeviceModel;
			mouseDpiModel.Attach(model == null || model.ObjSensitivityModel == null ? null : model.ObjSensitivityModel.Stage);
			if (model != null)
			{
				LoadDeviceProfiles();
				ChooseWhereUnset();
				model.PropertyChanged += OnModelChanged;
			}
			ShowParts();
		}

		private void OnModelChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedDevice")
			{
				LoadDeviceProfiles();
			}
			if (e.PropertyName == "SelectedDevice" || e.PropertyName == "SelectedOption" || e.PropertyName == "SelectedProfileAction" || e.PropertyName == "SwitchLightpacsProfile")
			{
				ChooseWhereUnset();
				ShowParts();
			}
		}

		/// <summary>
		/// The selected device's profiles, from the service (none for a device that is not connected).
		/// </summary>
		private void LoadDeviceProfiles()
		{
			List<Profile> profiles = new List<Profile>();
			if (model.SelectedDevice != null && model.SelectedDevice.Enabled && model.SelectedDevice.Device != null)
			{
				using (ProfileControllerClient client = new ProfileControllerClient())
				{
					profiles = client.GetProfilesByDeviceHandle(model.SelectedDevice.Device.Handle);
				}
			}
			model.DeviceProfiles = profiles;
		}

		/// <summary>
		/// Chooses the first item of each list that the chosen option needs and that has no choice of its own, so that SAVE
		/// meets no unset part; a choice made (the values of a reopened assignment among them) stays. A switch without
		/// "Switch Lighting" holds no lightpac.
		/// </summary>
		private void ChooseWhereUnset()
		{
			if (model.SelectedOption == null)
			{
				model.SelectedOption = model.Options.FirstOrDefault();
			}
			if (IsOption("INTERDEVICE_OPTION_SENSITIVITY") && model.ObjSensitivityModel.SelectedType == null)
			{
				model.ObjSensitivityModel.SelectedType = model.ObjSensitivityModel.SensitivityTypes.FirstOrDefault();
			}
			InterDevice_ProfileNavigationAssignment[] actions = IsOption("INTERDEVICE_OPTION_SWITCHPROFILE") ? profileActions
				: IsOption("INTERDEVICE_OPTION_SWITCHKEYMAP") ? keymapActions : new InterDevice_ProfileNavigationAssignment[0];
			if (actions.Length > 0 && !actions.Contains(model.SelectedProfileAction))
			{
				model.SelectedProfileAction = actions[0];
			}
			//The save of any profile action reads the profile, and a switch its name: the list's own profile (a reopened one has only its id)
			if (IsOption("INTERDEVICE_OPTION_SWITCHPROFILE") && model.DeviceProfiles.Count > 0)
			{
				int index = model.DeviceProfiles.IndexOf(model.SelectedProfile);
				if (index < 0 || !ReferenceEquals(model.DeviceProfiles[index], model.SelectedProfile))
				{
					model.SelectedProfile = model.DeviceProfiles[System.Math.Max(index, 0)];
				}
			}
			if (model.SwitchLightpacsProfile && model.SelectedLightPac == null)
			{
				model.SelectedLightPac = lightPacs.FirstOrDefault();
			}
			else if (!model.SwitchLightpacsProfile && model.SelectedLightPac != null)
			{
				model.SelectedLightPac = null;
			}
		}

		private bool IsOption(string key)
		{
			return model != null && model.SelectedOption != null && model.SelectedOption.Option == Localized.Text(key);
		}

		private void ShowParts()
		{
			bool toProfile = IsOption("INTERDEVICE_OPTION_SWITCHPROFILE") && model.SelectedProfileAction == InterDevice_ProfileNavigationAssignment.ActiveProfileList;
			sensitivityTypes.Visibility = IsOption("INTERDEVICE_OPTION_SENSITIVITY") ? Visibility.Visible : Visibility.Collapsed;
			profileActionList.Visibility = IsOption("INTERDEVICE_OPTION_SWITCHPROFILE") ? Visibility.Visible : Visibility.Collapsed;
			deviceProfiles.Visibility = toProfile ? Visibility.Visible : Visibility.Collapsed;
			switchLightpac.Visibility = toProfile ? Visibility.Visible : Visibility.Collapsed;
			lightPacList.Visibility = toProfile && model.SwitchLightpacsProfile ? Visibility.Visible : Visibility.Collapsed;
			keymapActionList.Visibility = IsOption("INTERDEVICE_OPTION_SWITCHKEYMAP") ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
