/*
 * Wires the page's lifetime, device events and key capture together. Loaded subscribes to profile
 * and plugged-device changes, and Unloaded cancels the workers, closes the popups, removes those
 * subscriptions and the device (dec) handlers, then disposes the service clients and clears
 * DataContext. Device callbacks refresh profiles, mappings, sensitivity stages and the on-board
 * memory state, and they move work onto the UI dispatcher where controls are touched. A global key
 * hook records the pressed key combination into the keyboard function panel, racing a 70 ms timer
 * against the key-up event so that only one of them writes the recorded text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Contract.Common;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.CommonViews;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.NewMouseSensitivityControl;
using System.Windows.Forms;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.CombinedLightingEffects;
using System.Timers;
using Ixtelin.Synapse3.BatteryIndicator;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : System.Windows.Controls.UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region MainControl Unload Event

        /// <summary>
        /// Undoes what loading and later setup attached, so a detached control keeps no live
        /// subscriptions, hooks or open clients, and a later load starts from cleared state.
        /// </summary>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //Cancel the background worker
            worker.CancelAsync();
            // CancelAsync only asks each worker to stop; a worker that is running finishes its
            // current step on its own thread.
            workerLighting.CancelAsync();
            workerPerformance.CancelAsync();
            workerCalibration.CancelAsync();
            workerPower.CancelAsync();

            //If High contrast window is open. Close it.
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                // When the high contrast flag is set, it is cleared and the method returns here,
                // so none of the steps below run on this unload.
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
                return;
            }

            // Closing a first-run popup also stores its flag as false and saves the settings, so
            // that popup is not shown on later loads.
            if (popUpIxtelinHypershift.Visibility == Visibility.Visible)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Hidden;
                animationIxtelinHypershift.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            if (popUpHybirdStorage.Visibility == Visibility.Visible)
            {
                popUpHybirdStorage.Visibility = Visibility.Hidden;
                animationHybridStorage.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            // Unlike the popups around it, this shows the scroll wheel popup and its animation
            // while its first-load flag is still set, and it does not save the setting.
            if (ApplicationSetting.GetApplicationSettingInstance().IsScrollWheelModeFirstLoad)
            {
                popupScrollWheelMode.Visibility = Visibility.Visible;
                animationScrollWheelMode.Visibility = Visibility.Visible;
            }
            if (popUpFirstLoad.Visibility == Visibility.Visible)
            {
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // Resetting the selection to -1 clears the tab choice, so the next load selects a tab
            // again and raises the selection change anew.
            selectedTabIndexInitialized = true;
            tbPluginSubMenu.SelectedIndex = -1;

            //Hide view button listing on unload
            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible = false;
                // 227 is passed to the shared helper together with both visibility flags and the
                // dummy rectangle, which it uses to lay out the hidden panel.
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, rectDummyButtonList, 227);
            }

            //Hide view button action on unload
            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = false;
                // The flag is cleared before the helper call, so the helper receives the new
                // hidden state for the action panel.
                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, rectDummyButtonList, 227);
            }

            //Hide OBM Panel if visible
            CloseOBMPanel();

            // Any busy or error indicator on the customize tab is reset, and the edited and
            // original assignment models are dropped, so a reload cannot compare against stale
            // models.
            customizeTabBusyAnimation.Visibility = Visibility.Hidden;
            customizeTabErrorIcon.Visibility = Visibility.Collapsed;
            getSetObjIBaseModel = null;
            oldButtonActionBaseModel = null;
            btnDualModeToggle.IsChecked = false;
            // Each handler removed here matches one added in Loaded or during setup; removing it
            // lets the static UtilityFunctions events and the shared device list stop calling into
            // this control.
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
            UtilityFunctions.runAnimationForDpiStages -= UtilityFunctions_runAnimationForDpiStages;
            UtilityFunctions.runAnimationForDpi -= UtilityFunctions_runAnimationForDpi;
            objDarleneTopViewControl.CheckDirtyChanges -= ObjDarleneTopViewControl_CheckDirtyChanges;
            custProfile.ReloadProfiles -= ReloadProfiles;
            custProfile.InvokeProfileActions -= CustProfile_InvokeProfileActions;
            UtilityFunctions.RemoveCurrentPluginCallBack();
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= PlugedDevices_CollectionChanged;
            // dec may still be null if the device events were never attached, so it is checked
            // before its handlers are removed.
            if (dec != null)
            {
                dec.OnProfileChanged -= Dec_OnProfileChanged;
                dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
                dec.OnEventLoadingOnboardMemCompleted -= Dec_OnEventLoadingOnboardMemCompleted;
                dec.OnEventSetProfileChanged -= Dec_OnEventSetProfileChanged;
                dec.OnEventRenameProfileChanged -= Dec_OnEventRenameProfileChanged;
                dec.OnEventDeleteProfileChanged -= Dec_OnEventDeleteProfileChanged;
                dec.OnEventAddProfileChanged -= Dec_OnEventAddProfileChanged;
                dec.OnEventSetDpiStagesChanged -= Dec_OnEventSetDpiStagesChanged;
                dec.OnEventSetDpiChanged -= Dec_OnEventSetDpiChanged;
                dec.OnEventSetMappingsChanged -= Dec_OnEventSetMappingsChanged;
            }
            UtilityFunctions.ThemeChange -= UtilityFunctions_ThemeChange;
            // The keyboard hooks are removed before the clients below are disposed, so a late key
            // event does not reach a disposed key library.
            RemoveHooks();
            bCustomizeTab = false;
            bPerformanceTab = false;
            bLightingTab = false;
            bPowerTab = false;
            // Each client is disposed and set to null, so the null checks here keep a second
            // unload from disposing the same client twice.
            if (objProfileControllerClient != null)
            {
                objProfileControllerClient.Dispose();
                objProfileControllerClient = null;
            }
            if (objMacroClient != null)
            {
                objMacroClient.Dispose();
                objMacroClient = null;
            }
            if (objMappingClient != null)
            {
                objMappingClient.Dispose();
                objMappingClient = null;
            }
            if (objOnBoardMemClient != null)
            {
                objOnBoardMemClient.Dispose();
                objOnBoardMemClient = null;
            }
            if (_swapMouseButtonsClient != null)
            {
                _swapMouseButtonsClient.Dispose();
                _swapMouseButtonsClient = null;
            }
            if (_defaultMappingsClient != null)
            {
                _defaultMappingsClient.Dispose();
                _defaultMappingsClient = null;
            }
            if (_keyLib != null)
            {
                _keyLib.Dispose();
                _keyLib = null;
            }
            if (_keyHelper != null)
            {
                _keyHelper.Dispose();
                _keyHelper = null;
            }
            if (effectsClient != null)
            {
                effectsClient.Dispose();
                effectsClient = null;
            }

            // The cached button group JSON is cleared, so the next load reads it fresh.
            btnGroupListJson = string.Empty;

            LightingEffects?.Unload();
            BrightnessControl?.Unload();
            objDarleneVM?.Unload();

            // The plugin content and both data contexts are cleared last, after the view models
            // have unloaded, which releases the bindings to the view model.
            PluginViewContent.Content = null;
            objDarleneTopViewControl.DataContext = null;
            objDarleneVM.BatteryViewModel.OnUnload();
            this.DataContext = null;
        }

        /// <summary>
        /// Handles closing all the visible OBM controls
        /// and clearing the object.
        /// </summary>
        private void CloseOBMPanel()
        {
            // The on-board memory panel is closed by setting its width to 0 and collapsing it.
            // When the first-load popup is open over it, that popup is also closed and its flag is
            // saved as false.
            if (onBoardMemPanel.Visibility == Visibility.Visible)
            {
                if (popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    popUpFirstLoad.Visibility = Visibility.Collapsed;
                    animationOnBoard.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }
                onBoardMemPanel.Width = 0;
                onBoardMemPanel.Visibility = Visibility.Collapsed;
            }

            // A visible bottom expander icon means the macro list is open; the list is closed
            // right away with no animation.
            if (expanderIconBottom.Visibility == Visibility.Visible)
            {
                expanderIconTop.Visibility = Visibility.Visible;
                expanderIconBottom.Visibility = Visibility.Collapsed;
                macrosListPanel.Height = 0;
                macrosListPanel.Visibility = Visibility.Collapsed;
            }
        }

        #endregion MainControl Unload Event

        #region MainControl Load Event

        /// <summary>
        /// Subscribes the three handlers that Unloaded removes, so load and unload stay in pairs
        /// and handlers are not attached twice.
        /// </summary>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The tab grid takes the panel's current height minus 48; for example, an ActualHeight
            // of 700 gives a grid height of 652.
            TabMainGrid.Height = MainPanel.ActualHeight - 48;

            if (ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad)
            {
                popUpHybirdStorage.Visibility = Visibility.Visible;
                animationHybridStorage.Visibility = Visibility.Visible;
            }
            if (ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Visible;
                animationIxtelinHypershift.Visibility = Visibility.Visible;
            }
            custProfile.ReloadProfiles += ReloadProfiles;
            custProfile.InvokeProfileActions += CustProfile_InvokeProfileActions;
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged += PlugedDevices_CollectionChanged;
            // _isLoading is cleared only after the subscriptions are in place.
            _isLoading = false;
        }

        #endregion MainControl Load Event

        #region Profile Switch or Add Event

        /// <summary>
        /// Returns true only when the current button assignment differs from its original and the
        /// save dialog returns "Cancel". With no unsaved change it returns false and shows no
        /// dialog.
        /// </summary>
        private bool CustProfile_InvokeProfileActions()
        {
            bool popUpCancelled = false;
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                if (ShowSaveRemappedWindow() == "Cancel")
                {
                    popUpCancelled = true;
                }
            }
            return popUpCancelled;
        }

        #endregion Profile Switch or Add Event

        #region Handle changes in plugged devices

        /// <summary>
        /// Refreshes the button assignments when a device is plugged in or removed
        /// and the selected profile holds inter-device assignments.
        /// </summary>
        private void PlugedDevices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A null DataContext means the control has been unloaded, so there is no profile left
            // to refresh.
            if (DataContext == null)
            {
                return;
            }

            // When a device is added, a refresh is needed only if some button's inter-device
            // assignment is flagged as not connected. For any other change (remove, replace,
            // reset), any button with an InterdeviceModel assignment triggers it.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (ButtonGroup itemButtonGroup in ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (ButtonModel currModel in itemButtonGroup.ButtonList)
                    {
                        if (currModel.IsInterDeviceNotConnected)
                        {
                            // The key statuses are reloaded for the profile's dual mode and the
                            // top view rebinds. The return stops the scan, so the refresh runs
                            // once per change even when several buttons match.
                            LoadKeysStatus(objDarleneVM.GetDarlene.SelectedProfile.IsDualMode);
                            objDarleneTopViewControl.AssignmentBinding();
                            return;
                        }
                    }
                }
            }
            else
            {
                foreach (ButtonGroup itemButtonGroup in ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (ButtonModel currModel in itemButtonGroup.ButtonList)
                    {
                        if (currModel.ButtonAssignmentModel is InterdeviceModel)
                        {
                            LoadKeysStatus(objDarleneVM.GetDarlene.SelectedProfile.IsDualMode);
                            objDarleneTopViewControl.AssignmentBinding();
                            return;
                        }
                    }
                }
            }
        }

        #endregion Handle changes in plugged devices

        #region Reload Profile changes

        /// <summary>
        /// The common reload profile method to added new and reloads the profiles changes done.
        /// </summary>
        private void ReloadProfiles()
        {
            // Basic mode skips the reload entirely. Otherwise the device's profiles are read from
            // the profile service by the current device handle.
            if (!ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                //Add newly added profiles
                foreach (Profile itemProfile in objProfileList.Except(objDarleneVM.GetProfileList.Select(x => x.DeviceProfile)).ToList())
                {
                    DarleneProfile newProfileadded = new DarleneProfile()
                    {
                        DeviceProfile = itemProfile,
                        ProfileNameLocal = itemProfile.Name
                    };
                    objDarleneVM.GetDarlene.GetProfileList.Add(newProfileadded);
                }
                // A new collection sorted by local profile name replaces the bound list, so a
                // profile named "B" added after "C" still shows before it.
                objDarleneVM.GetProfileList = new ObservableCollection<DarleneProfile>(objDarleneVM.GetDarlene.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            }
        }

        #endregion Reload Profile changes

        #region Macros Control

        /// <summary>
        /// Macros Header Mouse Left button down event
        ///Call to generic set component Visiblity method
        /// </summary>
        ///<param name='sender'>sender</param>
        /// <param name="e">Route Event arguments</param>
        private void macrosGridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //Call to generic set component Visiblity method
            SetComponentsVisibility();
        }

        /// <summary>
        /// Generic method to set componetn visibility.
        /// </summary>
        private void SetComponentsVisibility()
        {
            // A collapsed bottom icon means the list is closed, so this branch opens it. The macro
            // names and ids are read again from the macro client on each opening, and the height
            // grows from 0 to 210 over 0.5 s.
            if (expanderIconBottom.Visibility == Visibility.Collapsed)
            {
                expanderIconBottom.Visibility = Visibility.Visible;
                expanderIconTop.Visibility = Visibility.Collapsed;
                macrosListPanel.Visibility = Visibility.Visible;
                macrosList.ItemsSource = objMacroClient.GetAllNameAndIdOnly();
                DoubleAnimation objAnimationBottom;
                objAnimationBottom = new DoubleAnimation();
                objAnimationBottom.BeginTime = TimeSpan.FromSeconds(0.0D);
                objAnimationBottom.Duration = TimeSpan.FromSeconds(0.5D);
                objAnimationBottom.From = 0.0;
                objAnimationBottom.To = 210;
                // ElasticEase with no oscillations and springiness 3 decelerates toward the target
                // height without bouncing past it.
                objAnimationBottom.EasingFunction = new ElasticEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut, Oscillations = 0, Springiness = 3.0D };
                macrosListPanel.BeginAnimation(FrameworkElement.HeightProperty, objAnimationBottom);
            }
            else
            {
                expanderIconTop.Visibility = Visibility.Visible;
                expanderIconBottom.Visibility = Visibility.Collapsed;
                DoubleAnimation objAnimationTop;
                objAnimationTop = new DoubleAnimation();
                objAnimationTop.BeginTime = TimeSpan.FromSeconds(0.0D);
                objAnimationTop.Duration = TimeSpan.FromSeconds(0.5D);
                objAnimationTop.From = 210;
                objAnimationTop.To = 0.0;

                objAnimationTop.EasingFunction = new ElasticEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut, Oscillations = 0, Springiness = 3.0D };
                // The panel is collapsed only when the shrink animation completes, so the list
                // stays visible while its height falls from 210 to 0.
                objAnimationTop.Completed += ObjAnimation_Completed;
                macrosListPanel.BeginAnimation(FrameworkElement.HeightProperty, objAnimationTop);
            }
        }

        /// <summary>
        /// Macros List Hide animation completed event.
        /// </summary>
        private void ObjAnimation_Completed(object sender, EventArgs e)
        {
            // Runs when the 0.5 s shrink animation ends, after the height has reached 0.
            macrosListPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Gets profile  dropdown based on the parameters
        /// </summary>
        ///<param name='profileDropDownName'></param>
        private ProfileDetails GetProfileDropDown(string profileDropDownName)
        {
            //Get profile dropdown control based on the parameters

            ProfileDetails profileDetails = null;
            try
            {
                // The selected tab's content is drawn by the PART_SelectedContentHost presenter in
                // the TabControl template. The lookup proceeds only when that presenter shows the
                // lighting tab's template, and in every other case it returns null.
                ContentPresenter mainContentRe = tbPluginSubMenu.Template.FindName("PART_SelectedContentHost", tbPluginSubMenu) as ContentPresenter;
                if (mainContentRe != null && mainContentRe.ContentTemplate == tabLighting.ContentTemplate)
                {
                    DataTemplate myDataTemplate = mainContentRe.ContentTemplate;
                    //Find the profile dropdown
                    mainContentRe.ApplyTemplate();
                    // ApplyTemplate is called first so the template's named elements exist when
                    // FindName looks up the dropdown by name.
                    profileDetails = myDataTemplate.FindName(profileDropDownName, mainContentRe) as ProfileDetails;
                }

                return profileDetails;
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is logged with the dropdown name and null is returned,
                // so callers must handle null.
                RzLogger.WriteLogs("GabbieUI: Error in Get" + profileDropDownName + ex);
            }
            return null;
        }

        #endregion Macros Control

        #region Dpi event handling

        /// <summary>
        /// Called when [dec on profile changed].
        /// </summary>
        /// <param name="device">The device.</param>
        private void Dec_OnProfileChanged(Device device, Guid guid)
        {
            //Since we are hooking it up at MainControl. Most mouse event won't hit it. Need to dispatch it to UI to update the change changed profile values
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Dispatcher.Invoke runs this on the UI thread and waits for it. Nothing changes
                // unless a tab is selected and a listed profile has the given ProfileId.
                if (tbPluginSubMenu.SelectedItem != null)
                {
                    DarleneProfile selectedProfile = ((DarleneVM)this.DataContext).GetDarlene.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == guid);
                    // IsCallFromUI is set to false only around the SelectedProfile assignment, so
                    // the view model can tell that this selection came from the device and not
                    // from a user pick.
                    if (selectedProfile != null)
                    {
                        //Here to set the combobox.
                        ((DarleneVM)this.DataContext).GetDarlene.IsCallFromUI = false;
                        ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile = selectedProfile;
                        ((DarleneVM)this.DataContext).GetDarlene.IsCallFromUI = true;

                        //update profile dropdown in all other tabs
                        custProfile.SetProfile(selectedProfile.DeviceProfile.Name);
                        // Each tab has its own dropdown, so every one is set by name to keep them
                        // showing the same profile.
                        profileDropdownPerformance.SetProfile(selectedProfile.DeviceProfile.Name);
                        profileDropdownLighting.SetProfile(selectedProfile.DeviceProfile.Name);
                        profileDropdownPower.SetProfile(selectedProfile.DeviceProfile.Name);
                    }
                }
            });
        }

        /// <summary>
        /// A profile was set: select it and show its name in the profile controls.
        /// </summary>
        private void Dec_OnEventSetProfileChanged(Device device, Guid guid)
        {
            // Setting a profile from the device is handled exactly like a device profile change.
            Dec_OnProfileChanged(device, guid);
        }

        /// <summary>
        /// A profile was added, deleted or renamed: read the device's profiles again.
        /// </summary>
        private void Dec_OnEventAddProfileChanged(Device device, Guid guid)
        {
            // ReloadProfiles touches bound collections, so it runs synchronously on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(ReloadProfiles);
        }

        /// <summary>
        /// A delete is handled the same way as a rename.
        /// </summary>
        private void Dec_OnEventDeleteProfileChanged(Device device, Guid guid)
        {
            Dec_OnEventRenameProfileChanged(device, guid);
        }

        /// <summary>
        /// The profiles are reloaded at once. The customize screen update is queued on the
        /// dispatcher, so it runs after the current work on the page's thread.
        /// </summary>
        private void Dec_OnEventRenameProfileChanged(Device device, Guid guid)
        {
            LoadProfiles();
            Dispatcher.BeginInvoke(new Action(CustomizeScreenActionOnProfileChanged));
        }

        /// <summary>
        /// The mappings of a profile were set: show those of the selected profile's layer again, once for
        /// all the sets of one save (on the page's thread, after the save).
        /// </summary>
        private void Dec_OnEventSetMappingsChanged(Device device, Guid guid)
        {
            // The event is ignored when a reload is already queued, or when it is not for the
            // selected profile's id. For example, three sets for the same profile before the
            // dispatcher runs queue a single reload.
            if (isMappingsReloadPending || objDarleneVM.SelectedProfile == null || objDarleneVM.SelectedProfile.DeviceProfile.ProfileId != guid)
            {
                return;
            }
            // The flag is set before queuing and cleared first inside the queued action, so a set
            // arriving while the reload runs queues one more reload.
            isMappingsReloadPending = true;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                isMappingsReloadPending = false;
                if (objDarleneVM?.SelectedProfile == null)
                {
                    return;
                }
                // The mappings are read again by the device handle, then the key statuses and the
                // top view assignments are rebuilt from them.
                objKeyMappingList = objMappingClient.GetByDeviceHandle(device.Handle);
                LoadKeysStatus(objDarleneVM.SelectedProfile.IsDualMode);
                objDarleneTopViewControl.AssignmentBinding();
            }));
        }

        /// <summary>
        /// True from queuing a mappings reload until that reload starts; it is only read and
        /// written on the page's thread and in the device handler above.
        /// </summary>
        private bool isMappingsReloadPending;

        /// <summary>
        /// The sensitivity or its stages were set: show the sensitivity stages again.
        /// </summary>
        private void Dec_OnEventSetDpiChanged(Device device, Guid guid)
        {
            // Both device sensitivity events and both animation events end in the same reload of
            // the mouse sensitivity stages from the view model.
            objDarleneVM.LoadNewMouseSensitivityStage();
        }

        private void Dec_OnEventSetDpiStagesChanged(Device device, Guid guid)
        {
            objDarleneVM.LoadNewMouseSensitivityStage();
        }

        private void UtilityFunctions_runAnimationForDpi(object sender, EventArgs e)
        {
            objDarleneVM.LoadNewMouseSensitivityStage();
        }

        private void UtilityFunctions_runAnimationForDpiStages(object sender, EventArgs e)
        {
            objDarleneVM.LoadNewMouseSensitivityStage();
        }

        #endregion Dpi event handling

        #region On-board memory events

        /// <summary>
        /// The on-board memory was reset: empty slots show their text again, and the memory icon its colour.
        /// </summary>
        private void Dec_OnEventResetOnboardMemChanged(Device device, Guid guid)
        {
            // The drag-here text is restored in the emptied slots, the memory icon is recoloured
            // for the current profile, and the page is told about the device's current on-board
            // memory.
            objDarleneVM.AddDragHereText();
            objDarleneVM.SetMemoryIconColor(objCurrentSelectedProfile);
            OnCurrentMemoryUpdated(Ixtelin.Synapse3.Messages.Darlene.DarleneModel.CurrentDeviceOnBoardMemory);
        }

        /// <summary>
        /// The profile finished loading into the on-board memory: it is no longer being processed.
        /// </summary>
        private void Dec_OnEventLoadingOnboardMemCompleted(Device device, Guid guid)
        {
            // The profile id leaves the shared processing set at once, but the busy animation is
            // hidden only once the set is empty. For example, with two profiles processing, the
            // first completion leaves a count of 1 and the animation stays.
            UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (UtilityFunctions.OBMProcessingProfilesIds.Count == 0)
                {
                    customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                }
            }));
            // The memory icon colour is updated at once, without waiting for the queued check.
            objDarleneVM.SetMemoryIconColor(objCurrentSelectedProfile);
        }

        #endregion On-board memory events

        #region Theme

        /// <summary>
        /// The app's theme changed: colour the memory icon and the buttons of the top view again.
        /// </summary>
        private void UtilityFunctions_ThemeChange(object sender, EventArgs e)
        {
            // The icon and the top view assignments are re-derived so they pick up the new theme's
            // colours.
            objDarleneVM.SetMemoryIconColor(objCurrentSelectedProfile);
            objDarleneTopViewControl.AssignmentBinding();
        }

        #endregion Theme

        #region Keyboard Events

        /// <summary>
        /// Checks whether the foreground window belongs to this process
        /// and no text input of the turbo mode or profile controls has focus.
        /// </summary>
        /// <returns></returns>
        public bool ApplicationIsActivated()
        {
            // A zero handle means no window is in the foreground, so the app is treated as
            // inactive.
            IntPtr activatedHandle = GetForegroundWindow();
            if (activatedHandle == IntPtr.Zero)
            {
                return false;
            }

            int currentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
            int activeProcessId;
            // The foreground window's owning process id is compared with this process's id. Key
            // capture also stays off while a turbo mode text box or the profile window has focus,
            // so typing there is not recorded.
            GetWindowThreadProcessId(activatedHandle, out activeProcessId);

            return activeProcessId == currentProcessId && !TurboModeControl.IsTextBoxFocused() && !custProfile.IsProfileWindowFocused();
        }

        /// <summary>
        /// Handles the key down on the parent window
        /// </summary>
        ///<param name='sender'></param>
        /// <param name="e">key event e</param>
        private void GlobalHook_KeyUpExt(object sender, KeyEventArgsExt e)
        {
            // The key-up path applies only while the keyboard function panel is the assignment
            // content. If key recording is on and a combination was captured, it writes that
            // combination and stops the timer, so the timer cannot overwrite it later.
            if (ApplicationIsActivated() && UtilityFunctions.ValidateKeyUp(e))
            {
                if (!string.IsNullOrEmpty(ButtonAssignmentContent.Content?.ToString()) && ButtonAssignmentContent.Content.GetType() == typeof(KeyboardFunction))
                {
                    if (!string.IsNullOrEmpty(originalCombination) && _keyboardFunctionCommon.IsKeyRecordingSelected())
                    {
                        SetKeyCodeVal(originalCombination);
                        EnableCancelSaveButton();
                    }
                    StopKeyDownTimer();
                }
            }
        }

        /// <summary>
        /// Handles the key down on the parent window
        /// </summary>
        ///<param name='sender'></param>
        /// <param name="e">key event e</param>
        private void GlobalHook_KeyDownExt(object sender, KeyEventArgsExt e)
        {
            // While the app is active, the hook may mark the key handled. Focus then moves to the
            // assignment cancel button before the key is examined.
            if (ApplicationIsActivated())
            {
                if (UtilityFunctions.IsHandleKeyDown(e))
                    e.Handled = true;

                Keyboard.Focus(btnButtonAssignmentCancel);
                // Special keys skip recording and are always marked handled. Any other key resets
                // both recorded strings and stores its scan code, virtual key and mapping
                // modifier.
                if (!UtilityFunctions.CheckSpecialKeyPress(e.KeyCode))
                {
                    originalCombination = string.Empty;
                    pressedKeyName = string.Empty;
                    scanCode = (ushort)e.ScanCode;
                    virtualKey = (ushort)e.KeyCode;
                    int rmodifiers = global::Synapse3.Macros.Common.Utilities.RzKeyConverter.GetRzModifierForMappings((int)e.KeyCode);
                    modifier = (Contract.MappingsLib.Modifier)rmodifiers;
                    // Extended keys add the Extended flag to the modifier and use the extended
                    // scan code form, which also selects the extended name from the key library.
                    if (e.IsExtended)
                    {
                        extendedKey = Contract.MappingsLib.ExtendedKey.ExtendedScanCode;
                        modifier = modifier | Contract.MappingsLib.Modifier.Extended;
                    }
                    else
                    {
                        extendedKey = Contract.MappingsLib.ExtendedKey.NakedScanCode;
                    }

                    string recordedkeyCode = String.Empty;
                    string result = String.Empty;
                    // For F22 and F24 no key name is built, so result stays empty and the
                    // combination holds only the held modifier prefixes.
                    if (e.KeyCode != Keys.F22 && e.KeyCode != Keys.F24)
                    {
                        recordedkeyCode = global::Synapse3.Macros.Common.Utilities.RzKeyConverter.GetRzModifierName(rmodifiers);
                        result = recordedkeyCode + _keyLib.GetKeyName(scanCode, modifier.HasFlag(Contract.MappingsLib.Modifier.Extended), ApplicationSetting._instance.CurrentDevice.Layout);
                    }
                    // Each held Shift, Ctrl or Alt key adds its prefix, in the fixed order Shift,
                    // Right Shift, Ctrl, Right Ctrl, Alt, Right Alt. Left Ctrl is not added for
                    // F22 or F24.
                    if (Keyboard.IsKeyDown(Key.LeftShift) && !pressedKeyName.Contains("Shift"))
                    {
                        pressedKeyName += "Shift + ";
                    }
                    if (Keyboard.IsKeyDown(Key.RightShift) && !pressedKeyName.Contains("Right Shift"))
                    {
                        pressedKeyName += "Right Shift + ";
                    }
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.KeyCode != Keys.F22 && e.KeyCode != Keys.F24 && !pressedKeyName.Contains("Ctrl"))
                    {
                        pressedKeyName += "Ctrl + ";
                    }
                    if (Keyboard.IsKeyDown(Key.RightCtrl) && !pressedKeyName.Contains("Right Ctrl"))
                    {
                        pressedKeyName += "Right Ctrl + ";
                    }
                    if (Keyboard.IsKeyDown(Key.LeftAlt) && !pressedKeyName.Contains("Alt"))
                    {
                        pressedKeyName += "Alt + ";
                    }
                    if (Keyboard.IsKeyDown(Key.RightAlt) && !pressedKeyName.Contains("Right Alt"))
                    {
                        pressedKeyName += "Right Alt + ";
                    }
                    // The key name is appended after the prefixes unless the text already contains
                    // it, ignoring case.
                    if (!pressedKeyName.ToLower().Contains(result.ToLower()))
                    {
                        pressedKeyName += result;
                    }

                    // When the converter gives a modifier name for the key, the result already
                    // begins with that name, so it replaces the prefixes built above.
                    if (recordedkeyCode != String.Empty)
                    {
                        pressedKeyName = result;
                    }

                    originalCombination = result;

                    // Only one timer exists at a time. Its first tick after 70 ms writes
                    // pressedKeyName, unless key-up has already written originalCombination and
                    // stopped it.
                    if (_timer == null)
                    {
                        _timer = new System.Timers.Timer { Enabled = true, Interval = 70 };
                        _timer.Elapsed += _timer_Elapsed;
                        _timer.Start();
                    }
                }
                else
                {
                    //suppress key event and captured it for recording when open KBF control.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Elapsed event for timer
        /// </summary>
        ///<param name='sender'></param>
        ///<param name='e'></param>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread pool thread, so the write is queued to the UI thread. The
            // null check drops a tick that was queued before key-up stopped the timer.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_timer != null)
                {
                    if (!string.IsNullOrEmpty(ButtonAssignmentContent.Content?.ToString()) && ButtonAssignmentContent.Content.GetType() == typeof(KeyboardFunction))
                    {
                        if (!string.IsNullOrEmpty(pressedKeyName) && _keyboardFunctionCommon.IsKeyRecordingSelected())
                        {
                            SetKeyCodeVal(pressedKeyName);
                            EnableCancelSaveButton();
                        }
                        StopKeyDownTimer();
                    }
                }
            }));
        }

        /// <summary>
        /// Set the timer interval and other properties
        /// </summary>
        private void StopKeyDownTimer()
        {
            // The handler is detached before Stop and Dispose, and the field is set to null, so a
            // new key down creates a fresh timer.
            if (_timer != null)
            {
                _timer.Elapsed -= _timer_Elapsed;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Set the textblock values in KBF
        /// </summary>
        /// <param name="val"></param>
        private void SetKeyCodeVal(string val)
        {
            // The text block and the keyboard function's text box both receive the same
            // combination.
            GetKeyCodeControl().Text = val;
            _keyboardFunctionCommon.SetTextBoxKey(val);
        }

        /// <summary>
        /// Get the textblock control in KBF
        /// </summary>
        /// <returns></returns>
        private TextBlock GetKeyCodeControl()
        {
            // This requires the assignment content to be a KeyboardFunction whose content is a
            // StackPanel holding the element named txtKeyCode.
            return (TextBlock)((StackPanel)((KeyboardFunction)UtilityFunctions.FindVisualChild<ContentPresenter>(ButtonAssignmentContent).Content).Content).FindName("txtKeyCode");
        }

        #endregion Keyboard Events
    }
}
