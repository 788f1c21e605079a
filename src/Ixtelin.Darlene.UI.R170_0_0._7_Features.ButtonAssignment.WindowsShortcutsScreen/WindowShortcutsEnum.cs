namespace Ixtelin.Darlene.UI.R170_0_0._7_Features.ButtonAssignment.WindowsShortcutsScreen
{
    /// <summary>
    /// Ids of the Windows shortcuts that a Darlene button can be given, as the host's WindowsShortcutsModel numbers
    /// its shortcuts (compared with the Id of WindowsShortcutsModel.SelectedShortcut). A shortcut that the host's
    /// list does not offer has an id below 0, which no item of the list has.
    /// </summary>
    public enum WindowShortcutsEnum
    {
        OPEN_ACCESSORIES = -1,
        OPEN_SYSTEM_TOOLS = -2,
        SHOW_HIDE_DESKTOP = -3,
        OPEN_WINDOWS_MEDIA_PLAYER = -4,
        OPEN_MY_COMPUTER = -5,
        OPEN_BROWSER = -6,
        OPEN_MAIL = -7,
        MINIMIZE = -8,
        MAXIMIZE = -9,
        MINIMIZE_ALL = -10,
        RESTORE_ALL_MINIMIZED = -11,
        CLOSE_ACTIVE_TASK = -12,
        SWITCH_TABS = -13,
        SWITCH_APPLICATION = -14,
        ALTTAB = -15,
        WINDOW_TASKSWITCHER = -16,
        WINDOW_PROPERTIES = -17,
        LOCK_COMPUTER = -18,
        OPEN_RUN = -19,
        OPEN_TASK_MANAGER = -20,
        OPEN_CONTROL_PANEL = -21
    }
}
