/*
 * When Cancel is clicked, puts the Button editor back to the stored assignment of the focused
 * button, and handles the Save button and the unsaved-changes popup. Cancel looks through the
 * selected profile's button groups for a focused button, resets the selection flags of its
 * assignment functions, and turns its assignment model into a pipe-separated value string. It then
 * hands that string and the assignment name to DisplayUI and calls DisableCancelSaveButton. The
 * popup's Don't Save button rebuilds getSetObjIBaseModel from oldButtonActionBaseModel, and both
 * Save buttons await the same SaveNewAssignments call.
 */
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.BatteryIndicator;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.SwitchProfile;
using Ixtelin.Synapse3.SaveRemappedButton;
using Ixtelin.Synapse3.ProfileControl;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Markup;
using Ixtelin.Synapse3.TurboMode;
using System.Windows.Automation.Peers;
using System.Windows.Media.Effects;
using Unity;
using System.Windows.Automation;
using Ixtelin.Synapse3.SensitivityPollingControl;

namespace Ixtelin.Darlene.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, Synapse3.Common.IMacro
    {
        #region Button editor Cancel and SaveButton

        /// <summary>
        /// To cancel changes in Button editor if any new actions were assigned to the buttons.
        /// </summary>
        private void btnButtonAssignmentCancel_Click(object sender, RoutedEventArgs e)
        {
            // RemoveHooks runs before the focused button is looked up, so it still runs when no
            // button is focused and the rest of the handler does nothing.
            RemoveHooks();
            ButtonModel buttonModel = null;
            // The search stops at the first group that has a focused button and takes the first
            // focused button in that group; if none is focused, buttonModel stays null and the
            // editor is left as it is.
            foreach (ButtonGroup info in objDarleneVM.SelectedProfile.GetSetButtonGroup)
            {
                buttonModel = info.ButtonList.Where(obj => obj.IsFocused == true).FirstOrDefault();
                if (buttonModel != null)
                    break;
            }

            if (buttonModel != null)
            {
                // Missing turbo models for keyboard and mouse are replaced with new TurboModeModel
                // instances, so after Cancel the focused button never has null turbo settings.
                if (buttonModel.TurboModeKeyboard == null)
                {
                    buttonModel.TurboModeKeyboard = new TurboModeModel();
                }

                if (buttonModel.TurboModeMouse == null)
                {
                    buttonModel.TurboModeMouse = new TurboModeModel();
                }

                // The list is bound to the button's own FunctionList, so the loop below goes
                // through those same function objects through Items.
                ButtonAssignmentFunctions.ItemsSource = buttonModel.FunctionList;

                foreach (AssignmentFunctions function in ButtonAssignmentFunctions.Items)
                {
                    // A case-insensitive name match selects the function. A mouse assignment
                    // instead selects the entry whose name matches the DEFAULT resource, with
                    // spaces and case ignored. If more than one entry matches, SelectedItem ends
                    // on the last one.
                    if (function.FunctionName.ToUpper() == buttonModel.Assignment.ToUpper())
                    {
                        function.IsSelected = true;
                        ButtonAssignmentFunctions.SelectedItem = function;
                    }
                    else if ((buttonModel.Assignment.ToUpper() == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper()) &&
                             (function.FunctionName.Replace(" ", "").ToUpper() == Application.Current.TryFindResource("DEFAULT").ToString().Replace(" ", "").ToUpper()))
                    {
                        function.IsSelected = true;
                        ButtonAssignmentFunctions.SelectedItem = function;
                    }
                    else
                    {
                        function.IsSelected = false;
                    }
                }

                string funName = "";

                // Unlike the loop above, this comparison is case-sensitive and uses the uppercased
                // mouse resource. An unmapped DISABLE or DEFAULT assignment is also treated as the
                // default function.
                if ((buttonModel.Assignment == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper())
                    || (buttonModel.Assignment == UtilityFunctions.GetLocalizedValue(AssignmentType.DISABLE) && !buttonModel.IsMapped)
                    || (buttonModel.Assignment == UtilityFunctions.GetLocalizedValue(AssignmentType.DEFAULT) && !buttonModel.IsMapped))
                {
                    // The uppercased Function_DEFAULT resource becomes the function name that the
                    // exact-match pass below looks for.
                    funName = Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
                }
                else
                {
                    funName = buttonModel.Assignment;
                }

                // This second pass goes over the same FunctionList objects with an exact match on
                // funName, so its IsSelected flags replace those set by the first loop.
                // SelectedItem keeps the value the first loop gave it.
                foreach (AssignmentFunctions mouseFunctionName in buttonModel.FunctionList)
                {
                    if (mouseFunctionName.FunctionName == funName)
                    {
                        mouseFunctionName.IsSelected = true;
                    }
                    else
                    {
                        mouseFunctionName.IsSelected = false;
                    }
                }

                // When there is no assignment model, the raw Assignment and AssignmentValue go
                // straight to DisplayUI (see the else branch at the end).
                if (buttonModel.ButtonAssignmentModel != null)
                {
                    // The on-the-fly panel is shown only for a sensitivity assignment set to cycle
                    // forward; every other case hides it.
                    if (buttonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) &&
                        buttonModel.AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CYCLE_FORWARD))
                    {
                        onthefly.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        onthefly.Visibility = Visibility.Collapsed;
                    }

                    // For a specific sensitivity stage the value becomes
                    // AssignmentValue|IsXYSensitivityEnabled|XValue|YValue; for example, with XY
                    // enabled, X 800 and Y 1600 it ends in "|True|800|1600".
                    if (buttonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) &&
                        buttonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SPECIFIC).ToUpper())
                    {
                        string value = buttonModel.AssignmentValue;
                        value += "|" + ((SensitivityModel)buttonModel.ButtonAssignmentModel).Stage.IsXYSensitivityEnabled;
                        value += "|" + ((SensitivityModel)buttonModel.ButtonAssignmentModel).Stage.XValue;
                        value += "|" + ((SensitivityModel)buttonModel.ButtonAssignmentModel).Stage.YValue;
                        DisplayUI(buttonModel.Assignment, value);
                    }
                    else if (buttonModel.ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                    {
                        // A macro value carries the playback option's Id and Option and the repeat
                        // count; for example, with Id 2 and repeat count 5, the value is
                        // AssignmentValue|2|Option|5.
                        string value = buttonModel.AssignmentValue;
                        value = value + "|" + ((MacrosConfigrationModel)buttonModel.ButtonAssignmentModel).SelectedPlybackOption.Id;
                        value = value + "|" + ((MacrosConfigrationModel)buttonModel.ButtonAssignmentModel).SelectedPlybackOption.Option;
                        value = value + "|" + ((MacrosConfigrationModel)buttonModel.ButtonAssignmentModel).RepeatCount;
                        DisplayUI(buttonModel.Assignment, value);
                    }
                    else if (buttonModel.ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                    {
                        // For a switch-profile assignment, the whole value string is built by
                        // SwitchProfileHelper from the button model.
                        string value = SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(buttonModel);
                        DisplayUI(buttonModel.Assignment, value);
                    }
                    else if (buttonModel.ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                    {
                        // An inter-device value always starts with ProductID|EditionID|Option. The
                        // branches below may add a tail, depending on which localized option
                        // resource the Option equals.
                        string value = ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedDevice.Device.Product_ID.ToString();
                        value += "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedDevice.Device.Edition_ID.ToString();
                        value += "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option;
                        if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                        {
                            // For the sensitivity option, AssignmentValue is added, followed by
                            // the stage's XY flag, X and Y when the value is a specific stage.
                            value += "|" + buttonModel.AssignmentValue;
                            if (buttonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SPECIFIC).ToUpper())
                            {
                                value += "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled;
                                value += "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.XValue;
                                value += "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.YValue;
                            }
                        }
                        else if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                        {
                            // Navigation actions add the KEYMAPNAVIGATION tag and AssignmentValue.
                            // SWITCH_KEY_MAPPING_PROFILE adds the SWITCHKEYMAP tag and the keymap
                            // id, plus the light pac Guid only when it is present and not
                            // Guid.Empty. Any other action adds nothing.
                            InterDevice_ProfileNavigationAssignment SelectedKeymapNavigation = ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfileAction;
                            switch (SelectedKeymapNavigation)
                            {
                                //handle navigation functions for keymap
                                case InterDevice_ProfileNavigationAssignment.NEXT_KEY_MAPPING_PROFILE:
                                case InterDevice_ProfileNavigationAssignment.PREV_KEY_MAPPING_PROFILE:
                                case InterDevice_ProfileNavigationAssignment.DONT_SWITCH_KEY_MAPPING_PROFILE:
                                case InterDevice_ProfileNavigationAssignment.SPECIFIC_KEY_MAPPING_PROFILE:
                                    value += "|KEYMAPNAVIGATION|" + buttonModel.AssignmentValue;
                                    break;
                                //handle Switch keymap functions
                                case InterDevice_ProfileNavigationAssignment.SWITCH_KEY_MAPPING_PROFILE:
                                    if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty)
                                        value += "|SWITCHKEYMAP|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                    else
                                        value += "|SWITCHKEYMAP|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                        {
                            // Profile switching has the same shape as the keymap case: navigation
                            // actions add PROFILENAVIGATION with AssignmentValue, and
                            // SWITCH_PROFILE adds the profile id and, when set, the light pac
                            // Guid.
                            InterDevice_ProfileNavigationAssignment profileNavigation = ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfileAction;
                            switch (profileNavigation)
                            {
                                case InterDevice_ProfileNavigationAssignment.NEXT_PROFILE:
                                case InterDevice_ProfileNavigationAssignment.PREVIOUS_PROFILE:
                                case InterDevice_ProfileNavigationAssignment.DONT_SWITCH_PROFILE:
                                case InterDevice_ProfileNavigationAssignment.SPECIFIC_PROFILE:
                                    value += "|PROFILENAVIGATION|" + buttonModel.AssignmentValue;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.SWITCH_PROFILE:
                                    if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty)
                                        value += "|SWITCHPROFILE|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                    else
                                        value += "|SWITCHPROFILE|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfile.ProfileId;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // DisplayUI is also called when the option matches none of the three
                        // resources; the value then holds only the three leading fields.
                        DisplayUI(buttonModel.Assignment, value);
                    }
                    else
                    {
                        // For models of other types, an unmapped DISABLE or DEFAULT assignment is
                        // shown as the uppercased mouse assignment type, which matches how funName
                        // was chosen above.
                        if ((buttonModel.Assignment == UtilityFunctions.GetLocalizedValue(AssignmentType.DISABLE)
                            || buttonModel.Assignment == UtilityFunctions.GetLocalizedValue(AssignmentType.DEFAULT)) && !buttonModel.IsMapped)
                        {
                            DisplayUI(Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper(), buttonModel.AssignmentValue);
                        }
                        else
                        {
                            DisplayUI(buttonModel.Assignment, buttonModel.AssignmentValue);
                        }
                    }
                }
                else
                {
                    DisplayUI(buttonModel.Assignment, buttonModel.AssignmentValue);
                }
                // Once the stored assignment is shown again, the Cancel and Save buttons are
                // disabled through DisableCancelSaveButton.
                DisableCancelSaveButton();
            }
        }
        #endregion

        #region Events corresponding to the unsaved changes

        private void btnPopupReturn_Click(object sender, RoutedEventArgs e)
        {
            // Return only closes the popup; the pending edits stay in place and the Cancel and
            // Save buttons are left as they are.
            popButtonAssignmentDirtyChanges.IsOpen = false;
        }

        private void btnPopupDontSave_Click(object sender, RoutedEventArgs e)
        {
            // Don't Save closes the popup and gives up the edits: getSetObjIBaseModel is assigned
            // the result of oldButtonActionBaseModel.Copy(), not the oldButtonActionBaseModel
            // reference.
            popButtonAssignmentDirtyChanges.IsOpen = false;
            getSetObjIBaseModel = oldButtonActionBaseModel.Copy();
            // With the edits dropped, the Cancel and Save buttons are disabled just as after
            // Cancel.
            DisableCancelSaveButton();
        }

        private async void btnPopupSave_Click(object sender, RoutedEventArgs e)
        {
            // The popup's Save goes through the same SaveNewAssignments call as the main Save
            // button; this handler does not close the popup itself.
            await SaveNewAssignments();
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The main Save button awaits SaveNewAssignments; the handler is async void because
            // WPF click handlers must return void.
            await SaveNewAssignments();
        }
        #endregion
    }
}
