/*
 * Turns a button's stored function category and assignment text into the editable model that
 * drives the assignment panel. The category decides which model type is built; the assignment
 * string, sometimes split on '|', fills in its selection. Each branch stores the model in
 * GetSetObjIBaseModel, and a second instance, usually from Copy(), in oldButtonActionBaseModel.
 * Most branches then subscribe a PropertyChanged handler to the stored model. Many branches also
 * build a throwaway Mapping to check whether the choice can be written to on-board memory, and
 * show InvalidOBMFunctionMsg when it cannot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Ixtelin.Synapse3.CalibrationControl;
using System.Windows.Threading;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ButtonAssignment;
using Contract.KeymappingsLib;
using Contract.MappingsLib;
using Contract.LightingEffectsLib;
using Contract.Common;
using Ixtelin.Synapse3.Logging;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Methods

        #region Private

        /// <summary>
        /// Rebuilds the assignment editor for one function category. cChoice is compared to the
        /// localized category names, and assignment is that category's serialized value; an empty
        /// string means nothing is stored yet. The models are built and assigned from the calling
        /// thread, since several steps touch WPF elements directly. Exactly one branch runs. A
        /// category that matches no resource falls through to the final else and gets a plain
        /// DefaultModel.
        /// </summary>
        public void UpdateAssignmentUI(string cChoice, string assignment)
        {
            // The shared indicators are reset before branching so that nothing from the last
            // button carries over. Only the branches that need a message turn it back on: switch
            // profile and switch lighting set the Tag again, and several branches set
            // InvalidOBMFunctionMsg to Visible.
            CanSwitchProfiles.Tag = CanSwitchProfilesMessage.CanSwitchProfiles;
            ShowOnBoardMemoryProfileMessage(InterDevice_ProfileNavigationAssignment.None);
            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
            ScrollModeText.Visibility = Visibility.Collapsed;
            configureSensitivityClutch.Visibility = Visibility.Collapsed;
            // Each category is matched by upper-casing both cChoice and the resource string, so
            // "default" and "DEFAULT" pick the same branch. TryFindResource is followed by
            // ToString() here, so a missing resource key would throw rather than skip the branch.
            if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper()))
            {
                var objDefaultModel = new DefaultModel();
                // An empty assignment keeps whatever DefaultKey the new DefaultModel starts with.
                if (assignment != string.Empty)
                {
                    objDefaultModel.DefaultKey = assignment;
                }
                // GetSetObjIBaseModel is the model the editor binds to and changes.
                // oldButtonActionBaseModel holds the result of Copy() taken straight after the
                // model is filled in.
                GetSetObjIBaseModel = objDefaultModel;
                oldButtonActionBaseModel = objDefaultModel.Copy();
                // The resource is read with "as string" and "?.", so a missing resource gives null
                // and the comparison is false; the scroll-mode hint then stays collapsed.
                if (assignment.ToUpper() == (Application.Current.TryFindResource("ScrollModeSwitch") as string)?.ToUpper())
                    ScrollModeText.Visibility = Visibility.Visible;
                // A default assignment that matches the clutch resource also shows the control for
                // configuring the sensitivity clutch.
                if (assignment.ToUpper() == (Application.Current.TryFindResource("Sensitivity_Clutch") as string)?.ToUpper())
                    configureSensitivityClutch.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MOUSE_FUNCTION").ToString().ToUpper()))
            {
                // The mouse branch builds the function list, sets the selected entry from the
                // assignment, and then converts the selected entry's Id into a MouseAssignment for
                // the on-board check.
                var objMouseFunctionModel = new MouseFunctionModel();
                // AddRepeatScroll is called before the selection is restored, so a stored
                // repeat-scroll assignment can be found by the Find call below.
                AddRepeatScroll(objMouseFunctionModel);
                // The model is changed by ShowHideScrollModeSwitch(…, false) only when the
                // physical button being edited is itself the scroll-up or scroll-down action.
                if (ApplicationSetting._instance.ButtonAction.ToUpper() == "SCROLLUP" ||
                    ApplicationSetting._instance.ButtonAction.ToUpper() == "SCROLLDOWN")
                {
                    ShowHideScrollModeSwitch(objMouseFunctionModel, false);
                }
                if (assignment != string.Empty)
                {
                    // The match is an exact, case-sensitive Function name. If no name matches,
                    // Find returns null for SelectedFunction.
                    objMouseFunctionModel.SelectedFunction = objMouseFunctionModel.Functions.Find(a => a.Function == assignment);
                }
                GetSetObjIBaseModel = objMouseFunctionModel;
                oldButtonActionBaseModel = objMouseFunctionModel.Copy();

                ((MouseFunctionModel)GetSetObjIBaseModel).PropertyChanged += MouseModel_PropertyChanged;
                // This Mapping is built only to ask IsValid() about the chosen mouse action. It is
                // not stored.
                var objMapping = new Mapping { MappingGroup = MappingGroup.Mouse_Group };

                // Ids 0–7 and 10–11 map directly. Ids 8, 9, 12, 13 and 14 also disable
                // TurboModeControl, and 14 shows the scroll-mode hint as well. Any other Id leaves
                // MouseAssignment at its initial value. Example: Id 9 selects ScrollUpTurbo and
                // greys out the turbo control.
                switch (objMouseFunctionModel.SelectedFunction.Id)
                {
                    case 0: objMapping.MouseGroup.MouseAssignment = MouseAssignment.Ignore;
                        break;
                    case 1: objMapping.MouseGroup.MouseAssignment = MouseAssignment.LeftClick;
                        break;
                    case 2: objMapping.MouseGroup.MouseAssignment = MouseAssignment.LeftDoubleClick;
                        break;
                    case 3: objMapping.MouseGroup.MouseAssignment = MouseAssignment.MiddleClick;
                        break;
                    case 4: objMapping.MouseGroup.MouseAssignment = MouseAssignment.RightClick;
                        break;
                    case 5: objMapping.MouseGroup.MouseAssignment = MouseAssignment.RepeatScroll;
                        break;
                    case 6: objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollDown;
                        break;
                    case 7: objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollUp;
                        break;
                    case 10: objMapping.MouseGroup.MouseAssignment = MouseAssignment.XButton1Click;
                        break;
                    case 11: objMapping.MouseGroup.MouseAssignment = MouseAssignment.XButton2Click;
                        break;
                    case 8:
                        TurboModeControl.IsEnabled = false;
                        objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollDownTurbo;
                        break;
                    case 9:
                        TurboModeControl.IsEnabled = false;
                        objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollUpTurbo;
                        break;
                    case 12:
                        TurboModeControl.IsEnabled = false;
                        objMapping.MouseGroup.MouseAssignment = MouseAssignment.XButton1ClickTurbo;
                        break;
                    case 13:
                        TurboModeControl.IsEnabled = false;
                        objMapping.MouseGroup.MouseAssignment = MouseAssignment.XButton2ClickTurbo;
                        break;
                    case 14:
                        TurboModeControl.IsEnabled = false;
                        ScrollModeText.Visibility = Visibility.Visible;
                        objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollModeSwitch;
                        break;
                }

                // IsValid() decides whether the mapping can be stored on board; when it fails, the
                // on-board warning is shown.
                if (!objMapping.IsValid())
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                // ScrollModeSwitch is exempt from the warning. Checking it after IsValid hides the
                // message again even when IsValid failed.
                if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.ScrollModeSwitch)
                    InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_KEYBOARD_FUNCTION").ToString().ToUpper()))
            {
                // The keyboard branch ignores the assignment argument. The rebind target is looked
                // up from the current button action and whether the selected profile is in dual
                // mode, which is passed as IsHyperShift.
                var objKeyboardFunctionModel = new KeyboardFunctionModel();
                objKeyboardFunctionModel.RebindKeyTo = _keyboardFunctionCommon.GetKeyboardFunctionAssignmentValue(new Synapse3.ButtonAssignment.ButtonKeyAssignment() { ButtonKey = ApplicationSetting._instance.ButtonAction, IsHyperShift = objDarleneVM.GetDarlene.SelectedProfile.IsDualMode });
                GetSetObjIBaseModel = objKeyboardFunctionModel;
                oldButtonActionBaseModel = objKeyboardFunctionModel.Copy();
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_Text").ToString().ToUpper()))
            {
                // Text assignments store the raw string. The on-board warning is always shown for
                // this category.
                var objTextFunctionModel = new TextFunctionModel();
                if (assignment != string.Empty)
                {
                    objTextFunctionModel.TextValue = assignment;
                }
                GetSetObjIBaseModel = objTextFunctionModel;
                oldButtonActionBaseModel = objTextFunctionModel.Copy();
                InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_SENSITIVITY").ToString().ToUpper()))
            {
                // The sensitivity model is built with false passed to its constructor, and its
                // type list is trimmed before any stored selection is matched against it.
                var objSensitivityModel = new SensitivityModel(false);
                bool isDualMode = objDarleneVM.GetDarlene.SelectedProfile.IsDualMode;
                // In dual-mode profiles the clutch type is removed first, so a stored clutch
                // assignment then finds no match and SelectedType becomes null.
                if (isDualMode)
                {
                    //Remove Sensitivity Clutch Option
                    if (objSensitivityModel.SensitivityTypes.Where(x => x.TypeId == MouseSensitivityType.MouseFunction_Sensitivity_Clutch).FirstOrDefault() != null)
                        objSensitivityModel.SensitivityTypes.Remove(objSensitivityModel.SensitivityTypes.Where(x => x.TypeId == MouseSensitivityType.MouseFunction_Sensitivity_Clutch).FirstOrDefault());
                }
                // The stored sensitivity value has the form "type|xyEnabled|x|y", where only the
                // clutch type carries the last three fields.
                if (assignment != string.Empty)
                {
                    var assignmentValue = assignment.Split('|');
                    // The type is matched by its display Type string, ignoring case.
                    objSensitivityModel.SelectedType = objSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[0].ToUpper());
                    // Clutch values need the extra fields. Example: "<clutch>|True|800|600" gives
                    // IsXYSensitivityEnabled = true, XValue = 800 and YValue = 600. A clutch
                    // string with only one field, or any other type, takes the else path.
                    if (assignmentValue[0].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper() && assignmentValue.Length > 1)
                    {
                        objSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[1]);
                        objSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[2]);
                        objSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[3]);
                    }
                    else
                    {
                        // For any other type, and for a clutch string without fields, the stage is
                        // set to 400 × 400.
                        objSensitivityModel.Stage.XValue = 400;
                        objSensitivityModel.Stage.YValue = 400;
                    }
                }
                else
                {
                    // With no stored value, the first remaining type in the list is selected.
                    objSensitivityModel.SelectedType = objSensitivityModel.SensitivityTypes[0];
                }
                GetSetObjIBaseModel = objSensitivityModel;
                oldButtonActionBaseModel = objSensitivityModel.Copy();
                ((SensitivityModel)GetSetObjIBaseModel).PropertyChanged += ObjSensitivityModel_PropertyChanged;
                // This Mapping only feeds IsValidExtension(); the SensitivityAssignment is taken
                // from the selected TypeId.
                var objMapping = new Mapping { MappingGroup = MappingGroup.Sensitivity_Group };

                // A TypeId not listed in the cases leaves SensitivityAssignment at its initial
                // value.
                switch (objSensitivityModel.SelectedType.TypeId)
                {
                    case MouseSensitivityType.MouseFunction_Increase_Sensitivity:
                        objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Increase_Sensitivity;
                        break;
                    case MouseSensitivityType.MouseFunction_Decrease_Sensitivity:
                        objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Decrease_Sensitivity;
                        break;
                    case MouseSensitivityType.MouseFunction_Cycle_Sensitivity:
                        objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Cycle_Sensitivity;
                        break;
                    case MouseSensitivityType.MouseFunction_Sensitivity_Clutch:
                        objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Sensitivity_Clutch;
                        break;
                    case MouseSensitivityType.MouseFunction_Sensitivity_Clutch_Toggle:
                        objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Sensitivity_Clutch_Toggle;
                        break;
                    case MouseSensitivityType.MouseFunction_Precision_Aim:
                        objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Precision_Aim;
                        break;
                }
                // Sensitivity uses IsValidExtension() instead of IsValid() for the on-board check.
                if (!objMapping.IsValidExtension())
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_INTERDEVICE").ToString().ToUpper()))
            {
                // The interdevice model receives the dual-mode flag, and its device list comes
                // from InterdeviceHelper.GetConnectedDevices(false). Both light-pack switch flags
                // start as false and are set only when the stored string carries a light-pack
                // GUID.
                var objInterdeviceModel = new InterdeviceModel(objDarleneVM.GetDarlene.SelectedProfile.IsDualMode);
                objInterdeviceModel.ConnectedDevices = Synapse3.InterdeviceControl.InterdeviceHelper.GetConnectedDevices(false);
                objInterdeviceModel.SwitchLightpacsKeymap = false;
                objInterdeviceModel.SwitchLightpacsProfile = false;
                // The stored form is "productId|editionId|option|kind|value…". Fields from index 3
                // onward depend on the option. ValuesToBeLoaded marks that a stored value is being
                // restored.
                if (assignment != string.Empty)
                {
                    objInterdeviceModel.ValuesToBeLoaded = true;
                    var assignmentValue = assignment.Split('|');
                    // Product and edition IDs are parsed as UInt16. Example: "512|1|…" looks for
                    // Product_ID 512 with Edition_ID 1. When no connected device matches, a
                    // placeholder is created so the stored mapping can still be shown.
                    if (!objInterdeviceModel.ConnectedDevices.Any(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1])))
                    {
                        // The placeholder starts with an empty Name. AddDeviceResources loads its
                        // resources so that the "productId_editionId" key can be looked up next.
                        var dev = new Device { Product_ID = Convert.ToUInt16(assignmentValue[0]), Edition_ID = Convert.ToUInt16(assignmentValue[1]), Name = string.Empty };
                        UtilityFunctions.AddDeviceResources(dev);
                        // Example: for product 512 and edition 1 the resource key is "512_1". A
                        // missing key gives null through "?.", which the check below replaces.
                        dev.Name = Application.Current.TryFindResource(dev.Product_ID + "_" + dev.Edition_ID)?.ToString();

                        if (string.IsNullOrEmpty(dev.Name))
                        {
                            // FindResource is used here, unlike the TryFindResource calls
                            // elsewhere, so a missing "DeviceNotFound" key would throw.
                            dev.Name = Application.Current.FindResource("DeviceNotFound").ToString();
                        }
                        // The placeholder is added disabled, which keeps it apart from devices
                        // that are actually connected.
                        objInterdeviceModel.ConnectedDevices.Add(new ConnectedDevice { Device = dev, Enabled = false });
                        // Re-sorting with the devices' own CompareTo puts the placeholder in its
                        // ordered position among the real devices.
                        objInterdeviceModel.ConnectedDevices.Sort((a, b) => a.CompareTo((object)b));
                    }
                    // The same ID pair is matched again. After the insertion above it always finds
                    // a device, either a real one or the placeholder.
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1]));
                    objInterdeviceModel.IsSelectedDeviceMapped = true;
                    // Field 2 holds the localized option name, which is compared below against the
                    // option resources.
                    objInterdeviceModel.SelectedOption = new InterdeviceOptions() { Option = assignmentValue[2].ToString() };
                    // With the sensitivity option, fields 3–6 follow the same layout as the local
                    // sensitivity branch: type, then xyEnabled, x and y for the clutch type only.
                    if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                    {
                        objInterdeviceModel.ObjSensitivityModel.SelectedType = objInterdeviceModel.ObjSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[3].ToUpper());
                        // Unlike the local branch, no length check is made here, and a non-clutch
                        // type leaves the stage values untouched.
                        if (assignmentValue[3].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper())
                        {
                            objInterdeviceModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[4]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[5]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[6]);
                        }
                    }
                    else
                    {
                        // For the keymap option, field 3 picks the sub-kind. "SWITCHKEYMAP"
                        // carries a keymap GUID in field 4. "KEYMAPNAVIGATION" carries a localized
                        // navigation name.
                        if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                        {
                            switch (assignmentValue[3])
                            {
                                case "SWITCHKEYMAP":
                                    var guidK = new Guid(assignmentValue[4]);
                                    // Only the Id is filled in on the Keymapping, so it identifies
                                    // the keymap without its other data.
                                    objInterdeviceModel.SelectedKeyMappingProfile = new Contract.KeymappingsLib.Keymapping { Id = guidK };
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHKEYMAP;
                                    // A sixth field holds a light-pack GUID. Its presence turns on
                                    // SwitchLightpacsKeymap.
                                    if (assignmentValue.Length == 6)
                                    {
                                        var guid = new Guid(assignmentValue[5]);
                                        objInterdeviceModel.SelectedLightPac = new LightingEffects { Guid = guid };
                                        objInterdeviceModel.SwitchLightpacsKeymap = true;
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHKEYMAP;
                                    }
                                    break;
                                case "KEYMAPNAVIGATION":
                                    // Navigation names are compared with the localized form of
                                    // each enum value. Text that matches none leaves
                                    // SelectedProfileAction unchanged.
                                    if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NEXT_KEYMAP))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NEXT_KEYMAP;
                                    }
                                    else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.PREVIOUS_KEYMAP))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PREVIOUS_KEYMAP;
                                    }
                                    else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_KEYMAP))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_KEYMAP;
                                    }
                                    else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.RESET_KEYMAP))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.RESET_KEYMAP;
                                    }
                                    break;
                            }
                        }
                        else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                        {
                            // For the profile option, field 3 is either "PROFILENAVIGATION", which
                            // is followed by a localized navigation name, or "SWITCHPROFILE",
                            // which is followed by a profile GUID.
                            switch (assignmentValue[3])
                            {
                                case "PROFILENAVIGATION":
                                    if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NEXT_ONBOARDMEMORY_PROFILE))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NEXT_ONBOARDMEMORY_PROFILE;
                                    }
                                    else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NONE))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NONE;
                                    }
                                    else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.PREVIOUS_ONBOARDMEMORY_PROFILE))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PREVIOUS_ONBOARDMEMORY_PROFILE;
                                    }
                                    else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_ONBOARDMEMORY_PROFILE))
                                    {
                                        objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_ONBOARDMEMORY_PROFILE;
                                    }
                                    break;
                                case "SWITCHPROFILE":
                                    var guid = new Guid(assignmentValue[4]);
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHPROFILE;
                                    // The Profile carries only its ProfileId, parsed from field 4.
                                    objInterdeviceModel.SelectedProfile = new Contract.Common.Profile { ProfileId = guid };
                                    // As with keymaps, a sixth field holds a light-pack GUID and
                                    // turns on SwitchLightpacsProfile.
                                    if (assignmentValue.Length == 6)
                                    {
                                        var guidLp = new Guid(assignmentValue[5]);
                                        objInterdeviceModel.SelectedLightPac = new LightingEffects { Guid = guidLp };
                                        objInterdeviceModel.SwitchLightpacsProfile = true;
                                    }
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // With nothing stored, the first device in the list is preselected, or null
                    // when the list is empty, and the device is marked as not mapped.
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault();
                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.None;
                    objInterdeviceModel.IsSelectedDeviceMapped = false;
                }
                // Interdevice mappings always show the on-board warning, whatever was stored.
                InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                // Here the editor model and the snapshot are each assigned the result of a
                // separate Copy() call, and the handler is attached to the editor's instance.
                GetSetObjIBaseModel = objInterdeviceModel.Copy();
                oldButtonActionBaseModel = objInterdeviceModel.Copy();
                ((InterdeviceModel)GetSetObjIBaseModel).PropertyChanged += InterdeviceModel_PropertyChanged;
            }


            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MACRO").ToString().ToUpper()))
            {
                // Macro assignments are handed to UpdateMacroSettings with the raw assignment.
                // This branch sets neither model field itself.
                UpdateMacroSettings(assignment);
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE").ToString().ToUpper()))
            {
                var objSwitchProfileModel = new SwitchProfileModel();
                // The profile list is fetched for the handle of the current device.
                objSwitchProfileModel.AllProfiles =
                    objProfileControllerClient.GetProfilesByDeviceHandle(
                        ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
                // The profile currently being edited is removed, so it cannot be chosen as its own
                // switch target.
                objSwitchProfileModel.AllProfiles.Remove(objCurrentSelectedProfile);
                objSwitchProfileModel.SwitchLightpacsProfile = false;
                // Profiles are sorted by Name, and the first one is preselected when any remain.
                // Example: three profiles including the current one leave two, and the one whose
                // name sorts first is selected.
                if (objSwitchProfileModel.AllProfiles.Count > 0)
                {
                    objSwitchProfileModel.AllProfiles =
                        objSwitchProfileModel.AllProfiles.OrderBy(q => q.Name).ToList();
                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles[0];
                }
                // The assignment is first matched against the localized names of the on-board
                // navigation actions; only if none matches is it treated as a direct switch.
                if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NEXT_ONBOARDMEMORY_PROFILE))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NEXT_ONBOARDMEMORY_PROFILE;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NONE))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NONE;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.PREVIOUS_ONBOARDMEMORY_PROFILE))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PREVIOUS_ONBOARDMEMORY_PROFILE;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_ONBOARDMEMORY_PROFILE))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NEXT_PREVIOUS_ONBOARDMEMORY_PROFILE;
                }
                else
                {
                    // A direct switch is stored as "x|profileGuid[|lightpacGuid]". Field 0 is not
                    // read.
                    if (!string.IsNullOrEmpty(assignment))
                    {
                        var assignmentValue = assignment.Split('|');
                        // FirstOrDefault gives null when the GUID matches no remaining profile.
                        objSwitchProfileModel.SelectedProfile =
                        objSwitchProfileModel.AllProfiles.FirstOrDefault(
                            P => P.ProfileId == new Guid(assignmentValue[1]));
                        objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHPROFILE;
                        // A third field means a light pack is switched together with the profile,
                        // and it is looked up by GUID in the model's LightPacs.
                        if (assignmentValue.Count() > 2)
                        {
                            objSwitchProfileModel.SwitchLightpacsProfile = true;
                            objSwitchProfileModel.SelectedLightPac = objSwitchProfileModel.LightPacs.FirstOrDefault(x => x.Guid == new Guid(assignmentValue[2]));
                        }
                    }
                }
                GetSetObjIBaseModel = objSwitchProfileModel;
                oldButtonActionBaseModel = objSwitchProfileModel.Copy();
                // The Tag selects which message the view shows: a profile switch is possible only
                // when at least one other profile exists.
                CanSwitchProfiles.Tag = objSwitchProfileModel.AllProfiles.Count > 0 ? CanSwitchProfilesMessage.CanSwitchProfiles : CanSwitchProfilesMessage.CannotSwitchEmpty;
                // The change handler and the on-board warning apply only when a target profile is
                // selected.
                if (objSwitchProfileModel.SelectedProfile != null)
                {
                    ((SwitchProfileModel)GetSetObjIBaseModel).PropertyChanged += SwitchProfileModel_PropertyChanged;
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
                // The on-board profile message is recomputed for the restored action, replacing
                // the None set at the top of the method.
                ShowOnBoardMemoryProfileMessage(objSwitchProfileModel.SelectedProfileAction);
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_Switch").ToString().ToUpper()))
            {
                var objSwitchLightingModel = new SwitchLightingModel();
                // The light-pack list is taken from objLightPacks held by this control.
                objSwitchLightingModel.AllLightpacs = objLightPacks;

                // When light packs exist, the active one is preselected through a synchronous call
                // to effectsClient.
                if (objSwitchLightingModel.AllLightpacs != null && objSwitchLightingModel.AllLightpacs.Count > 0)
                {
                    objSwitchLightingModel.SelectedLightpac = effectsClient.GetActiveLightPacSync();
                }

                // A stored assignment is a light-pack Name and overrides the active one. A name
                // with no match sets SelectedLightpac to null.
                if (assignment != string.Empty)
                {
                    var lightpac =
                        objLightPacks?.Where(P => P.Name == assignment);
                    objSwitchLightingModel.SelectedLightpac = lightpac?.FirstOrDefault();
                }
                GetSetObjIBaseModel = objSwitchLightingModel;
                oldButtonActionBaseModel = objSwitchLightingModel.Copy();
                // "?." makes a null list compare as false, so both a null and an empty list show
                // the "no light packs" message.
                CanSwitchProfiles.Tag = (objSwitchLightingModel.AllLightpacs?.Count > 0) ? CanSwitchProfilesMessage.CanSwitchProfiles : CanSwitchProfilesMessage.CannotSwitchNoLightpacs;
                // The change handler and the on-board check need a selected light pack. The
                // Mapping is built only to run IsValid() on it.
                if (objSwitchLightingModel.SelectedLightpac != null)
                {
                    ((SwitchLightingModel)GetSetObjIBaseModel).PropertyChanged += SwitchLightingModel_PropertyChanged;
                    if (!new Mapping { MappingGroup = MappingGroup.Lighting_Group, LightpacGroup = objSwitchLightingModel.SelectedLightpac }.IsValid())
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_LAUNCH_PROGRAM").ToString().ToUpper()))
            {
                // A launch assignment is a program path when it ends in ".exe", ignoring case, and
                // a site address otherwise. Example: "tool.EXE" is treated as a program, and
                // "example.org" as a website.
                var objLaunchProgramsModel = new LaunchProgramsModel();
                if (assignment != string.Empty)
                {
                    if (assignment.ToLower().EndsWith(".exe"))
                    {
                        objLaunchProgramsModel.ProgramPath = assignment;
                        objLaunchProgramsModel.SelectedProgram = true;
                        objLaunchProgramsModel.SelectedWebsite = false;
                    }
                    else
                    {
                        objLaunchProgramsModel.SiteAddress = assignment;
                        objLaunchProgramsModel.SelectedProgram = false;
                        objLaunchProgramsModel.SelectedWebsite = true;
                    }
                }
                // The editor gets a fresh model that receives the four parsed properties one by
                // one, instead of being assigned the parsing model itself.
                GetSetObjIBaseModel = new LaunchProgramsModel();
                oldButtonActionBaseModel = new LaunchProgramsModel();
                ((LaunchProgramsModel)GetSetObjIBaseModel).ProgramPath = objLaunchProgramsModel.ProgramPath;
                ((LaunchProgramsModel)GetSetObjIBaseModel).SelectedProgram = objLaunchProgramsModel.SelectedProgram;
                ((LaunchProgramsModel)GetSetObjIBaseModel).SiteAddress = objLaunchProgramsModel.SiteAddress;
                ((LaunchProgramsModel)GetSetObjIBaseModel).SelectedWebsite = objLaunchProgramsModel.SelectedWebsite;
                // This assignment replaces the empty LaunchProgramsModel set a few lines above
                // with a Copy() of the parsed model.
                oldButtonActionBaseModel = objLaunchProgramsModel.Copy();
                // Launch-program assignments always show the on-board warning.
                InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper()))
            {
                var objMultimediaModel = new MultimediaModel();
                if (assignment != string.Empty)
                {
                    // Multimedia functions are matched by name using an invariant,
                    // case-insensitive comparison.
                    objMultimediaModel.SelectedFunction =
                        objMultimediaModel.MultimediaFunctions.Find(
                            a => a.Function.Equals(assignment, StringComparison.InvariantCultureIgnoreCase));
                }
                GetSetObjIBaseModel = objMultimediaModel;
                oldButtonActionBaseModel = objMultimediaModel.Copy();
                ((MultimediaModel)GetSetObjIBaseModel).PropertyChanged += MultimediaModel_PropertyChanged;

                var objMapping = new Mapping { MappingGroup = MappingGroup.Multimedia_Group };

                // Ids 0–9 map to a MultimediaAssignment. Any other Id leaves it at its initial
                // value before IsValid() is checked.
                if (objMultimediaModel.SelectedFunction.Id == 0)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Mute;
                else if (objMultimediaModel.SelectedFunction.Id == 1)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.PlayPause;
                else if (objMultimediaModel.SelectedFunction.Id == 2)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.PreviousTrack;
                else if (objMultimediaModel.SelectedFunction.Id == 3)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.NextTrack;
                else if (objMultimediaModel.SelectedFunction.Id == 4)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Stop;
                else if (objMultimediaModel.SelectedFunction.Id == 5)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.VolumeDown;
                else if (objMultimediaModel.SelectedFunction.Id == 6)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.VolumeUp;
                else if (objMultimediaModel.SelectedFunction.Id == 7)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.WWW;
                else if (objMultimediaModel.SelectedFunction.Id == 8)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.ScreenSnapshot;
                else if (objMultimediaModel.SelectedFunction.Id == 9)
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.UserApplications;
                // The on-board warning appears only when the multimedia mapping fails IsValid().
                if (!objMapping.IsValid())
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_8_CHARMS").ToString().ToUpper()))
            {
                var objWindows8CharmsModel = new Windows8CharmsModel();
                if (assignment != string.Empty)
                {
                    // Charms are matched by Name, ignoring case.
                    objWindows8CharmsModel.SelectedCharm = objWindows8CharmsModel.CharmsList.Find(a => a.Name.ToUpper() == assignment.ToUpper());
                }
                GetSetObjIBaseModel = objWindows8CharmsModel;
                oldButtonActionBaseModel = objWindows8CharmsModel.Copy();
                ((Windows8CharmsModel)GetSetObjIBaseModel).PropertyChanged += Window8CharmsModel_PropertyChanged;

                var objMapping = new Mapping { MappingGroup = MappingGroup.Windows8Charms_Group };

                // Ids 0–10, 12 and 13 map to a charm assignment. Any other Id, including 11,
                // leaves the assignment at its initial value.
                if (objWindows8CharmsModel.SelectedCharm.Id == 0)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Search;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 1)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Share;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 2)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Start;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 3)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Device;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 4)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Settings;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 5)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Accessibility;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 6)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Desktop;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 7)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Cortana;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 8)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.ZoomIn;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 9)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.ZoomOut;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 10)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.TaskView;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 12)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.ToggleTabletMode;
                else if (objWindows8CharmsModel.SelectedCharm.Id == 13)
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.WindowsMediaCenter;

                // As in the other branches, IsValid() on the temporary mapping decides whether the
                // on-board warning is shown.
                if (!objMapping.IsValid())
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_SHORTCUTS").ToString().ToUpper()))
            {
                var objWindowsShortcutsModel = new WindowsShortcutsModel();
                if (assignment != string.Empty)
                {
                    // Shortcuts are matched on the Shourtcut property, ignoring case.
                    objWindowsShortcutsModel.SelectedShortcut =
                        objWindowsShortcutsModel.ShortcutsList.Find(a => a.Shourtcut.ToUpper() == assignment.ToUpper());
                }
                GetSetObjIBaseModel = objWindowsShortcutsModel;
                oldButtonActionBaseModel = objWindowsShortcutsModel.Copy();
                ((WindowsShortcutsModel)GetSetObjIBaseModel).PropertyChanged += WindowShortcutsModel_PropertyChanged;

                var objMapping = new Mapping() { MappingGroup = MappingGroup.WindowsShortcuts_Group };
                // The Id is translated through an if/else chain that covers 1–14 and 19–25. Any
                // other Id leaves WindowsShortcutAssignment at its initial value.
                if (objWindowsShortcutsModel.SelectedShortcut.Id == 1)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.NotepadText;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 2)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.EmailText;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 25)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.ChangeLanguage;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 24)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.ChangeOverrideLanguage;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 23)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.SearchWeb;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 22)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.ShowHideLineNumbers;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 21)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.GoTo;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 20)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Replace;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 19)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Search;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 3)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Paste;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 4)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Copy;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 5)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Redo;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 6)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Undo;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 7)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Save;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 8)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Cut;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 9)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.SelectAll;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 10)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.New;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 11)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Open;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 12)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Close;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 13)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Print;
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 14)
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.PrintOptions;

                // Only the shortcut mapping's IsValid() result decides the warning for this
                // category.
                if (!objMapping.IsValid())
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DISABLE").ToString().ToUpper()))
            {
                // Disable has no assignment data. The model is stored together with its Copy().
                var objDisableModel = new DisableModel();
                GetSetObjIBaseModel = objDisableModel;
                oldButtonActionBaseModel = objDisableModel.Copy();
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_IXTELIN_HYPERSHIFT").ToString().ToUpper()))
            {
                // Hypershift has no assignment data either. Its branch also makes the
                // razerhypershift element visible, and no branch in this method collapses that
                // element again.
                var objHypershiftModel = new HypershiftModel();
                GetSetObjIBaseModel = objHypershiftModel;
                oldButtonActionBaseModel = objHypershiftModel.Copy();
                razerhypershift.Visibility = Visibility.Visible;
            }
            else
            {
                // An unrecognized category gets two separate, newly constructed DefaultModel
                // instances, with no handler attached.
                GetSetObjIBaseModel = new DefaultModel();
                oldButtonActionBaseModel = new DefaultModel();
            }


        }
        #endregion Private

        #endregion Methods
    }
}
