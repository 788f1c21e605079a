using Ixtelin.Synapse3.ProfileControl;

namespace Ixtelin.Synapse3.Darlene
{
    /// <summary>
    /// A profile slot of the Darlene's on-board memory and the profile it holds.
    /// Slot 0 is the profile that Synapse drives; slots 1 and up are stored on the mouse.
    /// </summary>
    public class DarleneOnBoardMemory
    {
        public DarleneOnBoardMemory(int index, DarleneProfile profile)
        {
            Index = index;
            Profile = profile;
        }

        /// <summary>
        /// Gets the number of the slot.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Gets the profile in the slot (a profile without DeviceProfile when the slot is empty).
        /// </summary>
        public DarleneProfile Profile { get; }
    }
}
