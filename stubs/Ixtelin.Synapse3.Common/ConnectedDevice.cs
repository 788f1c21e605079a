// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.ConnectedDevice (a device offered for an inter-device assignment).
using System;
using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
	public class ConnectedDevice : IComparable
	{
		public Device Device { get; set; }

		/// <summary>
		/// Whether the device is connected now (a device only known from a saved assignment is not).
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// Orders devices by name (connected devices first when names are equal).
		/// </summary>
		public int CompareTo(object obj)
		{
			ConnectedDevice other = obj as ConnectedDevice;
			if (other == null)
			{
				return -1;
			}
			string name = Device == null ? string.Empty : Device.Name ?? string.Empty;
			string otherName = other.Device == null ? string.Empty : other.Device.Name ?? string.Empty;
			int result = string.Compare(name, otherName, StringComparison.CurrentCultureIgnoreCase);
			return result != 0 ? result : other.Enabled.CompareTo(Enabled);
		}
	}
}
