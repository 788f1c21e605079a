// Stand-in for the Synapse service's Contract.MouseLib.MouseGroupEnum (ids of the mouse functions a button can take).
namespace Contract.MouseLib
{
	public enum MouseGroupEnum
	{
		LEFT_CLICK = 1,
		MIDDLE_CLICK = 3,
		RIGHT_CLICK = 4,
		MOUSE_BACKWARD = 10,
		MOUSE_FORWARD = 11,
		CYCLE_DOWN_RESOLUTION = 20,
		DECREASE_RESOLUTION,
		DPI_CLUTCH,
		INCREASE_RESOLUTION,
		SCROLL_ACCELERATION_TOGGLE,
		SCROLL_MODE,
		SMART_REEL_OFF,
		SMART_REEL_ON,
		SMART_REEL_TOGGLE,
		SWITCH_RESOLUTION
	}
}
