// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.IMacro (marker of a view that can host the macro editor).
namespace Ixtelin.Synapse3.Common
{
	public interface IMacro
	{
	}
}
