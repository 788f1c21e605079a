using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Contract.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ProfileControl
{
    /// <summary>
    /// A profile of the Darlene: the service's profile, its place among the device's profiles,
    /// the name shown for it and the button groups (with their assignments) of the button screen.
    /// </summary>
    public class DarleneProfile : INotifyPropertyChanged
    {
        /// <summary>
        /// Resource key of the text shown for a profile slot that holds no profile yet.
        /// </summary>
        private const string DragHereResourceKey = "DRAG_PROFILE_HERE";

        /// <summary>
        /// The text shown for an empty slot when the resources do not hold it.
        /// </summary>
        private const string DragHereText = "Drag a profile here";

        private Profile deviceProfile;
        private ObservableCollection<ButtonGroup> buttonGroups = new ObservableCollection<ButtonGroup>();
        private bool isDualMode;
        private bool isTopViewActive;
        private string profileNameLocal = string.Empty;
        private uint index;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the profile as the Synapse service knows it.
        /// </summary>
        public Profile DeviceProfile
        {
            get { return deviceProfile; }
            set
            {
                deviceProfile = value;
                // Name and ProfileGuid derive from the device profile, so both are raised as well.
                // There is no equality check, so every set raises all three.
                OnPropertyChanged(nameof(DeviceProfile));
                OnPropertyChanged(nameof(ProfileGuid));
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Gets or sets the button groups of the profile (each with its buttons and their assignments).
        /// </summary>
        public ObservableCollection<ButtonGroup> GetSetButtonGroup
        {
            get { return buttonGroups; }
            set
            {
                // A null value is replaced by an empty collection, so GetSetButtonGroup never
                // returns null.
                buttonGroups = value ?? new ObservableCollection<ButtonGroup>();
                OnPropertyChanged(nameof(GetSetButtonGroup));
            }
        }

        /// <summary>
        /// Gets or sets whether the Hypershift (second) layer of the buttons is shown and edited.
        /// </summary>
        public bool IsDualMode
        {
            get { return isDualMode; }
            set
            {
                // Change is raised only when the value really differs.
                if (isDualMode != value)
                {
                    isDualMode = value;
                    OnPropertyChanged(nameof(IsDualMode));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the top view of the mouse is the view in use.
        /// </summary>
        public bool IsTopViewActive
        {
            get { return isTopViewActive; }
            set
            {
                if (isTopViewActive != value)
                {
                    isTopViewActive = value;
                    OnPropertyChanged(nameof(IsTopViewActive));
                }
            }
        }

        /// <summary>
        /// Gets or sets the 0-based place of the profile among the device's profiles.
        /// </summary>
        public uint Index
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged(nameof(Index));
                // ProfileId derives from Index, so it is raised too.
                OnPropertyChanged(nameof(ProfileId));
            }
        }

        /// <summary>
        /// Gets the 1-based number of the profile on the device.
        /// </summary>
        public int ProfileId
        {
            // This is 1-based, so Index 0 gives ProfileId 1 and Index 2 gives 3. An index above
            // int.MaxValue becomes negative in the cast.
            get { return (int)index + 1; }
        }

        /// <summary>
        /// Gets the id of the service's profile as text (empty when the slot holds no profile).
        /// </summary>
        public string ProfileGuid
        {
            get { return deviceProfile == null ? string.Empty : deviceProfile.ID.ToString(); }
        }

        /// <summary>
        /// Gets the name of the service's profile (the shown name when the slot holds no profile).
        /// </summary>
        public string Name
        {
            // An empty slot shows profileNameLocal, which starts empty until UpdateTranslations
            // sets it.
            get { return deviceProfile == null ? profileNameLocal : deviceProfile.Name; }
        }

        /// <summary>
        /// Gets or sets the name shown for the profile in the current language.
        /// </summary>
        public string ProfileNameLocal
        {
            get { return profileNameLocal; }
            set
            {
                profileNameLocal = value;
                OnPropertyChanged(nameof(ProfileNameLocal));
                // Name falls back to this value, so it is raised as well.
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Sets the shown name again in the current language: the translation of the profile's name when
        /// the resources hold one (as for the default profile), else the name itself; an empty slot shows
        /// the "drag a profile here" text.
        /// </summary>
        public void UpdateTranslations()
        {
            if (deviceProfile == null)
            {
                ProfileNameLocal = Translate(DragHereResourceKey) ?? DragHereText;
            }
            else
            {
                // The profile's own name is used as the resource key. A name with no resource
                // shows as it is.
                ProfileNameLocal = Translate(deviceProfile.Name) ?? deviceProfile.Name;
            }
        }

        /// <summary>
        /// Returns the text of the resource with this key in the current language, or null when there is none.
        /// </summary>
        private static string Translate(string key)
        {
            // An empty key, or no running WPF application, gives null.
            if (string.IsNullOrEmpty(key) || Application.Current == null)
            {
                return null;
            }
            // A missing resource, or one that is not a string, also gives null.
            return Application.Current.TryFindResource(key) as string;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
