// Stand-in for the Synapse service's Contract.SwapMouseButtonsLib.SwapMouseButtons (whether a mouse is set up for the right hand).
namespace Contract.SwapMouseButtonsLib
{
	public class SwapMouseButtons
	{
		public bool RightHandedMouse { get; set; }
	}
}
