using System.Collections.Generic;
using Contract;
using Contract.Common;

namespace Ixtelin.Synapse3.Messages.Darlene
{
    /// <summary>
    /// The description of a Darlene: its ids, its pictures, its performance tables and the
    /// permissions handed to configurator plug-ins.
    /// </summary>
    public class DarleneDeviceMetadata
    {
        /// <summary>
        /// Type of the performance table of the polling rates.
        /// </summary>
        public const string PollingRateTable = "Polling Rate";

        /// <summary>
        /// Type of the performance table of the sensitivity (DPI) stages.
        /// </summary>
        public const string SensitivityStageTable = "Sensitivity Stages";

        public DarleneDeviceMetadata()
        {
            DeviceImages = new List<DarleneDeviceImage>();
            PerfConstants = new List<DarlenePerfConstant>();
            PermissionSet = new Dictionary<string, object>();
        }

        /// <summary>
        /// The description of the given Darlene: its product id and the Darlene's performance tables
        /// (polling rates in Hz; the five sensitivity stages in DPI, by stage number).
        /// </summary>
        public static DarleneDeviceMetadata ForDevice(Device device)
        {
            DarleneDeviceMetadata metadata = new DarleneDeviceMetadata();
            if (device != null)
            {
                metadata.ProductID = device.Product_ID;
            }
            metadata.PerfConstants.Add(new DarlenePerfConstant(PollingRateTable, new Dictionary<string, string>
            {
                { "125", "125" },
                { "500", "500" },
                { "1000", "1000" }
            }));
            metadata.PerfConstants.Add(new DarlenePerfConstant(SensitivityStageTable, new Dictionary<string, string>
            {
                { "1", "400" },
                { "2", "800" },
                { "3", "1600" },
                { "4", "3200" },
                { "5", "6400" }
            }));
            return metadata;
        }

        /// <summary>
        /// Gets or sets the vendor id of the device (0 when unknown).
        /// </summary>
        public int VendorID { get; set; }

        /// <summary>
        /// Gets or sets the product id of the device.
        /// </summary>
        public int ProductID { get; set; }

        /// <summary>
        /// Gets the pictures of the device.
        /// </summary>
        public List<DarleneDeviceImage> DeviceImages { get; private set; }

        /// <summary>
        /// Gets the performance tables of the device.
        /// </summary>
        public List<DarlenePerfConstant> PerfConstants { get; private set; }

        /// <summary>
        /// Gets what configurator plug-ins may do on the device (name to value).
        /// </summary>
        public Dictionary<string, object> PermissionSet { get; private set; }
    }

    /// <summary>
    /// A picture of the device.
    /// </summary>
    public class DarleneDeviceImage
    {
        public ImageType ImageType { get; set; }

        public byte[] ImageData { get; set; }
    }

    /// <summary>
    /// A performance table of the device: its type and its values (shown text to value).
    /// </summary>
    public class DarlenePerfConstant
    {
        public DarlenePerfConstant(string type, Dictionary<string, string> constantValues)
        {
            Type = type;
            ConstantValues = constantValues;
        }

        public string Type { get; private set; }

        public Dictionary<string, string> ConstantValues { get; private set; }
    }
}
