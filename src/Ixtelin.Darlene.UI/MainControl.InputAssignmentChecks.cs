/*
 * Handles a press on a button in the mapping list and drives the assignment editor from that
 * choice. The press handler first checks for unsaved edits. Otherwise it makes the pressed button
 * the single focused one, highlights its current function, shows or hides the action panel, and
 * packs the assignment details into a pipe-separated string for DisplayUI. CheckInputAssignments
 * sets whether Save and Cancel are enabled from the editor type and the model's content. It also
 * subscribes the property-changed handlers that re-run that decision as the user edits.
 * RemoveHooks detaches the global keyboard hook handlers and disposes the hook.
 */
using Ixtelin.Synapse3.ButtonAssignment;
using MouseFunction = Ixtelin.Synapse3.ButtonAssignment.MouseFunction;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Model = Ixtelin.Synapse3.Model;
using Common = Ixtelin.Synapse3.Common;
using Advanced = Ixtelin.Synapse3.Advanced;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl
    {
        /// <summary>
        /// PreviewMouseDown tunnels, so this runs before the list handles the press. The sender is
        /// cast to ListBoxItem, so the handler must be attached to item containers, not to the
        /// ListBox itself.
        /// </summary>
        private void listBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // IsButtonAssignmentValueChanged compares the model being edited with the snapshot
            // taken when editing began. If they differ, the save prompt is shown and the pressed
            // button is not loaded, so the pending edits stay in the editor.
            if (Ixtelin.Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                ShowSaveRemappedWindow();
            }
            else
            {
                // Clears the previous function selection first. The loop below sets it again only
                // when a function name matches the button's assignment, so a button with no match
                // ends with nothing selected.
                ButtonAssignmentFunctions.SelectedItem = null;
                // A null DataContext casts to a null ButtonModel and is handled by the check
                // below. A DataContext of any other type makes the cast throw.
                ButtonModel objButtonModel = (ButtonModel)((System.Windows.Controls.ListBoxItem)sender).DataContext;

                if (objButtonModel != null)
                {
                    // Records the pressed button's key in the shared application setting before
                    // any of the UI below is rebuilt.
                    ApplicationSetting._instance.ButtonAction = objButtonModel.ButtonKey;
                    // Clears IsFocused on every button in every group of the selected profile, so
                    // that after the next line exactly one button is focused.
                    foreach (ButtonGroup objButtonGroup in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                    {
                        objButtonGroup.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                    }
                    objButtonModel.IsFocused = true;
                    // Remembers this button so other code in the class can refer back to the last
                    // button chosen.
                    lastSelectedButtonModel = objButtonModel;
                    // Takes the name of the first group whose ButtonList contains this button. If
                    // no group contains it, FirstOrDefault yields null and the ToString call
                    // throws, so the button must belong to one of the profile's groups.
                    string selectedGroupName = objDarleneVM.SelectedProfile.GetSetButtonGroup.Where(a => a.ButtonList.Contains(objButtonModel)).Select(a => a.GroupName).FirstOrDefault<string>().ToString();
                    // Spaces are stripped before comparing with the enum name, so a group named
                    // "Top View" matches TopView. On a match the plugin area switches to the
                    // top-view control and its bindings are refreshed. Other groups leave the
                    // plugin content and the IsTopViewActive flag as they were.
                    if (selectedGroupName.Replace(" ", string.Empty) == UtilityFunctions.MambaDeviceView.TopView.ToString())
                    {
                        PluginViewContent.Content = objDarleneTopViewControl;
                        objDarleneTopViewControl.AssignmentBinding();
                        ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.SelectedProfile.IsTopViewActive = true;
                    }
                    // The function list shown for editing comes from the pressed button itself, so
                    // each button can offer its own set of functions.
                    ButtonAssignmentFunctions.ItemsSource = objButtonModel.FunctionList;


                    // Chooses the function name to highlight. A mouse assignment, or a sensitivity
                    // or switch-profile assignment that is not mapped, highlights the default
                    // function; anything else highlights its own assignment name. The mouse test
                    // is an exact match against the upper-cased resource, while the other two
                    // ignore case. The mouse and default resources are dereferenced without a null
                    // check, so both must exist.
                    string strAssignment = "";
                    if ((objButtonModel.Assignment == System.Windows.Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper())
                        || (objButtonModel.Assignment.Equals(System.Windows.Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString(), StringComparison.InvariantCultureIgnoreCase) && !objButtonModel.IsMapped)
                        || (objButtonModel.Assignment.Equals(System.Windows.Application.Current.TryFindResource("Function_SWITCH_PROFILE")?.ToString(), StringComparison.InvariantCultureIgnoreCase) && !objButtonModel.IsMapped))
                    {
                        strAssignment = System.Windows.Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
                    }
                    else
                    {
                        strAssignment = objButtonModel.Assignment;
                    }

                    // Names are compared exactly and case-sensitively. Each function's IsSelected
                    // is rewritten, so the previous button's highlight does not linger. If several
                    // names match, the last one becomes SelectedItem.
                    foreach (AssignmentFunctions function in objButtonModel.FunctionList)
                    {
                        if (function.FunctionName == strAssignment)
                        {
                            function.IsSelected = true;
                            ButtonAssignmentFunctions.SelectedItem = function;
                        }
                        else
                        {
                            function.IsSelected = false;
                        }
                    }


                    // Compares the value with the "LeftClick" entry of OthersDictionary, ignoring
                    // spaces on both sides; First throws if that key is missing. A left-click
                    // assignment that CanAssignLeftClick refuses hides the action panel. Every
                    // other case shows it and then fills it in.
                    if (objButtonModel.AssignmentValue.Replace(" ", "") == (from x in ApplicationSetting.GetApplicationSettingInstance().OthersDictionary where x.Key == "LeftClick" select x).First().Value.Replace(" ", "") && !CanAssignLeftClick())
                    {
                        // The flag is flipped and ShowHideButtonMapping is called only when
                        // visibility actually changes. Pressing several buttons in a row therefore
                        // does not redo the panel layout each time.
                        if (((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible)
                        {
                            ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = false;
                            UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227.0);
                        }
                    }
                    else
                    {
                        if (!((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible)
                        {
                            ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = true;
                            UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, true, ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((Advanced.ViewModel.DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227.0);
                        }                        
                        // A button with no assignment model skips all the packing below and passes
                        // its raw assignment and value to DisplayUI.
                        if (objButtonModel.ButtonAssignmentModel != null)
                        {
                            // The on-the-fly panel is shown only for a sensitivity model whose
                            // value equals the localized Sensitivity type, compared
                            // case-sensitively. It is hidden for every other model type or value.
                            if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && objButtonModel.AssignmentValue == Common.UtilityFunctions.GetLocalizedValue(Common.SensitivityAssignmentType.Sensitivity))
                            {
                                onthefly.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                onthefly.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            // For a sensitivity model of the localized Mouse type (compared
                            // case-insensitively), the stage settings are appended to the value.
                            // For example, value V with XY disabled, X 800 and Y 1600 becomes
                            // "V|False|800|1600".
                            if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && objButtonModel.AssignmentValue.ToUpper() == Common.UtilityFunctions.GetLocalizedValue(Common.SensitivityAssignmentType.Mouse).ToUpper())
                            {
                                string buttonActionValue = objButtonModel.AssignmentValue;
                                buttonActionValue = buttonActionValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.IsXYSensitivityEnabled.ToString();
                                buttonActionValue = buttonActionValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.XValue.ToString();
                                buttonActionValue = buttonActionValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.YValue.ToString();

                                DisplayUI(objButtonModel.Assignment, buttonActionValue);
                            }
                            else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                            {
                                // A macro assignment becomes value, playback option id, playback
                                // option and repeat count joined by "|". SelectedPlybackOption
                                // must be set, or the member access throws.
                                string buttonActionValue = objButtonModel.AssignmentValue;
                                buttonActionValue = buttonActionValue + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).SelectedPlybackOption.Id;
                                buttonActionValue = buttonActionValue + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).SelectedPlybackOption.Option;
                                buttonActionValue = buttonActionValue + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).RepeatCount.ToString();

                                DisplayUI(objButtonModel.Assignment, buttonActionValue);
                            }
                            else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                            {
                                // A switch-profile assignment has its display string built
                                // entirely by the SwitchProfile helper from the button model.
                                string buttonActionValue = Ixtelin.Synapse3.SwitchProfile.SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(objButtonModel);
                                DisplayUI(objButtonModel.Assignment, buttonActionValue);
                            }
                            else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                            {
                                // An inter-device assignment starts as
                                // "productId|editionId|option". The fields that follow depend on
                                // which of three localized option names matches. An option
                                // matching none of them keeps just these three fields.
                                string buttonActionValue = ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device.Product_ID.ToString();
                                buttonActionValue = buttonActionValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device.Edition_ID.ToString();
                                buttonActionValue = buttonActionValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option;
                                // The sensitivity option appends the assignment value. For the
                                // localized Mouse type it then adds the XY flag, X and Y from the
                                // model's own sensitivity model, in the same order as a direct
                                // sensitivity assignment.
                                if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option == System.Windows.Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                                {
                                    buttonActionValue = buttonActionValue + "|" + objButtonModel.AssignmentValue;
                                    if (objButtonModel.AssignmentValue.ToUpper() == Common.UtilityFunctions.GetLocalizedValue(Common.SensitivityAssignmentType.Mouse).ToUpper())
                                    {
                                        buttonActionValue = buttonActionValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString();
                                        buttonActionValue = buttonActionValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.XValue.ToString();
                                        buttonActionValue = buttonActionValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.YValue.ToString();
                                    }
                                }
                                else if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option == System.Windows.Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                                {
                                    // Next, previous, first and last keymap actions append
                                    // "|KEYMAPNAVIGATION|" and the assignment value. GO_TO_KEYMAP
                                    // appends "|SWITCHKEYMAP|" and the keymap id. Any other action
                                    // adds nothing.
                                    var eProfileAssignment = ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfileAction;
                                    switch (eProfileAssignment)
                                    {
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_NEXT_KEYMAP:
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_PREVIOUS_KEYMAP:
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_FIRST_KEYMAP:
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_LAST_KEYMAP:
                                            {
                                                {
                                                    buttonActionValue = buttonActionValue + "|KEYMAPNAVIGATION|" + objButtonModel.AssignmentValue;
                                                }
                                                break;
                                            }
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_KEYMAP:
                                            {
                                                // A lighting pack counts as chosen only when it is
                                                // non-null and its Guid is not Guid.Empty. Only then
                                                // is its Guid added as a further "|"-separated field
                                                // after the keymap id.
                                                if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty)
                                                {
                                                    buttonActionValue = buttonActionValue + "|SWITCHKEYMAP|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                                }
                                                else
                                                {
                                                    buttonActionValue = buttonActionValue + "|SWITCHKEYMAP|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id;
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                else if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option == System.Windows.Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                                {
                                    // Mirrors the keymap branch for profiles. Next, previous,
                                    // first and last append "|PROFILENAVIGATION|" and the
                                    // assignment value. GO_TO_PROFILE appends "|SWITCHPROFILE|"
                                    // and the ProfileId, plus the lighting pack Guid under the
                                    // same non-empty test.
                                    var eProfileAssignment = ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfileAction;
                                    switch (eProfileAssignment)
                                    {
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_NEXT:
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_PREVIOUS:
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_FIRST:
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_LAST:
                                            {
                                                {
                                                    buttonActionValue = buttonActionValue + "|PROFILENAVIGATION|" + objButtonModel.AssignmentValue;
                                                }
                                                break;
                                            }
                                        case Common.InterDevice_ProfileNavigationAssignment.GO_TO_PROFILE:
                                            {
                                                if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty)
                                                {
                                                    buttonActionValue = buttonActionValue + "|SWITCHPROFILE|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid;                                                    
                                                }
                                                else
                                                {
                                                    buttonActionValue = buttonActionValue + "|SWITCHPROFILE|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfile.ProfileId;
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }

                                // Whatever fields the option branches added, the inter-device
                                // result is passed to DisplayUI under the button's own assignment
                                // name.
                                DisplayUI(objButtonModel.Assignment, buttonActionValue);
                            }
                            else if ((objButtonModel.Assignment.Equals(System.Windows.Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString(), StringComparison.InvariantCultureIgnoreCase) || objButtonModel.Assignment.Equals(System.Windows.Application.Current.TryFindResource("Function_SWITCH_PROFILE")?.ToString(), StringComparison.InvariantCultureIgnoreCase)) && !objButtonModel.IsMapped)
                            {
                                // An unmapped sensitivity or switch-profile assignment is
                                // displayed under the upper-cased mouse assignment type with its
                                // raw value. This matches the earlier step that highlights the
                                // default function for these cases.
                                DisplayUI(System.Windows.Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper(), objButtonModel.AssignmentValue);
                            }
                            else
                            {
                                DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                            }
                        }
                        else
                        {
                            DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Decides whether Save and Cancel are enabled once an editor is shown. An empty assignment
        /// means nothing is stored yet; most editors then enable only if their model has something
        /// to choose from. The first branch tests with "is", so subclasses match; later branches
        /// compare exact types. Each cast assumes GetSetObjIBaseModel is the model that belongs to
        /// the editor, and a mismatch throws.
        /// </summary>
        private void CheckInputAssignments(BtnAssignmentScreenInterface ObjInterface, string assignment)
        {
            // Both configure links are hidden up front. Only the macro and lighting branches show
            // them again, so a link never stays visible after switching to another editor.
            configureLightpacs.Visibility = System.Windows.Visibility.Collapsed;
            configureMacros.Visibility = System.Windows.Visibility.Collapsed;

            // Default, hypershift and disable editors need no further input, so Save and Cancel
            // are always enabled for them.
            if ((ObjInterface is DefaultButtonAssignment) || (ObjInterface is HypershiftControl) || (ObjInterface is DisableControl))
            {
                EnableCancelSaveButton();
            }
            else if (ObjInterface is MouseFunction)
            {
                // With no stored assignment, an empty Functions list leaves nothing to save. For
                // example, a count of 0 disables the buttons and any other count enables them.
                if (assignment == string.Empty)
                {
                    if (((Model.MouseFunctionModel)GetSetObjIBaseModel).Functions.Count == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is SensitivityType)
            {
                ((SensitivityType)ObjInterface).GetMouseDPIModel.PropertyChanged += GetMouseDPIModel_PropertyChanged;
                // The DPI handler is added on every pass through this branch. It only ever sets
                // both buttons enabled, so repeated subscriptions give the same result as one.
                if (assignment == string.Empty)
                {
                    if (((Model.SensitivityModel)GetSetObjIBaseModel).SensitivityTypes.Count == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is MultiMedia)
            {
                // Multimedia, charms and shortcut editors follow the same rule as the mouse
                // editor, each checked against its own model list.
                if (assignment == string.Empty)
                {
                    if (((Model.MultimediaModel)GetSetObjIBaseModel).MultimediaFunctions.Count == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is Windows8Charms)
            {
                if (assignment == string.Empty)
                {
                    if (((Model.Windows8CharmsModel)GetSetObjIBaseModel).CharmsList.Count == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is WindowsShortCuts)
            {
                if (assignment == string.Empty)
                {
                    if (((Model.WindowsShortcutsModel)GetSetObjIBaseModel).ShortcutsList.Count == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(KeyboardFunction))
            {
                // The keyboard editor has no list to check, so an empty assignment always
                // disables. The steps that follow move keyboard focus into the editor.
                if (assignment == string.Empty)
                {
                    DisableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
                // Focus passes through the editor and its SetFocus and then settles on the key
                // code control, because the last Keyboard.Focus call wins. It is also registered
                // as the focused element in the editor's StackPanel, so it regains focus when that
                // scope is re-entered.
                Keyboard.Focus((KeyboardFunction)ButtonAssignmentContent.Content);

                ((KeyboardFunction)ButtonAssignmentContent.Content).SetFocus();
                Keyboard.Focus(GetKeyCodeControl());
                // Requires the first ContentPresenter under ButtonAssignmentContent to hold a
                // KeyboardFunction whose Content is a StackPanel; otherwise a cast throws.
                StackPanel sp = (StackPanel)((KeyboardFunction)UtilityFunctions.FindVisualChild<ContentPresenter>(ButtonAssignmentContent).Content).Content;

                FocusManager.SetFocusedElement(sp, GetKeyCodeControl());
                // UpdateLayout forces the group containers to be generated, so ContainerFromItem
                // can return them in the loop below.
                ButtonAssignmentList.UpdateLayout();
                // Walks every button of every group. Each button whose assignment is the
                // keyboard-key type takes focus in turn, so when several qualify the last one
                // visited keeps it.
                foreach (ButtonGroup objGroup in ButtonAssignmentList.Items)
                {
                    var listView = UtilityFunctions.FindVisualChild<ListBox>(ButtonAssignmentList.ItemContainerGenerator.ContainerFromItem(objGroup) as ListBoxItem);
                    foreach (ButtonModel objBtnModel in listView.Items)
                    {
                        ListBoxItem item = listView.ItemContainerGenerator.ContainerFromItem(objBtnModel) as ListBoxItem;
                        if (((ButtonModel)item.Content).Assignment == UtilityFunctions.GetStringValue(UtilityFunctions.AssignmentType.KeyboardKey))
                        {
                            item.Focus();
                            Keyboard.Focus(item);
                            FocusManager.SetFocusedElement(listView, item);
                        }
                    }
                }
            }
            else if (ObjInterface.GetType() == typeof(AssignMacro))
            {
                // The macro editor reveals its configure link. With no stored assignment it
                // enables only when at least one macro is available.
                configureMacros.Visibility = System.Windows.Visibility.Visible;
                if (assignment == string.Empty)
                {
                    if (((Model.MacrosConfigrationModel)GetSetObjIBaseModel).AvailableMacros.Count == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(SwitchProfile))
            {
                if (assignment == string.Empty)
                {
                    // With no stored assignment, the buttons are disabled when there are no
                    // profiles or when SelectedProfileAction has the integer value -1.
                    if (((Model.SwitchProfileModel)GetSetObjIBaseModel).AllProfiles.Count == 0 || (int)((Model.SwitchProfileModel)GetSetObjIBaseModel).SelectedProfileAction == -1)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(SwitchLighting))
            {
                // The lighting editor reveals its configure link. A null AllLightpacs counts as
                // zero through "?? 0", so a missing list disables just like an empty one.
                configureLightpacs.Visibility = System.Windows.Visibility.Visible;
                if (assignment == string.Empty)
                {
                    if ((((Model.SwitchLightingModel)GetSetObjIBaseModel).AllLightpacs?.Count ?? 0) == 0)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(InterDevice))
            {
                if (assignment == string.Empty)
                {
                    // Uses the same rule as switch profile: no connected devices, or a
                    // SelectedProfileAction whose integer value is -1, disables when nothing is
                    // stored.
                    if (((Model.InterdeviceModel)GetSetObjIBaseModel).ConnectedDevices.Count == 0 || (int)((Model.InterdeviceModel)GetSetObjIBaseModel).SelectedProfileAction == -1)
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(LaunchProgram))
            {
                // Both branches subscribe, so later edits to the path or site re-evaluate the
                // buttons. An empty assignment starts disabled until such an edit enables them.
                if (assignment == string.Empty)
                {
                    ((Model.LaunchProgramsModel)GetSetObjIBaseModel).PropertyChanged += LaunchProgramsModel_PropertyChanged;
                    DisableCancelSaveButton();
                }
                else
                {
                    ((Model.LaunchProgramsModel)GetSetObjIBaseModel).PropertyChanged += LaunchProgramsModel_PropertyChanged;
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(TextFunction))
            {
                // Same pattern as launch program: both branches subscribe, and an empty assignment
                // starts disabled until the text changes.
                if (assignment == string.Empty)
                {
                    ((Model.TextFunctionModel)GetSetObjIBaseModel).PropertyChanged += TextFunction_PropertyChanged;
                    DisableCancelSaveButton();
                }
                else
                {
                    ((Model.TextFunctionModel)GetSetObjIBaseModel).PropertyChanged += TextFunction_PropertyChanged;
                    EnableCancelSaveButton();
                }
            }
            else
            {
                // Any editor type not recognised above leaves Save and Cancel disabled.
                DisableCancelSaveButton();
            }
        }

        /// <summary>
        /// Only changes to X, Y or ThumbText enable the two buttons, set directly rather than
        /// through EnableCancelSaveButton. This handler never disables them.
        /// </summary>
        private void GetMouseDPIModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "X" || e.PropertyName == "Y" || e.PropertyName == "ThumbText")
            {
                btnSave.IsEnabled = btnButtonAssignmentCancel.IsEnabled = true;
            }
        }

        /// <summary>
        /// Re-evaluated on every property change of the text model. Non-empty text enables the
        /// buttons; null or empty text disables them.
        /// </summary>
        private void TextFunction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(((Model.TextFunctionModel)sender)?.TextValue))
            {
                EnableCancelSaveButton();
            }
            else
            {
                DisableCancelSaveButton();
            }
        }

        /// <summary>
        /// Enables only for a complete choice: program mode with a path, or website mode with an
        /// address. For example, SelectedProgram true with an empty ProgramPath and SelectedWebsite
        /// false disables.
        /// </summary>
        private void LaunchProgramsModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ((!string.IsNullOrEmpty(((Model.LaunchProgramsModel)sender)?.ProgramPath) && ((Model.LaunchProgramsModel)sender).SelectedProgram) ||
                (((Model.LaunchProgramsModel)sender).SelectedWebsite && !string.IsNullOrEmpty(((Model.LaunchProgramsModel)sender)?.SiteAddress)))
            {
                EnableCancelSaveButton();
            }
            else
            {
                DisableCancelSaveButton();
            }
        }

        /// <summary>
        /// A null hook means nothing to release. Otherwise both key handlers are detached before
        /// Dispose, so neither runs during or after disposal.
        /// </summary>
        private void RemoveHooks()
        {
            if (globalHook != null)
            {
                globalHook.KeyDownExt -= GlobalHook_KeyDownExt;
                globalHook.KeyUpExt -= GlobalHook_KeyUpExt;
                globalHook.Dispose();
            }
        }
    }
}
