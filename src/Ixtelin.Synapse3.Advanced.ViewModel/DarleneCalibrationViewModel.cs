using System.ComponentModel;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>
    /// The view model of the Darlene's calibration view: the device being calibrated.
    /// </summary>
    public class DarleneCalibrationViewModel : INotifyPropertyChanged
    {
        private DeviceInfo device;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the device being calibrated (null when none is loaded).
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
        /// Takes the device to calibrate.
        /// </summary>
        public void SetAndLoadDevice(DeviceInfo device)
        {
            Device = device;
        }
    }
}
