// Stand-in for the Synapse 3 host's device helpers in Ixtelin.Synapse3.Common (the host's view of a device and what the device supports).
using System.Collections.Generic;

namespace Ixtelin.Synapse3.Common
{
	using global::Contract.Common;

	/// <summary>
	/// A connected device as the host knows it: the service's device and the keyboard layout used for its key names.
	/// </summary>
	public class DeviceInfo : Device
	{
		public DeviceInfo()
		{
			Layout = "en-US";
		}

		/// <summary>
		/// Keyboard layout (culture name) the key names of the device are given in.
		/// </summary>
		public string Layout { get; set; }
	}

	/// <summary>
	/// What a device supports, as the host found out (one instance per device handle).
	/// </summary>
	public class DeviceInstance
	{
		public DeviceInstance()
		{
			IsOBMSupported = true;
			IsSupportsStoredMacroAndAvailableMemeory = true;
		}

		/// <summary>
		/// Whether the device has on-board memory for profiles.
		/// </summary>
		public bool IsOBMSupported { get; set; }

		/// <summary>
		/// Whether the device can store macros and has memory left for them.
		/// </summary>
		public bool IsSupportsStoredMacroAndAvailableMemeory { get; set; }
	}

	public static class DeviceHelper
	{
		private static readonly Dictionary<long, DeviceInstance> instances = new Dictionary<long, DeviceInstance>();

		/// <summary>
		/// The capabilities of the device (the same instance for every call with the same handle).
		/// </summary>
		public static DeviceInstance GetDeviceInstance(Device device)
		{
			long handle = device == null ? 0 : device.Handle;
			lock (instances)
			{
				DeviceInstance instance;
				if (!instances.TryGetValue(handle, out instance))
				{
					instance = new DeviceInstance();
					instances.Add(handle, instance);
				}
				return instance;
			}
		}
	}
}
