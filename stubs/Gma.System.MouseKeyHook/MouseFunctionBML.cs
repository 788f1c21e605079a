// Stand-in for the Synapse 3 host's MouseFunctionBML (ids of the mouse functions of a button assignment; KEY_ON_THE_FLY is function 5, the one that turbo makes invalid on on-board memory).
namespace Gma.System.MouseKeyHook
{
	public enum MouseFunctionBML
	{
		KEY_ON_THE_FLY = 5
	}
}
