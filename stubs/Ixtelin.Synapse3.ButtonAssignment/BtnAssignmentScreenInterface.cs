// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ButtonAssignment.BtnAssignmentScreenInterface (what every button-assignment screen is).
namespace Ixtelin.Synapse3.ButtonAssignment
{
	public interface BtnAssignmentScreenInterface
	{
	}
}
