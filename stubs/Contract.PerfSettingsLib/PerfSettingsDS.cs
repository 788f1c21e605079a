// Stand-in for the Synapse service's Contract.PerfSettingsLib performance data (a device's sensitivity stages, polling rate and angle snapping).
using System.Collections.Generic;

namespace Contract.PerfSettingsLib
{
	public enum SensitivityType
	{
		LeftHand
	}

	public class Sensitivity
	{
		public SensitivityType Type { get; set; }

		public int Resolutionx { get; set; }
	}

	public class PerfSettingsDS
	{
		public List<Sensitivity> SensitivityList { get; set; } = new List<Sensitivity>();

		public string Polling { get; set; }

		public int AngleSnapping { get; set; }
	}
}
