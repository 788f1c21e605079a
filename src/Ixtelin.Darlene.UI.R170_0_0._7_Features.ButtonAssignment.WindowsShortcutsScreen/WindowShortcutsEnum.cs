namespace Ixtelin.Darlene.UI.R170_0_0._7_Features.ButtonAssignment.WindowsShortcutsScreen
{
    /// <summary>
    /// Ids of the Windows shortcuts that a Darlene button can be given
    /// (compared with the Id of WindowsShortcutsModel.SelectedShortcut).
    /// </summary>
    public enum WindowShortcutsEnum
    {
        OPEN_ACCESSORIES = 1,
        OPEN_SYSTEM_TOOLS,
        SHOW_HIDE_DESKTOP,
        OPEN_WINDOWS_MEDIA_PLAYER,
        OPEN_MY_COMPUTER,
        OPEN_BROWSER,
        OPEN_MAIL,
        MINIMIZE,
        MAXIMIZE,
        MINIMIZE_ALL,
        RESTORE_ALL_MINIMIZED,
        CLOSE_ACTIVE_TASK,
        SWITCH_TABS,
        SWITCH_APPLICATION,
        ALTTAB,
        WINDOW_TASKSWITCHER,
        WINDOW_PROPERTIES,
        LOCK_COMPUTER,
        OPEN_RUN,
        OPEN_TASK_MANAGER,
        OPEN_CONTROL_PANEL
    }
}
