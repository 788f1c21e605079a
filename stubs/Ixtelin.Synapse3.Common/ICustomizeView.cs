// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.ICustomizeView (the customize view a plug-in hands to the host).
namespace Ixtelin.Synapse3.Common
{
	public interface ICustomizeView
	{
	}
}
