// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ButtonAssignment.Windows8CharmsAssignmentType (the Windows 8 charms a button can be assigned).
namespace Ixtelin.Synapse3.ButtonAssignment
{
	public enum Windows8CharmsAssignmentType
	{
		Charm1,
		Charm2,
		Charm3,
		Charm4,
		Charm5,
		Charm6,
		Charm7,
		Charm8,
		Charm9,
		Charm10,
		Charm11,
		Charm12,
		Charm13
	}
}
