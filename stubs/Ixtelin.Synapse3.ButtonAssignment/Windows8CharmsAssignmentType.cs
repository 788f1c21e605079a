// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ButtonAssignment.Windows8CharmsAssignmentType (the Windows 8 charms a button can be assigned).
using System.ComponentModel;

namespace Ixtelin.Synapse3.ButtonAssignment
{
	public enum Windows8CharmsAssignmentType
	{
		[Description("Search")]
		Charm1,
		[Description("Share")]
		Charm2,
		[Description("Start")]
		Charm3,
		[Description("Devices")]
		Charm4,
		[Description("Settings")]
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
