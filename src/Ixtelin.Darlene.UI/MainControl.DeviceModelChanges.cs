/*
 * Reacts to property changes on the device model. A new profile is sent to the profile service,
 * recorded as current, and the controls of the tab now shown are reloaded. A new button action
 * finds that button, marks its assignment function in the list and passes a pipe-joined value
 * string to DisplayUI. Also loads the device's profile list and active profile, and shows the
 * save-remapped dialog behind an overlay. Tab switches are guarded so an unsaved remap can be
 * saved or the switch undone. Shared fields tie these paths together: objCurrentSelectedProfile,
 * oldButtonActionBaseModel, getSetObjIBaseModel and the per-tab flags.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using Contract.Common;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.BatteryIndicator;
using Ixtelin.Synapse3.BlinkScrollLightControl;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.CalibrationControl;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.CombinedLightingEffects;
using Ixtelin.Synapse3.Messages.Darlene;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.LowPowerModeEffects;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.ScrollWheelModeControl;
using Ixtelin.Synapse3.SensitivityPollingControl;
using Ixtelin.Synapse3.SwitchProfile;
using Ixtelin.Synapse3.TurboMode;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : System.Windows.Controls.UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Event handler

        /// <summary>
        /// handles property changes of the device model
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private async void GetDarlene_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes raised while the model reports IsFromMacro are ignored entirely, for both
            // the profile path and the button-action path.
            if ((sender as DarleneModel).IsFromMacro == false)
            {
                if (e.PropertyName == "SelectedProfile")
                {
                    // A selection change caused by removing a profile skips the profile reload
                    // below.
                    if ((sender as DarleneModel).IsCallFromRemoveProfile == false)
                    {
                        // When the selection has been cleared, the main window's profile combo box
                        // is shown instead of the rename text box and focused, and the profile
                        // list is reloaded from the service.
                        if ((sender as DarleneModel).SelectedProfile == null)
                        {
                            // Both elements are looked up by name in the application's main window
                            // rather than in this control.
                            Window MainWind = Application.Current.MainWindow;
                            ComboBox cmbProfile = MainWind.FindElementByName<ComboBox>("cmbProfile");
                            TextBox txtEditProfile = MainWind.FindElementByName<TextBox>("txtEditProfile");
                            cmbProfile.Visibility = Visibility.Visible;
                            txtEditProfile.Visibility = Visibility.Collapsed;
                            cmbProfile.Focus();
                            LoadProfiles();
                        }

                        // Runs only for a non-null profile whose DeviceProfile is a different
                        // reference from objCurrentSelectedProfile, so re-selecting the profile
                        // already current does nothing.
                        if ((sender as DarleneModel).SelectedProfile != null && objCurrentSelectedProfile != (sender as DarleneModel).SelectedProfile.DeviceProfile)
                        {

                            // IsProfileAdded acts as a one-shot flag: when set, the busy animation
                            // and the processing-id entry are skipped and the flag is cleared, so
                            // the next profile change takes the normal path.
                            if (objDarleneVM.IsProfileAdded == false)
                            {
                                // The busy animation is shown on the UI thread, and the profile id
                                // is added to OBMProcessingProfilesIds.
                                this.Dispatcher.Invoke(() =>
                                {
                                    customizeTabBusyAnimation.Visibility = Visibility.Visible;
                                });
                                UtilityFunctions.OBMProcessingProfilesIds.Add((sender as DarleneModel).SelectedProfile.DeviceProfile.ProfileId);
                            }
                            else
                            {
                                objDarleneVM.IsProfileAdded = false;
                            }

                            Profile objProfile = new Profile();
                            objProfile.Device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.ConvertDevice();
                            // The profile sent on is the selected entry's DeviceProfile object
                            // itself, replacing the instance created just above.
                            objProfile = (sender as DarleneModel).SelectedProfile.DeviceProfile;

                            // ActiveProfile is updated before the service call, so it already
                            // holds the new profile even when Set returns false below.
                            ApplicationSetting._instance.ActiveProfile = (sender as DarleneModel).SelectedProfile.DeviceProfile;

                            // Short-circuit: a change not raised from the UI skips the service
                            // call and goes straight to the update. A UI change proceeds only if
                            // Set returns true. Otherwise objCurrentSelectedProfile keeps the old
                            // profile and no tab is reloaded.
                            if (!(sender as DarleneModel).IsCallFromUI || this.objProfileControllerClient.Set(objProfile))
                            {
                                objCurrentSelectedProfile = objProfile;

                                string selectedTabName = string.Empty;
                                // The selected tab's name is read on the UI thread, and the await
                                // ensures selectedTabName is filled before the switch below uses
                                // it.
                                await this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    selectedTabName = ((TabItem)this.tbPluginSubMenu.SelectedItem).Name;
                                }), null);

                                ApplicationSetting._instance.ActiveProfile = (sender as DarleneModel).SelectedProfile.DeviceProfile;
                                objDarleneVM.SetMemoryIconColor(objProfile);

                                // getSetObjIBaseModel is reset from oldButtonActionBaseModel, so
                                // later unsaved-remap checks start from the stored state of the
                                // new profile.
                                getSetObjIBaseModel = oldButtonActionBaseModel.Copy();

                                // Each case sets the shown tab's flag to false and the other three
                                // to true, then reloads only that tab's controls. tabCalibration
                                // sets all four flags true and reloads nothing. An unknown name
                                // leaves the flags untouched.
                                switch (selectedTabName)
                                {
                                    case "tabCustomize":
                                        bCustomizeTab = false;
                                        bPerformanceTab = true;
                                        bLightingTab = true;
                                        bPowerTab = true;
                                        // For the customize tab, the scroll wheel mode is reloaded
                                        // here, and the customize screen is refreshed on the UI
                                        // thread and awaited.
                                        objDarleneVM.LoadScrollWheelMode();
                                        await this.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            CustomizeScreenActionOnProfileChanged();
                                        }), null);
                                        break;
                                    case "tabPerformance":
                                        bCustomizeTab = true;
                                        bPerformanceTab = false;
                                        bLightingTab = true;
                                        bPowerTab = true;
                                        // The performance tab reloads its polling-rate list and
                                        // the sensitivity stages for the new profile.
                                        PollingControl.LoadPollingRateList();
                                        objDarleneVM.LoadNewMouseSensitivityStage();
                                        break;
                                    case "tabLighting":
                                        bCustomizeTab = true;
                                        bPerformanceTab = true;
                                        bLightingTab = false;
                                        bPowerTab = true;
                                        BrightnessControl.OnLoad();
                                        LightingControl.OnLoad();
                                        LightingEffects.OnLoad();
                                        break;
                                    case "tabCalibration":
                                        bCustomizeTab = true;
                                        bPerformanceTab = true;
                                        bLightingTab = true;
                                        bPowerTab = true;
                                        break;
                                    case "tabPower":
                                        bCustomizeTab = true;
                                        bPerformanceTab = true;
                                        bLightingTab = true;
                                        bPowerTab = false;
                                        // The power tab hands the current device to both power
                                        // controls so they reload for it.
                                        BlinkScrollWheelLightControl.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                                        LowPowerModeEffects.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                                        break;
                                    default:
                                        break;
                                }

                                // Off the customize tab the bottom product cover margin is zeroed.
                                // On it, the product name is placed from the current button-list
                                // and button-action visibility.
                                await this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (selectedTabName != "tabCustomize")
                                    {
                                        (Application.Current.MainWindow.FindElementByName<Grid>("bottomProductCover")).Margin = new Thickness(0, 0, 0, 0);
                                    }
                                    else
                                        UtilityFunctions.UpdateProductNamePosition(((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible);
                                }), null);
                            }
                        }
                    }
                }
                else if (e.PropertyName == "ButtonActionName")
                {
                    // The on-the-fly control is hidden first and shown again below only for a
                    // sensitivity assignment in XY mode.
                    onthefly.Visibility = Visibility.Collapsed;

                    string selectedButton = ((DarleneVM)this.DataContext).GetDarlene.ButtonActionName;
                    // An empty name or the "dummy" name does nothing. The dummy rectangle is
                    // collapsed only after a real name has been processed.
                    if (selectedButton != "" && selectedButton != "dummy")
                    {
                        ApplicationSetting._instance.ButtonAction = selectedButton;

                        // Every group is scanned for the button whose ButtonKey equals the
                        // selected name. Each break below exits only the inner loop, so the
                        // remaining groups are still scanned.
                        foreach (ButtonGroup objButtonGroup in ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile.GetSetButtonGroup)
                        {
                            foreach (ButtonModel objButtonModel in objButtonGroup.ButtonList)
                            {
                                if (objButtonModel.ButtonKey == selectedButton)
                                {
                                    bool remapCancelled = false;
                                    // If the working assignment differs from the stored one, the
                                    // save-remapped dialog is shown. A "Cancel" result leaves this
                                    // button unfocused and unchanged.
                                    if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
                                    {
                                        remapCancelled = ShowSaveRemappedWindow() == "Cancel";
                                    }
                                    if (remapCancelled)
                                    {
                                        break;
                                    }
                                    foreach (ButtonGroup btnGroup in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                                    {
                                        // Focus is made exclusive across every group, with only
                                        // buttons having the selected key marked IsFocused.
                                        btnGroup.ButtonList.ToList().ForEach(btn => btn.IsFocused = btn.ButtonKey == objButtonModel.ButtonKey);
                                    }
                                    objButtonModel.IsFocused = true;

                                    // The list is bound to this button's own functions before its
                                    // items are walked, so Items below holds exactly that
                                    // FunctionList.
                                    ButtonAssignmentFunctions.ItemsSource = objButtonModel.FunctionList;

                                    foreach (AssignmentFunctions function in ButtonAssignmentFunctions.Items)
                                    {
                                        // A function is selected in three cases. The button is
                                        // mapped and the names match ignoring case. The assignment
                                        // is the mouse type and the function is DEFAULT, ignoring
                                        // spaces. Or the button is unmapped, its assignment is the
                                        // sensitivity or switch-profile resource, and the function
                                        // is DEFAULT. Example: an unmapped button assigned the
                                        // Function_SENSITIVITY text selects the DEFAULT entry.
                                        if ((objButtonModel.IsMapped &&
                                                function.FunctionName.ToUpper() == objButtonModel.Assignment.ToUpper()) ||
                                            ((objButtonModel.Assignment.Equals(Application.Current.TryFindResource("assignmentTypeMouse")?.ToString(), StringComparison.InvariantCultureIgnoreCase) &&
                                                function.FunctionName.Replace(" ", "").Equals(Application.Current.TryFindResource("DEFAULT")?.ToString().Replace(" ", ""), StringComparison.InvariantCultureIgnoreCase)) ||
                                            (!objButtonModel.IsMapped &&
                                                ((objButtonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                                                objButtonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE")?.ToString(), StringComparison.InvariantCultureIgnoreCase)) &&
                                                function.FunctionName.Replace(" ", "").Equals(Application.Current.TryFindResource("DEFAULT")?.ToString().Replace(" ", ""), StringComparison.InvariantCultureIgnoreCase)))))
                                        {
                                            function.IsSelected = true;
                                            // If several functions match, each keeps IsSelected
                                            // true but SelectedItem ends on the last match.
                                            ButtonAssignmentFunctions.SelectedItem = function;
                                        }
                                        else
                                        {
                                            function.IsSelected = false;
                                        }
                                    }

                                    // The value is compared with the LeftClick entry of
                                    // OthersDictionary, ignoring spaces. First throws
                                    // InvalidOperationException when the dictionary has no
                                    // LeftClick key.
                                    if (objButtonModel.AssignmentValue.Replace(" ", "") == ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "LeftClick").First().Value.Replace(" ", ""))
                                    {
                                        // When left click may not be assigned, a visible action
                                        // panel is hidden and the loop exits before DisplayUI, so
                                        // nothing is displayed for this button.
                                        if (this.CanAssignLeftClick() == false)
                                        {
                                            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible == true)
                                            {
                                                ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = false;
                                                pnlButtonAssignments.ShowHideButtonMapping(false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227);
                                            }
                                            break;
                                        }
                                    }

                                    // Otherwise the action panel is made visible if it was hidden,
                                    // before the assignment is displayed.
                                    if (((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible == false)
                                    {
                                        ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = true;
                                        pnlButtonAssignments.ShowHideButtonMapping(true, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227);
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null)
                                    {
                                        // The on-the-fly control is visible only for a
                                        // SensitivityModel whose value equals the localized XY
                                        // mode text (exact comparison).
                                        if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && objButtonModel.AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.XYMode))
                                        {
                                            onthefly.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            onthefly.Visibility = Visibility.Collapsed;
                                        }

                                        // For an X-mode sensitivity, the string is
                                        // value|enabled|x|y. For example, value A with XY enabled,
                                        // X 800 and Y 400 gives "A|True|800|400". The X comparison
                                        // ignores case.
                                        if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && objButtonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.X).ToUpper())
                                        {
                                            string valueStr = objButtonModel.AssignmentValue;
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as SensitivityModel).Stage.IsXYSensitivityEnabled;
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as SensitivityModel).Stage.XValue;
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as SensitivityModel).Stage.YValue;
                                            this.DisplayUI(objButtonModel.Assignment, valueStr);
                                        }
                                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                                        {
                                            // For a macro, the string is value|playback option
                                            // id|playback option|repeat count, in that order.
                                            string valueStr = objButtonModel.AssignmentValue;
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as MacrosConfigrationModel).SelectedPlybackOption.Id;
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as MacrosConfigrationModel).SelectedPlybackOption.Option;
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as MacrosConfigrationModel).RepeatCount;

                                            this.DisplayUI(objButtonModel.Assignment, valueStr);
                                        }
                                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                                        {
                                            // For switch profile, the display value is built
                                            // entirely by SwitchProfileHelper from the button
                                            // model.
                                            var SwitchProfileValue = SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(objButtonModel);
                                            this.DisplayUI(objButtonModel.Assignment, SwitchProfileValue);
                                        }
                                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                                        {
                                            // An interdevice string always starts with product
                                            // id|edition id|option, and an option-specific tail
                                            // may follow.
                                            string valueStr = (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedDevice.Device.Product_ID.ToString();
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedDevice.Device.Edition_ID.ToString();
                                            valueStr += "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option;

                                            // The sensitivity option appends the assignment value.
                                            // For X mode it then appends the enabled flag and the
                                            // X and Y values of the nested sensitivity stage, as
                                            // in the plain sensitivity case.
                                            if ((objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                                            {
                                                valueStr += "|" + objButtonModel.AssignmentValue;
                                                if (objButtonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.X).ToUpper())
                                                {
                                                    valueStr += "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled;
                                                    valueStr += "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).ObjSensitivityModel.Stage.XValue;
                                                    valueStr += "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).ObjSensitivityModel.Stage.YValue;
                                                }
                                            }
                                            else if ((objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                                            {
                                                InterDevice_ProfileNavigationAssignment option = (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedProfileAction;

                                                // The four keymap navigation actions append
                                                // "|KEYMAPNAVIGATION|" and the value. KeymapSelect
                                                // appends the keymap profile id, plus the light pac
                                                // guid when one is set and not Guid.Empty. Any other
                                                // action adds no tail.
                                                switch (option)
                                                {
                                                    case InterDevice_ProfileNavigationAssignment.KeymapNext:
                                                    case InterDevice_ProfileNavigationAssignment.KeymapPrevious:
                                                    case InterDevice_ProfileNavigationAssignment.KeymapGoback:
                                                    case InterDevice_ProfileNavigationAssignment.KeymapLoop:
                                                        valueStr += "|KEYMAPNAVIGATION|" + objButtonModel.AssignmentValue;
                                                        break;
                                                    case InterDevice_ProfileNavigationAssignment.KeymapSelect:
                                                        // Example: keymap profile id 5 with a non-empty
                                                        // light pac guid G appends "|SWITCHKEYMAP|5|G";
                                                        // without a light pac it appends "|SWITCHKEYMAP|5".
                                                        if ((objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedLightPac != null
                                                            && (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid != Guid.Empty)
                                                        {
                                                            valueStr += "|SWITCHKEYMAP|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedKeyMappingProfile.Id + "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid;
                                                        }
                                                        else
                                                        {
                                                            valueStr += "|SWITCHKEYMAP|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedKeyMappingProfile.Id;

                                                        }
                                                        break;
                                                }
                                            }

                                            else if ((objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                                            {
                                                InterDevice_ProfileNavigationAssignment option = (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedProfileAction;

                                                // Mirrors the keymap case for profiles: the four
                                                // navigation actions append "|PROFILENAVIGATION|"
                                                // and the value. Select appends the profile id, plus
                                                // the light pac guid when set and not empty.
                                                switch (option)
                                                {
                                                    case InterDevice_ProfileNavigationAssignment.Next:
                                                    case InterDevice_ProfileNavigationAssignment.Previous:
                                                    case InterDevice_ProfileNavigationAssignment.Goback:
                                                    case InterDevice_ProfileNavigationAssignment.Loop:
                                                        valueStr += "|PROFILENAVIGATION|" + objButtonModel.AssignmentValue;
                                                        break;
                                                    case InterDevice_ProfileNavigationAssignment.Select:
                                                        if ((objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedLightPac != null
                                                            && (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid != Guid.Empty)
                                                        {
                                                            valueStr += "|SWITCHPROFILE|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedProfile.ProfileId + "|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid;
                                                        }
                                                        else
                                                        {
                                                            valueStr += "|SWITCHPROFILE|" + (objButtonModel.ButtonAssignmentModel as InterdeviceModel).SelectedProfile.ProfileId;

                                                        }
                                                        break;
                                                }
                                            }

                                            this.DisplayUI(objButtonModel.Assignment, valueStr);
                                        }
                                        else
                                        {
                                            // An unmapped button whose assignment is sensitivity
                                            // or switch profile is displayed under the DEFAULT
                                            // heading with its raw value, matching the DEFAULT
                                            // selection made above.
                                            if (!objButtonModel.IsMapped && (objButtonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SENSITIVITY").ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                                                        objButtonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE").ToString(), StringComparison.InvariantCultureIgnoreCase)))
                                            {
                                                this.DisplayUI(Application.Current.TryFindResource("DEFAULT")?.ToString(), objButtonModel.AssignmentValue);
                                            }
                                            else
                                            {
                                                this.DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without an assignment model the stored assignment and
                                        // value are displayed as they are.
                                        this.DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                                    }

                                    // Ends the scan of this group once the matching button has
                                    // been handled.
                                    break;
                                }
                            }
                        }

                        // Collapsed after the scan whether or not a matching button was found.
                        rectDummyButtonList.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the save-remapped dialog modally over the main window and returns the result of
        /// SaveRemappedResult. Returns an empty string when the dialog closes without a true
        /// result. Callers treat "Cancel" as an instruction to abort their change.
        /// </summary>
        private string ShowSaveRemappedWindow()
        {
            string result = string.Empty;
            Border overlayBorder = (Border)Application.Current.MainWindow.FindName("profilesOverlayBorder");
            if (overlayBorder != null)
            {
                // The profiles overlay covers the main window for as long as the modal dialog
                // blocks, and is hidden again afterwards; a missing overlay is skipped both times.
                overlayBorder.Visibility = Visibility.Visible;
            }
            Ixtelin.Synapse3.SaveRemappedButton.MainWindow wnd = new Ixtelin.Synapse3.SaveRemappedButton.MainWindow();
            wnd.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the window closes. A false or null result leaves result
            // empty.
            bool? dialogResult = wnd.ShowDialog();
            if (dialogResult == true)
            {
                result = SaveRemappedResult(wnd);
            }
            if (overlayBorder != null)
            {
                overlayBorder.Visibility = Visibility.Collapsed;
            }
            return result;
        }

        #endregion

        #region Call from darlene code behind

        /// <summary>
        /// load list of profiles and selected profile
        /// </summary>
        private void LoadProfiles()
        {
            // In basic mode nothing is loaded and the current list is kept.
            if (ApplicationSetting.GetApplicationSettingInstance().IsBasicMode == false)
            {
                DeviceInfo deviceInfo = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;

                // List changes run on the UI thread through the dispatcher, while the service
                // calls for the device handle run on the calling thread.
                this.Dispatcher.Invoke(() =>
                {
                    objDarleneVM.GetProfileList.Clear();
                });

                objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(deviceInfo.Handle);
                Profile objActiveProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(deviceInfo.Handle);

                foreach (Profile objProfile in objProfileList)
                {
                    DarleneProfile objDarleneProfile = new DarleneProfile() { DeviceProfile = objProfile, ProfileNameLocal = objProfile.Name };

                    this.Dispatcher.Invoke(() =>
                    {
                        objDarleneVM.GetDarlene.GetProfileList.Add(objDarleneProfile);
                    });

                    // The entry whose id matches the service's active profile becomes current. Its
                    // name is pushed to each per-tab profile dropdown that exists.
                    if (objProfile.ProfileId == objActiveProfile.ProfileId)
                    {
                        // objCurrentSelectedProfile is set before SelectedProfile. If that
                        // assignment raises the change handler above, its reference check finds
                        // the profile already current and does not send it back to the service.
                        objCurrentSelectedProfile = objDarleneProfile.DeviceProfile;
                        objDarleneVM.GetDarlene.SelectedProfile = objDarleneProfile;

                        this.Dispatcher.Invoke(() =>
                        {
                            if (custProfile != null)
                            {
                                custProfile.SetProfile(objDarleneProfile.ProfileNameLocal);
                            }
                            if (profileDropdownPerformance != null)
                            {
                                profileDropdownPerformance.SetProfile(objDarleneProfile.ProfileNameLocal);
                            }
                            if (profileDropdownLighting != null)
                            {
                                profileDropdownLighting.SetProfile(objDarleneProfile.ProfileNameLocal);
                            }
                            if (profileDropdownPower != null)
                            {
                                profileDropdownPower.SetProfile(objDarleneProfile.ProfileNameLocal);
                            }
                        });
                    }
                }

                // The view-model list is replaced by a new collection sorted by local name with
                // the default string comparer. For example, Work, Game and Alpha become Alpha,
                // Game, Work.
                objDarleneVM.GetProfileList = new ObservableCollection<DarleneProfile>(objDarleneVM.GetDarlene.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            }
        }

        private void LoadBattery()
        {

        }

        #endregion

        #region CommonNavigationalPropertiesInterface

        /// <summary>
        /// Gets or sets PluginModelObject
        /// </summary>
        public PluginModel PluginModelObject { get; set; }

        /// <summary>
        /// Gets or sets IsMouseDown
        /// </summary>
        public bool IsMouseDown
        {
            get { return isMouseDown; }
            set { isMouseDown = value; }
        }

        /// <summary>
        /// Gets or sets IsMouseUp
        /// </summary>
        public bool IsMouseUp
        {
            get { return isMouseUp; }
            set { isMouseUp = value; }
        }

        /// <summary>
        /// Sets SelectedTab
        /// </summary>
        public int SelectedTab
        {
            // The navigation direction is handed to the tab control before its index changes. The
            // same index is then reported as chosen from the dropdown.
            set
            {
                tbPluginSubMenu.IsBackForward = this.isBackForward;
                tbPluginSubMenu.SelectedIndex = value;
                tbPluginSubMenu.IsSelectedTabFromDropDown(value);
            }
        }
        /// <summary>
        /// Gets or sets whether this flow is next=1 back=-1
        /// </summary>
        public int IsBackForward
        {
            get { return this.isBackForward; }
            set { this.isBackForward = value; }
        }

        /// <summary>
        /// event handler that occurs when the selected tab changes
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void PluginMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged is a bubbling routed event, so changes from selectors nested
                // inside the tabs also reach here. Only those raised by a TabControl itself are
                // processed.
                if (e.Source is TabControl)
                {
                    string result = string.Empty;
                    // Nothing happens until selectedTabIndexInitialized is false.
                    if (selectedTabIndexInitialized == false)
                    {
                        // During a mouse press the change is reverted to the SubMenuItemIndex of
                        // the navigation history entry marked current.
                        if (IsMouseDown == false)
                        {
                            //App navigation flow
                            if (isFromTabItemClick == false && isCancelRemap == false)
                            {
                                // An unsaved remap exists only when both models are present and
                                // Compare reports a difference. The user may then save it or
                                // cancel the tab switch.
                                if (oldButtonActionBaseModel != null && GetSetObjIBaseModel != null && !GetSetObjIBaseModel.Compare(oldButtonActionBaseModel))
                                {
                                    result = ShowSaveRemappedWindow();
                                    if (result == "Cancel")
                                    {
                                        //For capturing the tab after second click to go to the tab to restore when cancelling remap
                                        TabItem secondTb = (TabItem)e.RemovedItems[0];
                                        // isCancelRemap is set before reselecting the removed tab,
                                        // because setting SelectedItem raises this handler again.
                                        // That second pass skips the remap check and the
                                        // tab-opening steps, clears both flags and updates
                                        // history.
                                        isCancelRemap = true;
                                        tbPluginSubMenu.SelectedItem = secondTb;
                                        return;
                                    }
                                }
                                // The dialog result, or an empty string when no dialog was shown,
                                // is passed to the common steps run before a tab opens.
                                CommonOperationsBeforeOpeningTab(result);
                            }
                            // Both flags are cleared on every pass that is not a mouse press, so
                            // each suppresses the remap check for a single selection change only.
                            isCancelRemap = false;
                            isFromTabItemClick = false;
                            UpdatePluginHistory();
                        }
                        else
                        {
                            e.Handled = false;
                            tbPluginSubMenu.SelectedIndex = Ixtelin.Synapse3.Common.UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault().SubMenuItemIndex;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                // Any exception is logged with the current device name and not rethrown, so the
                // tab selection stays wherever it ended.
                Ixtelin.Synapse3.Logging.RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        #endregion
    }   // class closed
}   // namespace closed
