/*
 * Reacts to property changes raised by the button-assignment models for interdevice actions,
 * macros, profile switching, mouse functions, Windows shortcuts, multimedia keys, Windows 8 charms
 * and lighting. Each handler filters on the changed property's name and usually enables Save and
 * Cancel so the edit can be kept or dropped. Most handlers then build a throwaway Mapping of the
 * matching group from the current selection and call IsValid, showing InvalidOBMFunctionMsg when
 * the check fails. They share the buttons, the message elements and GetSetObjIBaseModel, which
 * must hold the model type the handler casts it to, or the cast throws.
 */
using Ixtelin.Darlene.UI.R170_0_0._7_Features.ButtonAssignment.MultimediaScreen;
using Ixtelin.Darlene.UI.R170_0_0._7_Features.ButtonAssignment.WindowsShortcutsScreen;
using Contract.MappingsLib;
using Ixtelin.Darlene.UI.R170_0_0._9_FeaturesForDevices.GenesisMarsTwisterCobraMambaOrochi.Windows8Charms;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.TurboMode;
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Contract.MacroLib;
using Contract.MouseLib;
using Gma.System.MouseKeyHook;
using System.Windows.Input;
using Ixtelin.Synapse3.ProfileControl;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    ///     Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        /// <summary>
        /// Handles changes on an InterdeviceModel (the sender). The name chain only decides the
        /// Save/Cancel state. An "IsDevicesCollectionChanged" event instead copies fifteen device,
        /// profile, keymap, lighting, sensitivity and option values from GetSetObjIBaseModel into
        /// oldButtonActionBaseModel, so both models hold the same values after the device list
        /// changes. After the chain, the onthefly and InvalidOBMFunctionMsg visibility is
        /// recomputed for every event, whatever its name.
        /// </summary>
        private void InterdeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared with ==, which is case-sensitive, so each literal must
            // match the name the model raises exactly.
            if (e.PropertyName == "IsSensitivityChanged")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedProfile")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedKeyMappingProfile")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedLightPac")
            {
                // Lighting changes flagged IsCallBackFromEdit leave the buttons as they are; every
                // other lighting selection enables them.
                if (!((InterdeviceModel)sender).IsCallBackFromEdit)
                {
                    EnableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedOption")
            {
                // An option change counts as an edit only while a profile action other than NONE
                // is chosen; with NONE both buttons are turned off again, so picking an option
                // alone cannot be saved.
                if (((InterdeviceModel)sender).SelectedProfileAction != SwitchInProfileActionsEnum.NONE)
                {
                    EnableCancelSaveButton();
                }
                else
                {
                    DisableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedProfileAction")
            {
                // Same rule as the option branch, driven by the action itself: choosing NONE
                // disables Save and Cancel, and any other action enables them.
                if (((InterdeviceModel)sender).SelectedProfileAction != SwitchInProfileActionsEnum.NONE)
                {
                    EnableCancelSaveButton();
                }
                else
                {
                    DisableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SwitchLightpacsProfile")
            {
                // Switching lighting for the profile or keymap always counts as an edit, with no
                // IsCallBackFromEdit check here.
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SwitchLightpacsKeymap")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedDevice")
            {
                // Buttons are only forced off when a device is selected and it is disabled; a null
                // selection or an enabled device leaves their current state unchanged.
                if ((((InterdeviceModel)sender).SelectedDevice != null) && (((InterdeviceModel)sender).SelectedDevice.Enabled == false))
                {
                    DisableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "IsDevicesCollectionChanged")
            {
                ((InterdeviceModel)oldButtonActionBaseModel).ConnectedDevices = ((InterdeviceModel)GetSetObjIBaseModel).ConnectedDevices;
                ((InterdeviceModel)oldButtonActionBaseModel).SelectedDevice = ((InterdeviceModel)GetSetObjIBaseModel).SelectedDevice;
                ((InterdeviceModel)oldButtonActionBaseModel).SelectedProfile = ((InterdeviceModel)GetSetObjIBaseModel).SelectedProfile;
                ((InterdeviceModel)oldButtonActionBaseModel).DeviceProfiles = ((InterdeviceModel)GetSetObjIBaseModel).DeviceProfiles;
                ((InterdeviceModel)oldButtonActionBaseModel).KeyMappingProfiles = ((InterdeviceModel)GetSetObjIBaseModel).KeyMappingProfiles;
                ((InterdeviceModel)oldButtonActionBaseModel).SelectedKeyMappingProfile = ((InterdeviceModel)GetSetObjIBaseModel).SelectedKeyMappingProfile;
                ((InterdeviceModel)oldButtonActionBaseModel).ObjSensitivityModel = ((InterdeviceModel)GetSetObjIBaseModel).ObjSensitivityModel;
                ((InterdeviceModel)oldButtonActionBaseModel).SelectedOption = ((InterdeviceModel)GetSetObjIBaseModel).SelectedOption;
                ((InterdeviceModel)oldButtonActionBaseModel).ValuesToBeLoaded = ((InterdeviceModel)GetSetObjIBaseModel).ValuesToBeLoaded;
                ((InterdeviceModel)oldButtonActionBaseModel).SelectedProfileAction = ((InterdeviceModel)GetSetObjIBaseModel).SelectedProfileAction;
                ((InterdeviceModel)oldButtonActionBaseModel).SelectedLightPac = ((InterdeviceModel)GetSetObjIBaseModel).SelectedLightPac;
                ((InterdeviceModel)oldButtonActionBaseModel).ShowKeymaps = ((InterdeviceModel)GetSetObjIBaseModel).ShowKeymaps;
                ((InterdeviceModel)oldButtonActionBaseModel).SwitchLightpacsProfile = ((InterdeviceModel)GetSetObjIBaseModel).SwitchLightpacsProfile;
                ((InterdeviceModel)oldButtonActionBaseModel).SwitchLightpacsKeymap = ((InterdeviceModel)GetSetObjIBaseModel).SwitchLightpacsKeymap;
                ((InterdeviceModel)oldButtonActionBaseModel).Options = ((InterdeviceModel)GetSetObjIBaseModel).Options;
            }
            // Both messages are hidden first so that each event rebuilds their state from scratch
            // rather than keeping what an earlier event showed.
            onthefly.Visibility = Visibility.Hidden;
            InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
            // With no selected option neither message can reappear, so both stay hidden.
            if (((InterdeviceModel)sender).SelectedOption != null)
            {
                // The option text is matched against a localized resource string, so this works in
                // whatever language the resource dictionary currently supplies.
                if (((InterdeviceModel)sender).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                {
                    // The null-conditional chain yields null if the sensitivity model, its type or
                    // the type text is missing, and null never equals the resource text, so
                    // onthefly stays hidden in that case. Both sides are upper-cased, so "on the
                    // fly" and "On The Fly" match alike.
                    if (((InterdeviceModel)sender).ObjSensitivityModel?.SelectedType?.Type?.ToUpper() == Application.Current.TryFindResource("On_The_Fly_Sensitivity").ToString().ToUpper())
                    {
                        onthefly.Visibility = Visibility.Visible;
                    }
                }
                // The device is looked up from the application setting's CurrentDevice, not from
                // the model's SelectedDevice. For any selected option, the invalid-function
                // message appears whenever that device reports on-board memory support.
                if (DeviceHelper.GetDeviceInstance(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).IsOBMSupported)
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Save and Cancel are always switched on together; every "changed" path in this file goes
        /// through here.
        /// </summary>
        private void EnableCancelSaveButton()
        {
            btnSave.IsEnabled = true;
            btnButtonAssignmentCancel.IsEnabled = true;
        }

        /// <summary>
        /// Builds a macro Mapping only to ask IsValid: the playback option comes from the model,
        /// and the macro itself is fetched by Guid through a new MacroClient. The playback mapping
        /// is worked out on every event, but only "SelectedMacro", "SelectedPlybackOption" and
        /// "RepeatCount" lead to button or message changes.
        /// </summary>
        private void MacrosConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The temporary Mapping is never stored; it exists only for the IsValid call below.
            var tempMacroMapping = new Mapping { MappingGroup = MappingGroup.Macro };
            // With no current model nothing happens, not even enabling the buttons.
            if (GetSetObjIBaseModel != null)
            {
                // Each check upper-cases both the displayed option and the localized enum name. If
                // "until released" is shown in any casing, only the fourth test matches and the
                // mapping gets UntilReleased. If no test matches, MacroPlaybackOption keeps the
                // value a new Mapping starts with.
                if (((MacrosConfigrationModel)GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.ONCEPERPRESS).ToUpper())
                {
                    tempMacroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.OncePerPress;
                }
                if (((MacrosConfigrationModel)GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.CONTINUOUSLY).ToUpper())
                {
                    tempMacroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.Continuously;
                }
                if (((MacrosConfigrationModel)GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UNTILPRESSED).ToUpper())
                {
                    tempMacroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.UntilPressed;
                }
                if (((MacrosConfigrationModel)GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UNTILRELEASED).ToUpper())
                {
                    tempMacroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.UntilReleased;
                }
                // Changing the macro enables Save and Cancel, then re-checks validity. The message
                // shows if the macro is not found (null), the macro's own IsValid fails, or the
                // temporary mapping's IsValid fails.
                if (e.PropertyName == "SelectedMacro")
                {
                    EnableCancelSaveButton();
                    InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                    // The macro is loaded again on each event, so the check uses the stored macro
                    // rather than the list item's state.
                    var objMacroClient = new MacroClient();
                    var objMacro = objMacroClient.Get(((MacrosConfigrationModel)GetSetObjIBaseModel).SelectedMacro.Guid);
                    if (objMacro == null || !objMacro.IsValid() || !tempMacroMapping.IsValid())
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
                else if (e.PropertyName == "SelectedPlybackOption" || e.PropertyName == "RepeatCount")
                {
                    // Playback option and repeat count changes run the same check as a macro
                    // change. The macro is fetched again because the macro's own validity also
                    // decides the message.
                    EnableCancelSaveButton();
                    InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                    var objMacroClient = new MacroClient();
                    var objMacro = objMacroClient.Get(((MacrosConfigrationModel)GetSetObjIBaseModel).SelectedMacro.Guid);
                    if (objMacro == null || !objMacro.IsValid() || !tempMacroMapping.IsValid())
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Handles changes on a SwitchProfileModel (the sender), with the same Save/Cancel rules as
        /// the matching interdevice branches.
        /// </summary>
        private void SwitchProfileModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedProfile")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedLightPac")
            {
                // As in the interdevice handler, lighting changes flagged IsCallBackFromEdit do
                // not enable the buttons.
                if (!((SwitchProfileModel)sender).IsCallBackFromEdit)
                {
                    EnableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedProfileAction")
            {
                // The on-board memory profile message is updated first, for every action,
                // including NONE, before the buttons are set.
                ShowOnBoardMemoryProfileMessage(((SwitchProfileModel)sender).SelectedProfileAction);
                // NONE means no profile action is assigned, so both buttons are disabled; any
                // other action enables them.
                if (((SwitchProfileModel)sender).SelectedProfileAction != SwitchInProfileActionsEnum.NONE)
                {
                    EnableCancelSaveButton();
                }
                else
                {
                    DisableCancelSaveButton();
                }

            }
            else if (e.PropertyName == "SwitchLightpacsProfile")
            {
                EnableCancelSaveButton();
            }
        }

        /// <summary>
        /// Only "SelectedFunction" is handled. It enables the buttons, resets the messages and the
        /// turbo control, then builds a mouse Mapping from the function Id and checks IsValid. The
        /// Id tests are separate ifs, not else-ifs, so each one runs; for a single Id at most one
        /// sets the assignment, assuming the enum values differ.
        /// </summary>
        private void MouseModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {
                EnableCancelSaveButton();
                InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                ScrollModeText.Visibility = Visibility.Hidden;
                // Turbo starts enabled for each new function; only the smart reel, scroll
                // acceleration and scroll mode cases below turn it off.
                TurboModeControl.IsEnabled = true;
                var tempMouseMapping = new Mapping { MappingGroup = MappingGroup.Mouse };
                // The turbo flag is read from the turbo control's model before any case disables
                // the control. The temporary mapping therefore keeps the model's IsEnabled even
                // for functions that turn turbo off.
                tempMouseMapping.MouseGroup.TurboMode.IsTurbo = ((TurboModeModel)TurboModeControl.DataContext).IsEnabled;

                // An Id that matches none of these tests leaves MouseAssignment at the value a new
                // Mapping starts with, and IsValid then judges that value.
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.LEFT_CLICK) //Left Click
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.LeftClick;
                }

                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.RIGHT_CLICK) //Right Click
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.RightClick;
                }

                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.MIDDLE_CLICK) //Middle Click
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.MiddleClick;
                }

                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.MOUSE_BACKWARD)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.BrowserBackward;
                }

                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.MOUSE_FORWARD)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.BrowserForward;
                }

                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.INCREASE_RESOLUTION)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.IncreaseResolution;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.DECREASE_RESOLUTION)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.DecreaseResolution;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.DPI_CLUTCH)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.DPIClutch;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.SWITCH_RESOLUTION)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.SwitchResolution;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.CYCLE_DOWN_RESOLUTION)
                {
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.CycleDownResolution;
                }
                // Example: SMART_REEL_ON disables the turbo control and sets SmartReelOn. Whether
                // the invalid-function message shows then depends only on IsValid.
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.SMART_REEL_TOGGLE)
                {
                    TurboModeControl.IsEnabled = false;
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.SmartReelToggle;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.SMART_REEL_ON)
                {
                    TurboModeControl.IsEnabled = false;
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.SmartReelOn;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.SMART_REEL_OFF)
                {
                    TurboModeControl.IsEnabled = false;
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.SmartReelOff;
                }
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.SCROLL_ACCELERATION_TOGGLE)
                {
                    TurboModeControl.IsEnabled = false;
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollAccelerationToggle;
                }
                // Scroll mode is the only case that also shows ScrollModeText.
                if (((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MouseGroupEnum.SCROLL_MODE)
                {
                    TurboModeControl.IsEnabled = false;
                    ScrollModeText.Visibility = Visibility.Visible;
                    tempMouseMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollMode;
                }
                // A mapping that fails IsValid shows the invalid-function message.
                if (!tempMouseMapping.IsValid())
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
                // This runs after the IsValid check and overrides it: scroll mode never shows the
                // invalid-function message, even when IsValid returned false.
                if (tempMouseMapping.MouseGroup.MouseAssignment == MouseAssignment.ScrollMode)
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Only "SelectedShortcut" is handled. The selected shortcut's Id is mapped onto a
        /// WindowsShortcutsAssignment in a temporary WindowsShortcut Mapping, and the message shows
        /// when that mapping fails IsValid.
        /// </summary>
        private void WindowShortcutsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedShortcut")
            {
                EnableCancelSaveButton();
                InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                // An Id with no matching test leaves the assignment at the value a new Mapping
                // starts with.
                var tempShortcutMapping = new Mapping { MappingGroup = MappingGroup.WindowsShortcut };
                // The Id is compared with the enum cast to int, so the model's Id values must
                // follow WindowShortcutsEnum's numbering.
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_ACCESSORIES)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenAccessories;
                }

                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_SYSTEM_TOOLS)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenSystemTools;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.SHOW_HIDE_DESKTOP)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.ShowHideDesktop;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_WINDOWS_MEDIA_PLAYER)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenMediaPlayer;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_MY_COMPUTER)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenMyComputer;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_BROWSER)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenBrowser;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_MAIL)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenMail;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.MINIMIZE)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Minimize;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.MAXIMIZE)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Maximize;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.MINIMIZE_ALL)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.MinimizeAll;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.RESTORE_ALL_MINIMIZED)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.RestoreAllMinimized;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.CLOSE_ACTIVE_TASK)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.CloseActiveTask;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.SWITCH_TABS)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.SwitchTabs;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.SWITCH_APPLICATION)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.SwitchApplications;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.ALTTAB)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.AltTab;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.WINDOW_TASKSWITCHER)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.WindowTaskswitcher;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.WINDOW_PROPERTIES)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.WindowProperties;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.LOCK_COMPUTER)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.LockComputer;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_RUN)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenRun;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_TASK_MANAGER)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenTaskManager;
                }
                if (((WindowsShortcutsModel)GetSetObjIBaseModel).SelectedShortcut.Id == (int)WindowShortcutsEnum.OPEN_CONTROL_PANEL)
                {
                    tempShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.OpenControlPanel;
                }
                // The message was hidden above, so it is visible afterwards only when this check
                // fails.
                if (!tempShortcutMapping.IsValid())
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Only "SelectedFunction" is handled. It follows the same pattern as the shortcut handler:
        /// enable the buttons, hide the message, map the Id onto a MultimediaAssignment, then show
        /// the message if IsValid fails.
        /// </summary>
        private void MultimediaModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {
                EnableCancelSaveButton();
                InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                // GetSetObjIBaseModel is cast to MultimediaModel on every test, so this handler
                // must only be attached while that is the current model.
                Mapping tempMultimediaMapping = new Mapping { MappingGroup = MappingGroup.Multimedia };
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.MUTE)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Mute;
                }

                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.RECORD)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Record;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.PLAY_PAUSE)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.PlayPause;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.STOP)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Stop;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.PREVIOUS)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Previous;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.NEXT)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Next;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.SOURCES)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Sources;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.MY_KEEP_EASY_MEDIA)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MyKeepEasyMedia;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.COPY_RECODER)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.CopyRecoder;
                }
                if (((MultimediaModel)GetSetObjIBaseModel).SelectedFunction.Id == (int)MultimediaEnum.LAUNCH_MEDIA_PLAYER)
                {
                    tempMultimediaMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.LaunchMediaPlayer;
                }
                // IsValid alone decides the message here; unlike the mouse handler, no assignment
                // is exempt.
                if (!tempMultimediaMapping.IsValid())
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
         }

        /// <summary>
        /// Only "SelectedCharm" is handled. The charm's Id is mapped onto a
        /// Windows8CharmsAssignment in a temporary Windows8Charms Mapping, and the message shows if
        /// that mapping fails IsValid.
        /// </summary>
        private void Window8CharmsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCharm")
            {
                EnableCancelSaveButton();
                InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                // An Id with no matching test leaves Windows8CharmsAssignment at the value a new
                // Mapping starts with.
                Mapping tempCharmsMapping = new Mapping { MappingGroup = MappingGroup.Windows8Charms };
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.CHARMS)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Charms;
                }

                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.COPY)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Copy;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.CUT)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Cut;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.DEVICES)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Devices;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.PASTE)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Paste;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.SEARCH)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Search;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.SELECT_ALL)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.SelectAll;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.SETTINGS)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Settings;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.SHARE)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Share;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.START)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Start;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.UNDO)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Undo;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.WIN_APPBAR)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.WinAppbar;
                }
                if (((Windows8CharmsModel)GetSetObjIBaseModel).SelectedCharm.Id == (int)Windows8CharmEnum.WIN_SNAP)
                {
                    tempCharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.WinSnap;
                }
                // Message visibility depends only on this IsValid result, since it was hidden at
                // the start of the branch.
                if (!tempCharmsMapping.IsValid())
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Only "SelectedLightpac" is handled. It enables the buttons, then checks a temporary
        /// Lightpac Mapping for validity.
        /// </summary>
        private void SwitchLightingModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name here is spelled "SelectedLightpac", unlike the "SelectedLightPac" used by
            // the other handlers. The comparison is case-sensitive, so it must match the name
            // SwitchLightingModel raises.
            if (e.PropertyName == "SelectedLightpac")
            {
                EnableCancelSaveButton();
                InvalidOBMFunctionMsg.Visibility = Visibility.Hidden;
                // The selected lightpac is assigned directly as the mapping's LightpacGroup, so
                // IsValid judges that selection itself.
                Mapping tempLightPacMapping = new Mapping { MappingGroup = MappingGroup.Lightpac, LightpacGroup = ((SwitchLightingModel)GetSetObjIBaseModel).SelectedLightpac };
                if (!tempLightPacMapping.IsValid())
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }

        }
    }


}
