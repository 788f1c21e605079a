namespace Ixtelin.Darlene.UI.R170_0_0._9_FeaturesForDevices.GenesisMarsTwisterCobraMambaOrochi.Windows8Charms
{
    /// <summary>
    /// Ids of the Windows 8 charms that a Darlene button can be given
    /// (compared with the Id of Windows8CharmsModel.SelectedCharm).
    /// </summary>
    public enum Windows8CharmEnum
    {
        CHARMS = 1,
        COPY,
        CUT,
        DEVICES,
        PASTE,
        SEARCH,
        SELECT_ALL,
        SETTINGS,
        SHARE,
        START,
        UNDO,
        WIN_APPBAR,
        WIN_SNAP
    }
}
