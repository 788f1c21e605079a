// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.InterdeviceControl.InterdeviceHelper (the devices a button's inter-device assignment can target).
using System.Collections.Generic;
using Contract.Common;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.InterdeviceControl
{
	public static class InterdeviceHelper
	{
		/// <summary>
		/// The connected devices, sorted by name; the device whose plug-in is shown only if includeCurrentDevice.
		/// </summary>
		public static List<ConnectedDevice> GetConnectedDevices(bool includeCurrentDevice)
		{
			ApplicationSetting settings = ApplicationSetting.GetApplicationSettingInstance();
			List<ConnectedDevice> devices = new List<ConnectedDevice>();
			foreach (Device device in settings.PlugedDevices)
			{
				if (includeCurrentDevice || settings.CurrentDevice == null || device.Handle != settings.CurrentDevice.Handle)
				{
					devices.Add(new ConnectedDevice { Device = device, Enabled = true });
				}
			}
			devices.Sort((a, b) => a.CompareTo(b));
			return devices;
		}
	}
}
