namespace Ixtelin.Darlene.UI.R170_0_0._9_FeaturesForDevices.GenesisMarsTwisterCobraMambaOrochi.Windows8Charms
{
    /// <summary>
    /// Ids of the Windows 8 charms that a Darlene button can be given, as the host's Windows8CharmsModel numbers
    /// its charms (compared with the Id of Windows8CharmsModel.SelectedCharm). A charm that the host's list does
    /// not offer has an id below 0, which no item of the list has.
    /// </summary>
    public enum Windows8CharmEnum
    {
        CHARMS = -1,
        COPY = -2,
        CUT = -3,
        DEVICES = 3,
        PASTE = -4,
        SEARCH = 0,
        SELECT_ALL = -5,
        SETTINGS = 4,
        SHARE = 1,
        START = 2,
        UNDO = -6,
        WIN_APPBAR = -7,
        WIN_SNAP = -8
    }
}
