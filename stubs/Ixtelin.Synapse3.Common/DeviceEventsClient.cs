// Stand-in for the Synapse service's DeviceEventsClient (the one shared listener for the service's device events).
using System;

namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// Handles a device event: the device it happened on and the profile it concerns.
	/// </summary>
	public delegate void DeviceEventHandler(Contract.Common.Device device, Guid profileId);

	public class DeviceEventsClient
	{
		private static readonly DeviceEventsClient instance = new DeviceEventsClient();

		private DeviceEventsClient()
		{
		}

		public static DeviceEventsClient getInstance()
		{
			return instance;
		}

		/// <summary>The device's active profile changed to the given one.</summary>
		public event DeviceEventHandler OnProfileChanged;

		/// <summary>The mappings of the given profile were set.</summary>
		public event DeviceEventHandler OnEventSetMappingsChanged;

		/// <summary>The given profile was set (and made active).</summary>
		public event DeviceEventHandler OnEventSetProfileChanged;

		/// <summary>The given profile was added to the device.</summary>
		public event DeviceEventHandler OnEventAddProfileChanged;

		/// <summary>The given profile was deleted from the device.</summary>
		public event DeviceEventHandler OnEventDeleteProfileChanged;

		/// <summary>The given profile was renamed.</summary>
		public event DeviceEventHandler OnEventRenameProfileChanged;

		/// <summary>The sensitivity (DPI) of the given profile was set.</summary>
		public event DeviceEventHandler OnEventSetDpiChanged;

		/// <summary>The sensitivity stages of the given profile were set.</summary>
		public event DeviceEventHandler OnEventSetDpiStagesChanged;

		/// <summary>The device's on-board memory was reset.</summary>
		public event DeviceEventHandler OnEventResetOnboardMemChanged;

		/// <summary>The profiles of the device's on-board memory finished loading.</summary>
		public event DeviceEventHandler OnEventLoadingOnboardMemCompleted;

		internal void RaiseProfileChanged(Contract.Common.Device device, Guid profileId)
		{
			OnProfileChanged?.Invoke(device, profileId);
		}

		internal void RaiseSetMappingsChanged(Contract.Common.Device device, Guid profileId)
		{
			OnEventSetMappingsChanged?.Invoke(device, profileId);
		}

		internal void RaiseSetProfileChanged(Contract.Common.Device device, Guid profileId)
		{
			OnEventSetProfileChanged?.Invoke(device, profileId);
		}

		internal void RaiseAddProfileChanged(Contract.Common.Device device, Guid profileId)
		{
			OnEventAddProfileChanged?.Invoke(device, profileId);
		}

		internal void RaiseDeleteProfileChanged(Contract.Common.Device device, Guid profileId)
		{
			OnEventDeleteProfileChanged?.Invoke(device, profileId);
		}

		internal void RaiseLoadingOnboardMemCompleted(Contract.Common.Device device, Guid profileId)
		{
			OnEventLoadingOnboardMemCompleted?.Invoke(device, profileId);
		}

		internal void RaiseRenameProfileChanged(Contract.Common.Device device, Guid profileId)
		{
			OnEventRenameProfileChanged?.Invoke(device, profileId);
		}
	}
}
