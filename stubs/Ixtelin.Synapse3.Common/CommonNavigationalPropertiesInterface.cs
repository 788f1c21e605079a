// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.CommonNavigationalPropertiesInterface (marker of a navigable plug-in view).
namespace Ixtelin.Synapse3.Common
{
	public interface CommonNavigationalPropertiesInterface
	{
	}
}
