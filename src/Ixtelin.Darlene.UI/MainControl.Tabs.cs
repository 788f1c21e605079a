/*
 * Handles switching between the plugin sub-menu tabs and the visual feedback on their header
 * labels. A preview mouse-down finds the clicked tab by its header text and may first ask whether
 * to save a changed button remapping, comparing GetSetObjIBaseModel with oldButtonActionBaseModel.
 * It then closes panels and first-run popups, selects the tab and runs that tab's loads, which are
 * guarded by per-tab flags. The mouse-down, mouse-up, enter and leave handlers share isMouseDown
 * and isMouseUp with that flow to dim, brighten and select headers. Navigation history, the remap
 * dirty check and the button-list toggle are handled here too.
 */
using Contract;
using Contract.Common;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.CombinedLightingEffects;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ScrollWheelModeControl;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.SaveRemappedButton;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BrightnessUsercontrol;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// PluginMenu_PreviewMouseLeftButtonDown
        /// Preview LeftMouse down event of the Tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PluginMenu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Exceptions anywhere in the switch are logged together with the current device name
            // instead of propagating. An async void handler would otherwise raise them on the
            // dispatcher.
            try
            {
                string tabName = string.Empty;
                // A click from any other source returns early without touching e.Handled, so it
                // continues routing normally.
                if (!(e.Source is Label) && !(e.Source is RzTabItem))
                {
                    return;
                }

                if ((e.Source is Label))
                {
                    // Header text is upper-cased with the invariant culture, so matching ignores
                    // case the same way under every locale.
                    tabName = ((Label)e.Source).Content.ToString().ToUpper(CultureInfo.InvariantCulture);
                }
                else if (e.Source is RzTabItem)
                {
                    // When the tab item itself is the source, its Header must be a Label; any
                    // other header type throws an InvalidCastException, which the catch below
                    // logs.
                    tabName = ((Label)((RzTabItem)e.Source).Header).Content.ToString().ToUpper(CultureInfo.InvariantCulture);
                }
                int index = 0;
                // Linear search by header text. If no tab matches, index finishes equal to
                // Items.Count; for example, with 5 tabs and no match it ends at 5 and the method
                // returns.
                for (index = 0; index < this.tbPluginSubMenu.Items.Count; index++)
                {
                    if ((((Label)((RzTabItem)this.tbPluginSubMenu.Items[index]).Header).Content.ToString()).ToUpper(CultureInfo.InvariantCulture) == tabName)
                    {
                        break;
                    }
                }
                if (index == this.tbPluginSubMenu.Items.Count)
                {
                    return;
                }

                TabItem sti = this.tbPluginSubMenu.Items[index] as TabItem;

                // Reference comparison, so clicking the tab that is already selected does nothing.
                if (sti == this.tbPluginSubMenu.SelectedItem as TabItem)
                {
                    return;
                }
                // Set before the save prompt, so it stays true even when the prompt below is
                // cancelled.
                isFromTabItemClick = true;
                string remappingResult = string.Empty;
                /* Navigation */
                if (!selectedTabIndexInitialized)
                {
                    /* 'oldButtonActionBaseModel' - is saved current Remmaped assignment, which we must compare with current changes to decide if we should show or not 
                    SRBO screen*/
                    if (oldButtonActionBaseModel != null && GetSetObjIBaseModel != null && !IsFromRemap && (!(GetSetObjIBaseModel.Compare(oldButtonActionBaseModel))))
                    {
                        //SHOW SRBO window
                        remappingResult = ShowSaveRemappedWindow();
                        // A "Cancel" answer sets isCancelRemap and marks the preview event
                        // handled, so the tab control never receives the click and the current tab
                        // stays selected.
                        if (remappingResult == "Cancel")
                        {
                            isCancelRemap = true;
                            e.Handled = true;
                            return;
                        }
                    }
                    // Cleared after the comparison, so skipping the save prompt applies to a
                    // single navigation only.
                    IsFromRemap = false;

                    // The tab switch runs only while IsMouseDown is false. Otherwise the else
                    // branch restores the selection recorded in navigation history.
                    if (!IsMouseDown)
                    {
                        if (!IsMouseUp)
                        {
                            TabItem tiPrevious = this.tbPluginSubMenu.Items[0] as TabItem;
                            updateTabStyle(tiPrevious, false);
                        }
                        updateTabStyle(sti, false);
                        isMouseUp = true;
                        // GetWindow returns null when this control is not inside a window, so the
                        // application's main window is used instead.
                        var window = Window.GetWindow(this);
                        if (window == null)
                        {
                            window = Application.Current.MainWindow;
                        }
                        /* added code to fix the issue of Main UI overlapping */
                        ContentControl pluginContent = (ContentControl)window.FindName("pluginContent");
                        // Every tab starts from a zero margin. Performance, Lighting and
                        // Calibration then set Bottom to 25 on this local Thickness and assign it
                        // again, because Thickness is a value type and changing the local alone
                        // would not reach the element.
                        Thickness pluginMargin = new Thickness(0, 0, 0, 0);
                        pluginContent.Margin = pluginMargin;

                        // Runs before the new tab is selected, so panels, popups and hooks from
                        // the previous tab are closed first.
                        CommonOperationsBeforeOpeningTab(remappingResult);

                        // The branch is chosen by the tab item's x:Name, not by its header text. A
                        // tab with a name not listed here gets only the common cleanup and margin
                        // handling.
                        switch (sti.Name)
                        {
                            case "tabCustomize":
                                this.tbPluginSubMenu.SelectedItem = tabCustomize;

                                // The reload runs only while the flag is true, and the flag is
                                // cleared afterwards. Later visits skip the reload until something
                                // sets the flag again.
                                if (bCustomizeTab)
                                {
                                    objDarleneVM.LoadScrollWheelMode();
                                    // Awaiting the DispatcherOperation waits until the queued
                                    // profile-change actions have run, so they finish before the
                                    // flag is cleared and before the focus reset below.
                                    await Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        CustomizeScreenActionOnProfileChanged();
                                    }));
                                    bCustomizeTab = false;
                                }

                                await Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    // Focus clearing and rebinding need a selected profile with a
                                    // non-empty ProfileId and at least one button group.
                                    if (objDarleneVM.SelectedProfile != null && objDarleneVM.SelectedProfile.DeviceProfile.ProfileId != Guid.Empty && objDarleneVM.SelectedProfile.GetSetButtonGroup.Count > 0)
                                    {
                                        // While isCancelRemap is set, the buttons' IsFocused flags
                                        // are left as they are.
                                        if (!isCancelRemap)
                                        {
                                            foreach (var buttonGroup in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                                            {
                                                // ToList copies the button list so that List.ForEach
                                                // can clear each button's focus flag.
                                                buttonGroup.ButtonList.ToList().ForEach(c =>
                                                {
                                                    c.IsFocused = false;
                                                });
                                            }
                                        }
                                        // Assignments are rebound only when the top view is the
                                        // content currently shown in PluginViewContent.
                                        if (PluginViewContent.Content.GetType() == typeof(DarleneTopViewControl))
                                        {
                                            objDarleneTopViewControl.AssignmentBinding();
                                        }
                                    }
                                    // Runs whether or not a profile qualified above, and passes
                                    // null.
                                    objDarleneTopViewControl.UpdateZIndex(null);
                                }));

                                break;
                            case "tabPerformance":
                                this.tbPluginSubMenu.SelectedItem = tabPerformance;
                                // Leaving Customize forgets the last selected button; Lighting,
                                // Calibration and Power do the same.
                                lastSelectedButtonModel = null;

                                if (bPerformanceTab)
                                {
                                    // The polling-rate list and sensitivity stages load only while
                                    // bPerformanceTab is true.
                                    PollingControl.LoadPollingRateList();

                                    objDarleneVM.LoadNewMouseSensitivityStage();
                                    bPerformanceTab = false;
                                }

                                /* Fix for Main UI showing issue*/
                                pluginMargin.Bottom = 25;
                                pluginContent.Margin = pluginMargin;

                                // Removing the handler before adding it keeps exactly one
                                // ReloadProfiles subscription however often the tab is opened.
                                // Removing a handler that is not attached does nothing.
                                profileDropdownPerformance.ReloadProfiles -= ReloadProfiles;
                                profileDropdownPerformance.ReloadProfiles += ReloadProfiles;
                                break;

                            case "tabLighting":


                                this.tbPluginSubMenu.SelectedItem = tabLighting;
                                lastSelectedButtonModel = null;

                                if (bLightingTab)
                                {
                                    // The three lighting controls load in this order, and only
                                    // while bLightingTab is true.
                                    BrightnessControl.OnLoad();
                                    LightingControl.OnLoad();
                                    LightingEffects.OnLoad();
                                    bLightingTab = false;
                                }

                                /* Fix for Main UI showing issue*/
                                pluginMargin.Bottom = 25;
                                pluginContent.Margin = pluginMargin;
                                profileDropdownLighting.ReloadProfiles -= ReloadProfiles;
                                profileDropdownLighting.ReloadProfiles += ReloadProfiles;

                                break;

                            case "tabCalibration":

                                this.tbPluginSubMenu.SelectedItem = tabCalibration;
                                lastSelectedButtonModel = null;

                                /* Fix for Main UI showing issue*/
                                pluginMargin.Bottom = 25;
                                pluginContent.Margin = pluginMargin;

                                break;

                            case "tabPower":

                                this.tbPluginSubMenu.SelectedItem = tabPower;
                                lastSelectedButtonModel = null;

                                profileDropdownPower.ReloadProfiles -= ReloadProfiles;
                                profileDropdownPower.ReloadProfiles += ReloadProfiles;

                                break;
                        }

                        /* Added condition to fix marginTop space */
                        if (sti.Name != "tabCustomize")
                        {
                            UtilityFunctions.FindElementByName<Grid>(Application.Current.MainWindow, "bottomProductCover").Margin = new Thickness(0, 0, 0, 0);
                        }
                        else
                        {
                            UtilityFunctions.UpdateProductNamePosition(((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible);
                        }
                    }
                    else
                    {
                        //in case of bottom tab multiple click
                        e.Handled = false;
                        // Restores SelectedIndex from the history entry marked IsCurrent. If no
                        // entry is current, FirstOrDefault returns null and reading
                        // SubMenuItemIndex throws into the catch.
                        this.tbPluginSubMenu.SelectedIndex = UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault().SubMenuItemIndex;
                    }
                }
            }
            catch (Exception ex)
            {

                // Logs the device name and the full exception text.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// CommonOperationsBeforeOpeningTab
        /// Initial common operations before opening the tab
        /// </summary>
        /// <param name="remappingResult"></param>
        private void CommonOperationsBeforeOpeningTab(string remappingResult)
        {
            // Each side panel is hidden only if it is visible. Its flag is cleared before
            // ShowHideButtonMapping, so the call receives the new visibility state of both panels.
            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227);
            }

            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227);
            }

            // Hide scroll wheel mode popup while tab switching 
            if (popupScrollWheelMode.Visibility == Visibility.Visible)
            {
                popupScrollWheelMode.Visibility = Visibility.Hidden;
                animationScrollWheelMode.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsScrollWheelModeFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // Hide Hypershift popup while tab switching 
            if (popUpIxtelinHypershift.Visibility == Visibility.Visible)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Hidden;
                animationIxtelinHypershift.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // Hide Hybrid storage mode popup while tab switching 
            if (popUpHybirdStorage.Visibility == Visibility.Visible)
            {
                popUpHybirdStorage.Visibility = Visibility.Hidden;

                animationHybridStorage.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            if (popUpFirstLoad.Visibility == Visibility.Visible)
            {
                // Unlike the other popups, the onboarding popup is collapsed rather than hidden,
                // so it also gives up its layout space.
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // Runs on every tab switch, whatever the save prompt returned.
            CloseOBMPanel();
            RemoveHooks();

            // Only a "DontSave" answer clears the buttons' focus here. The null-conditional chain
            // skips this when no profile or button groups are loaded.
            if (remappingResult == "DontSave")
            {
                /* Clearing ButtonModel isfocused Property while tab navigation */
                if (objDarleneVM?.SelectedProfile?.GetSetButtonGroup != null)
                {
                    foreach (var keyValuePair in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                    {
                        keyValuePair.ButtonList.ToList().ForEach(c =>
                        {
                            c.IsFocused = false;
                        });
                    }
                }
            }
        }
        /// <summary>
        /// GetControl
        /// GetControl from xaml
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="tab"></param>
        /// <returns></returns>
        private T GetControl<T>(string name, TabItem tab)
        {
            // Finds a named element inside the template presented by PART_SelectedContentHost, but
            // only when the given tab's ContentTemplate is the one presented. ApplyTemplate makes
            // sure the template exists before FindName. If the name is not found, the cast of null
            // returns null for a reference type.
            try
            {
                var c = this.tbPluginSubMenu.Template.FindName("PART_SelectedContentHost", this.tbPluginSubMenu) as ContentPresenter;
                if (c != null && c.ContentTemplate == tab.ContentTemplate)
                {
                    c.ApplyTemplate();
                    return (T)c.ContentTemplate.FindName(name, c);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception and falls through to the fallback instance below.
                RzLogger.WriteLogs("GabbieUI: Error in ShowChromaStudioWidget" + ex);
            }

            // The fallback is a new, detached T created with its parameterless constructor, not an
            // element on screen. A T without one throws here, outside the try.
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// UpdatePluginHistory
        /// To update the plugin navigation history 
        /// </summary>
        private void UpdatePluginHistory()
        {
            // A null SelectedItem makes selectedTab null, and the resulting NullReferenceException
            // is logged by the catch.
            try
            {
                TabItem selectedTab = this.tbPluginSubMenu.SelectedItem as TabItem;

                // The dropdown tab item is never recorded in navigation history.
                if (!selectedTab.Name.Equals(Constants.IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME))
                {
                    UserNavigationModel usernavit = new UserNavigationModel();

                    // MenuItem is the first plugin-list key whose value equals 1, or null if none
                    // does.
                    usernavit.MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value.Equals(1)).Select(p => p.Key)
                                      .FirstOrDefault();
                    usernavit.SubMenuItem = ((Label)selectedTab.Header).Content.ToString();
                    usernavit.SubMenuItemIndex = this.tbPluginSubMenu.SelectedIndex;
                    usernavit.IsCurrent = true;
                    usernavit.DeviceName = PluginModelObject.Name;
                    // IsHistoryUpdate is cleared before the entry is traced.
                    objUserNavigationHistory.IsHistoryUpdate = false;
                    usernavit.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                    UtilityFunctions.TraceAndUpdateUserNavigationHistory(usernavit, IsBackForward);
                    // Reset to -1 after use, so a back or forward direction applies to a single
                    // history update.
                    IsBackForward = -1;
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        private void updateTabStyle(TabItem ti, bool IsFirstTab)
        {
        }

        /// <summary>
        /// True when the current assignment differs from the saved oldButtonActionBaseModel.
        /// </summary>
        private bool ObjDarleneTopViewControl_CheckDirtyChanges()
        {
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// TabItem_MouseLeftButtonUp
        /// TabItem LeftMouse up event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Acts only when a header mouse-down set isMouseDown.
            if (isMouseDown)
            {
                if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
                {
                    // On "Cancel", the mouse flags are reset and the first tab is selected. Any
                    // other answer leaves isMouseDown set. The event is left unhandled in both
                    // cases, so it keeps routing.
                    string remappingResult = ShowSaveRemappedWindow();
                    if (remappingResult == "Cancel")
                    {
                        isMouseDown = false;
                        isMouseUp = true;
                        (this.tbPluginSubMenu.Items[0] as TabItem).IsSelected = true;
                    }
                    e.Handled = false;
                }
                else
                {
                    // With no pending changes, the press state is cleared, the dimmed header is
                    // restored to full opacity, and the tab is selected through both IsSelected
                    // and SelectedItem.
                    if (sender is TabItem)
                    {
                        isMouseDown = false;
                        isMouseUp = true;

                        TabItem t = (TabItem)sender;
                        (t.Header as Label).Opacity = 1;

                        updateTabStyle(t, false);

                        ((TabItem)sender).IsSelected = true;
                        this.tbPluginSubMenu.SelectedItem = (TabItem)sender;
                    }
                    else if (sender is Label)
                    {
                        ((Label)sender).Opacity = 1;
                    }
                }
            }
        }

        /// <summary>
        /// TabItem_MouseLeftButtonDown
        /// TabItem LeftMouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This flag is read by TabItem_MouseLeftButtonUp. A press on a header other than the
            // selected one dims it to half opacity. Headers are compared by Name, and sender must
            // be a Label or the cast throws.
            isMouseDown = true;
            /* highlight click effects in tab item */
            Label selectedLabel = ((this.tbPluginSubMenu.SelectedItem as TabItem).Header as Label);
            Label currentLabel = (Label)sender;
            if (currentLabel.Name.ToString() != selectedLabel.Name.ToString())
            {
                Control c = this.tbPluginSubMenu.FindName(currentLabel.Name.ToString()) as Control;
                if (c != null)
                {
                    c.Opacity = 0.50;
                }
            }


        }

        /* Bright Colour if mousr hover */
        /// <summary>
        /// TabItem_MouseEnter
        /// TabItem mouse enter event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover turns any header opaque white, whether or not its tab is selected.
            Label currentLabel = (Label)sender;

            Control c = this.tbPluginSubMenu.FindName(currentLabel.Name.ToString()) as Control;
            if (c != null)
            {
                c.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }

        }
        /// <summary>
        /// TabItem_MouseLeave
        /// TabItem mouse leave event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        /* Resetting to Transparent if mousr hover */
        private void TabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            // On leave, a header other than the selected one returns to semi-transparent white at
            // full opacity, while the selected header keeps its hover colour.
            Label selectedLabel = ((this.tbPluginSubMenu.SelectedItem as TabItem).Header as Label);
            Label currentLabel = (Label)sender;
            if (currentLabel.Name.ToString() != selectedLabel.Name.ToString())
            {
                Control c = this.tbPluginSubMenu.FindName(currentLabel.Name.ToString()) as Control;
                if (c != null)
                {
                    c.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                    c.Opacity = 1;
                }
            }

        }

        /// <summary>
        /// LoadValue
        /// Loading page
        /// </summary>
        private void LoadValue()
        {

        }
        /// <summary>
        /// SetLanguageDictionary
        /// Sets the language dictionary
        /// </summary>
        private void SetLanguageDictionary()
        {
        }

        /// <summary>
        /// btnLeftMenuShow_Click
        /// Left menu toggle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeftMenuShow_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the button list. The flag is flipped before ShowHideButtonMapping, so the
            // call gets the new list state along with the current action-panel state.
            if (!(((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible))
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible = true;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, true, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227);
            }
            else
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227);
            }
        }
    }
}
