using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Media;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.ProfileControl;

namespace Ixtelin.Synapse3.Messages.Darlene
{
    /// <summary>
    /// The Darlene's state as the plug-in shows it: its profiles, the selected profile, the on-board
    /// memory slots, the handedness and which panels are open. The static members hold the current
    /// device's settings; the last model created is the current device's.
    /// </summary>
    public class DarleneModel : INotifyPropertyChanged
    {
        #region Current device settings

        private static DarleneModel current;

        /// <summary>
        /// Gets or sets the picture shown for the device's profiles.
        /// </summary>
        public static ImageSource CurrentDeviceProfileImage { get; set; }

        /// <summary>
        /// Gets or sets the share of the on-board memory that is free, in percent.
        /// </summary>
        public static int CurrentDeviceOnBoardMemory { get; set; }

        /// <summary>
        /// Gets or sets the number of profile slots of the on-board memory (0: the device has none).
        /// </summary>
        public static int MaxOnboardmemory { get; set; }

        /// <summary>
        /// Gets the profiles of the current device (empty before a model is created).
        /// </summary>
        public static ObservableCollection<DarleneProfile> CurrentDeviceProfiles
        {
            get { return current == null ? new ObservableCollection<DarleneProfile>() : current.GetProfileList; }
        }

        /// <summary>
        /// Gets or sets the sensitivity (DPI) in use.
        /// </summary>
        public static int CurrentDeviceHwPerformanceCurrentDpi { get; set; }

        /// <summary>
        /// Gets or sets the angle snapping setting (0: off, 1: on).
        /// </summary>
        public static int CurrentDeviceHwPerformanceAngleSnappingIndex { get; set; }

        /// <summary>
        /// Gets or sets what scrolling the wheel up does (its mouse function).
        /// </summary>
        public static MouseAssignment CurrentDeviceHwPerformanceScrollWheel { get; set; } = MouseAssignment.ScrollUp;

        /// <summary>
        /// Gets or sets whether turbo mode is selected.
        /// </summary>
        public static bool CurrentDeviceHwPerformanceTurboModeIsSelected { get; set; }

        /// <summary>
        /// Gets or sets whether the device keeps auto-fire (turbo) off for remapped buttons.
        /// </summary>
        public static bool RemapSuppressAutoFireAssignments { get; set; }

        /// <summary>
        /// Gets or sets the description of the current device (ids, pictures, performance tables, permissions).
        /// </summary>
        public static DarleneDeviceMetadata CurrentDeviceMetadata { get; set; } = new DarleneDeviceMetadata();

        /// <summary>
        /// Gets or sets the mappings of the ghost (not yet saved) profile, or null when there is none.
        /// </summary>
        public static ObservableCollection<Mapping> CurrentGhostMap { get; set; }

        /// <summary>
        /// Gets the app's settings handed to configurator plug-ins (name to value).
        /// </summary>
        public static Dictionary<string, object> ConfiguratorSettingsFromApp { get; } = new Dictionary<string, object>();

        #endregion

        private DarleneProfile selectedProfile;
        private ObservableCollection<DarleneProfile> profileList;
        private bool isRightHanded = true;
        private string buttonActionName = string.Empty;
        private ConnectedDevice selectedDevice;
        private bool isButtonListVisible;
        private bool isButtonActionVisible;

        public DarleneModel()
        {
            GetProfileList = new ObservableCollection<DarleneProfile>();
            DarleneOnBoardMemoryList = new ObservableCollection<DarleneOnBoardMemory>();
            IsCallFromUI = true;
            current = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the profile shown and edited.
        /// </summary>
        public DarleneProfile SelectedProfile
        {
            get { return selectedProfile; }
            set
            {
                if (selectedProfile != value)
                {
                    selectedProfile = value;
                    OnPropertyChanged(nameof(SelectedProfile));
                }
            }
        }

        /// <summary>
        /// Gets or sets the device's profiles; each profile's Index is its place in the list.
        /// </summary>
        public ObservableCollection<DarleneProfile> GetProfileList
        {
            get { return profileList; }
            set
            {
                if (profileList != null)
                {
                    profileList.CollectionChanged -= ProfileList_CollectionChanged;
                }
                profileList = value ?? new ObservableCollection<DarleneProfile>();
                profileList.CollectionChanged += ProfileList_CollectionChanged;
                NumberProfiles();
                OnPropertyChanged(nameof(GetProfileList));
            }
        }

        /// <summary>
        /// Gets the slots of the on-board memory and the profiles they hold.
        /// </summary>
        public ObservableCollection<DarleneOnBoardMemory> DarleneOnBoardMemoryList { get; private set; }

        /// <summary>
        /// Gets or sets whether the mouse is set up for the right hand (else its buttons are mirrored).
        /// </summary>
        public bool IsRightHanded
        {
            get { return isRightHanded; }
            set
            {
                if (isRightHanded != value)
                {
                    isRightHanded = value;
                    OnPropertyChanged(nameof(IsRightHanded));
                }
            }
        }

        /// <summary>
        /// Gets or sets the key of the button chosen for assignment. Every set is announced,
        /// so that choosing the same button again opens its assignment again.
        /// </summary>
        public string ButtonActionName
        {
            get { return buttonActionName; }
            set
            {
                buttonActionName = value ?? string.Empty;
                OnPropertyChanged(nameof(ButtonActionName));
            }
        }

        /// <summary>
        /// Gets or sets the device the model belongs to.
        /// </summary>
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
        /// Gets or sets whether the button list panel is open.
        /// </summary>
        public bool IsButtonListVisible
        {
            get { return isButtonListVisible; }
            set
            {
                if (isButtonListVisible != value)
                {
                    isButtonListVisible = value;
                    OnPropertyChanged(nameof(IsButtonListVisible));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the button assignment panel is open.
        /// </summary>
        public bool IsButtonActionVisible
        {
            get { return isButtonActionVisible; }
            set
            {
                if (isButtonActionVisible != value)
                {
                    isButtonActionVisible = value;
                    OnPropertyChanged(nameof(IsButtonActionVisible));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether a change of the selected profile comes from the user (then it is sent to the service).
        /// </summary>
        public bool IsCallFromUI { get; set; }

        /// <summary>
        /// Gets or sets whether the changes come from the macro module (then the page does not react to them).
        /// </summary>
        public bool IsFromMacro { get; set; }

        /// <summary>
        /// Gets or sets whether the selected profile changes because a profile is being removed.
        /// </summary>
        public bool IsCallFromRemoveProfile { get; set; }

        private void ProfileList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NumberProfiles();
        }

        private void NumberProfiles()
        {
            for (int i = 0; i < profileList.Count; i++)
            {
                if (profileList[i] != null)
                {
                    profileList[i].Index = (uint)i;
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
