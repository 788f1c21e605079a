using System.ComponentModel;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>
    /// The view model of the Darlene's battery indicators: the device whose battery they show.
    /// </summary>
    public class DarleneBatteryViewModel : INotifyPropertyChanged
    {
        private DeviceInfo device;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the device whose battery is shown (null when none is loaded).
        /// </summary>
        public DeviceInfo Device
        {
            get { return device; }
            private set
            {
                device = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Device)));
            }
        }

        /// <summary>
        /// Shows the battery of the given device.
        /// </summary>
        public void LoadBatteryDetails(DeviceInfo device)
        {
            Device = device;
        }

        /// <summary>
        /// Stops showing a battery (the page is unloaded).
        /// </summary>
        public void OnUnload()
        {
            Device = null;
        }
    }
}
