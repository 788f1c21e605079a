// Stand-in for the Synapse service's Contract.ImageType (the kinds of device image the service holds).
namespace Contract
{
	public enum ImageType
	{
		button_listing
	}
}
