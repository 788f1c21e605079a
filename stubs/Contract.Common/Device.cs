// Stand-in for the Synapse service's Contract.Common.Device (a device plugged in, as the service knows it).
namespace Contract.Common
{
	public class Device
	{
		public long Handle { get; set; }

		public string Name { get; set; }

		public ushort Product_ID { get; set; }

		public ushort Edition_ID { get; set; }
	}
}
