// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ButtonAssignment.ButtonKeyAssignment (a button and its layer, whose key assignment is asked for).
namespace Ixtelin.Synapse3.ButtonAssignment
{
	public class ButtonKeyAssignment
	{
		public string ButtonKey { get; set; }

		/// <summary>
		/// Whether the Hypershift layer of the button is meant.
		/// </summary>
		public bool IsHyperShift { get; set; }
	}
}
