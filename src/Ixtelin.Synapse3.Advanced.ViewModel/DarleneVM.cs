using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Shapes;
using Contract.Common;
using Contract.MappingsLib;
using Contract.PerfSettingsLib;
using Ixtelin.Darlene.UI;
using Ixtelin.Synapse3.CalibrationControl.Orca5;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Messages.Darlene;
using Ixtelin.Synapse3.ProfileControl;
using Unity;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>
    /// The view model of the Darlene's page (the DataContext of MainControl and of its top view):
    /// the device model, the selected profile and profile list, the on-board memory slots, and the
    /// battery and calibration view models. UpdateBindings is raised when the buttons must be shown again.
    /// </summary>
    public class DarleneVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Number of profile slots of the Darlene's on-board memory.
        /// </summary>
        private const int DarleneOnBoardProfileSlots = 5;

        private const string OnBoardColor = "#00FF00";
        private const string NotOnBoardColor = "#909090";

        private readonly MainControl owner;
        private readonly Path memoryIcon;
        private readonly DeviceEventsClient deviceEvents;
        private bool updateBindings;
        private bool isProfileAdded;

        public DarleneVM(MainControl owner, Path memoryIcon, IUnityContainer container)
        {
            this.owner = owner;
            this.memoryIcon = memoryIcon;

            DeviceInfo device = CurrentDevice;
            GetDarlene = new DarleneModel();
            GetDarlene.SelectedDevice = new ConnectedDevice { Device = device, Enabled = device != null };
            GetDarlene.PropertyChanged += GetDarlene_PropertyChanged;

            BatteryViewModel = new DarleneBatteryViewModel();
            CalibrationViewModel = new DarleneCalibrationViewModel();
            IsCalibrationSupport = container != null && container.IsRegistered<Orca5CalibrationView>();

            DarleneModel.CurrentDeviceMetadata = DarleneDeviceMetadata.ForDevice(device);
            DarleneModel.MaxOnboardmemory = DeviceHelper.GetDeviceInstance(device).IsOBMSupported ? DarleneOnBoardProfileSlots : 0;
            LoadOnBoardMemory();

            deviceEvents = DeviceEventsClient.getInstance();
            deviceEvents.OnEventAddProfileChanged += DeviceEvents_OnEventAddProfileChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the model of the device.
        /// </summary>
        public DarleneModel GetDarlene { get; private set; }

        /// <summary>
        /// Gets the selected profile of the device.
        /// </summary>
        public DarleneProfile SelectedProfile
        {
            get { return GetDarlene.SelectedProfile; }
        }

        /// <summary>
        /// Gets or sets the device's profiles (the list of the device model).
        /// </summary>
        public ObservableCollection<DarleneProfile> GetProfileList
        {
            get { return GetDarlene.GetProfileList; }
            set { GetDarlene.GetProfileList = value; }
        }

        /// <summary>
        /// Gets or sets whether the next change of the selected profile comes from adding a profile.
        /// </summary>
        public bool IsProfileAdded
        {
            get { return isProfileAdded; }
            set
            {
                isProfileAdded = value;
                OnPropertyChanged(nameof(IsProfileAdded));
            }
        }

        /// <summary>
        /// Gets whether the host provides the calibration view for the device.
        /// </summary>
        public bool IsCalibrationSupport { get; private set; }

        /// <summary>
        /// Gets the view model of the battery indicators.
        /// </summary>
        public DarleneBatteryViewModel BatteryViewModel { get; private set; }

        /// <summary>
        /// Gets the view model of the calibration view.
        /// </summary>
        public DarleneCalibrationViewModel CalibrationViewModel { get; private set; }

        /// <summary>
        /// Gets or sets whether the buttons must be shown again (the page sets it back to false once done).
        /// </summary>
        public bool UpdateBindings
        {
            get { return updateBindings; }
            set
            {
                updateBindings = value;
                OnPropertyChanged(nameof(UpdateBindings));
            }
        }

        private static DeviceInfo CurrentDevice
        {
            get { return ApplicationSetting.GetApplicationSettingInstance().CurrentDevice; }
        }

        /// <summary>
        /// Shows the "drag a profile here" text, in the current language, in the empty on-board memory slots.
        /// </summary>
        public void AddDragHereText()
        {
            foreach (DarleneOnBoardMemory slot in GetDarlene.DarleneOnBoardMemoryList)
            {
                if (slot.Index != 0 && slot.Profile.DeviceProfile == null)
                {
                    slot.Profile.UpdateTranslations();
                }
            }
        }

        /// <summary>
        /// Shows the performance settings of the device on the performance page: its sensitivity stages (the
        /// sensitivity in use starts at the middle stage) and its polling rate (the highest of its table).
        /// </summary>
        public void LoadNewMouseSensitivityStage()
        {
            DarlenePerfConstant stageTable = DarleneModel.CurrentDeviceMetadata.PerfConstants
                .FirstOrDefault(p => p.Type == DarleneDeviceMetadata.SensitivityStageTable);
            if (stageTable == null)
            {
                return;
            }

            PerfSettingsDS perfSettings = new PerfSettingsDS();
            foreach (string value in stageTable.ConstantValues.OrderBy(p => Convert.ToInt32(p.Key)).Select(p => p.Value))
            {
                perfSettings.SensitivityList.Add(new Contract.PerfSettingsLib.Sensitivity { Type = Contract.PerfSettingsLib.SensitivityType.LeftHand, Resolutionx = Convert.ToInt32(value) });
            }
            perfSettings.AngleSnapping = DarleneModel.CurrentDeviceHwPerformanceAngleSnappingIndex;
            DarlenePerfConstant pollingTable = DarleneModel.CurrentDeviceMetadata.PerfConstants
                .FirstOrDefault(p => p.Type == DarleneDeviceMetadata.PollingRateTable);
            if (pollingTable != null)
            {
                perfSettings.Polling = pollingTable.ConstantValues.Values.OrderBy(v => Convert.ToInt32(v)).Last();
            }

            RunOnPage(() =>
            {
                if (owner.NewSensitivityControl != null)
                {
                    owner.ProfileManager_OnActivateSensitivityDPIModels(perfSettings, true);
                }
            });
        }

        /// <summary>
        /// Reads from the device's mappings what scrolling the wheel up does (on the normal layer) and
        /// keeps it as the device's scroll wheel mode.
        /// </summary>
        public void LoadScrollWheelMode()
        {
            DeviceInfo device = CurrentDevice;
            if (device == null)
            {
                return;
            }

            Mappings mappings;
            using (MappingClient mappingClient = new MappingClient())
            {
                mappings = mappingClient.GetByDeviceHandle(device.Handle);
            }

            string wheelUp = HardwareKeyType.MouseWheelUp.GetStringValue();
            string tiltUp = HardwareKeyType.TiltUp.GetStringValue();
            Mapping wheelMapping = mappings == null || mappings.MappingList == null ? null :
                mappings.MappingList.FirstOrDefault(m => !m.IsHyperShift && (m.MouseInput == wheelUp || m.DKMInput == tiltUp));

            if (wheelMapping == null || wheelMapping.IsDefault || wheelMapping.MappingGroup != MappingGroup.MOUSE || wheelMapping.MouseGroup == null)
            {
                DarleneModel.CurrentDeviceHwPerformanceScrollWheel = MouseAssignment.ScrollUp;
            }
            else
            {
                DarleneModel.CurrentDeviceHwPerformanceScrollWheel = wheelMapping.MouseGroup.MouseAssignment;
            }
            RzLogger.WriteLine("[DarleneVM].LoadScrollWheelMode - " + DarleneModel.CurrentDeviceHwPerformanceScrollWheel);
        }

        /// <summary>
        /// Colours the on-board memory icon: green when the profile is stored in a slot of the on-board memory, else grey.
        /// </summary>
        public void SetMemoryIconColor(Profile profile)
        {
            bool isOnBoard = profile != null && GetDarlene.DarleneOnBoardMemoryList.Any(slot => slot.Index != 0
                && slot.Profile.DeviceProfile != null && slot.Profile.DeviceProfile.ProfileId == profile.ProfileId);

            RunOnPage(() =>
            {
                if (memoryIcon != null)
                {
                    memoryIcon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(isOnBoard ? OnBoardColor : NotOnBoardColor));
                }
            });
        }

        /// <summary>
        /// Stops listening to the device model, the selected profile and the device events.
        /// </summary>
        public void Unload()
        {
            GetDarlene.PropertyChanged -= GetDarlene_PropertyChanged;
            deviceEvents.OnEventAddProfileChanged -= DeviceEvents_OnEventAddProfileChanged;
        }

        /// <summary>
        /// Makes the slots of the on-board memory: slot 0 shows the selected profile, the others start empty.
        /// </summary>
        private void LoadOnBoardMemory()
        {
            GetDarlene.DarleneOnBoardMemoryList.Clear();
            GetDarlene.DarleneOnBoardMemoryList.Add(new DarleneOnBoardMemory(0, GetDarlene.SelectedProfile ?? new DarleneProfile()));
            for (int i = 1; i <= DarleneModel.MaxOnboardmemory; i++)
            {
                GetDarlene.DarleneOnBoardMemoryList.Add(new DarleneOnBoardMemory(i, new DarleneProfile()));
            }

            AddDragHereText();

            int freeSlots = GetDarlene.DarleneOnBoardMemoryList.Count(slot => slot.Index != 0 && slot.Profile.DeviceProfile == null);
            DarleneModel.CurrentDeviceOnBoardMemory = DarleneModel.MaxOnboardmemory == 0 ? 0 : freeSlots * 100 / DarleneModel.MaxOnboardmemory;
        }

        private void GetDarlene_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DarleneModel.SelectedProfile))
            {
                DarleneProfile shown = GetDarlene.SelectedProfile ?? new DarleneProfile();
                RunOnPage(() =>
                {
                    if (GetDarlene.DarleneOnBoardMemoryList.Count > 0)
                    {
                        GetDarlene.DarleneOnBoardMemoryList[0] = new DarleneOnBoardMemory(0, shown);
                    }
                });
                OnPropertyChanged(nameof(SelectedProfile));
            }
            else if (e.PropertyName == nameof(DarleneModel.GetProfileList))
            {
                OnPropertyChanged(nameof(GetProfileList));
            }
            else if (e.PropertyName == nameof(DarleneModel.IsRightHanded))
            {
                RequestBindingUpdate();
            }
        }

        private void DeviceEvents_OnEventAddProfileChanged(Device device, Guid profileId)
        {
            DeviceInfo current = CurrentDevice;
            if (device != null && current != null && device.Handle == current.Handle)
            {
                IsProfileAdded = true;
            }
        }

        /// <summary>
        /// Asks the page (on its thread) to show the buttons of the selected profile again.
        /// </summary>
        private void RequestBindingUpdate()
        {
            if (GetDarlene.SelectedProfile == null)
            {
                return;
            }
            RunOnPage(() => UpdateBindings = true);
        }

        /// <summary>
        /// Runs the action on the page's thread (at once when already there).
        /// </summary>
        private void RunOnPage(Action action)
        {
            if (owner == null || owner.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                owner.Dispatcher.BeginInvoke(action);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
