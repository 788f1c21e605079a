/*
 * Shows the editor screen for the focused button's assignment type, wires the turbo-mode controls
 * to it, and keeps the Save and Cancel buttons in step with the user's edits. When an item in the
 * assignment sub-list is selected, the handler finds the focused button in the selected profile.
 * It rebuilds a pipe-separated assignment string from that button's stored model and passes it,
 * with a screen type, to DisplayUI. DisplayUI asks ButtonAssignmentFactory for the screen, fills
 * it, and for keyboard or mouse screens copies the button's turbo settings into local models bound
 * to TurboModeControl. Slider, text, checkbox and key-up events all go to chkEnableTurbo_Checked,
 * which decides again whether Save and Cancel may be enabled.
 */
namespace Ixtelin.Darlene.UI {
    using Contract.MacroLib;
    using Gma.System.MouseKeyHook;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.ButtonAssignment;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.SwitchProfile;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro {

        #region Display UI and Close
        /// <summary>
        /// Displays the user interface.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="assignment">The assignment.</param>
        private void DisplayUI(string type, string assignment) {
            // Both branches below replace this value, so screenType holds a factory key before the
            // factory call.
            String screenType = "";

            // The mouse assignment type opens the default function screen. The resource text is
            // upper-cased before the comparison, so a caller's type matches only if it is passed
            // in upper case.
            if (type == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper()) {
                screenType = Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
            }
            else {
                // Any other type is used unchanged as the factory key and, further down, as the
                // value compared with the button's assigned type.
                screenType = type;
            }
            // The hypershift panel is hidden each time a screen is shown.
            razerhypershift.Visibility = Visibility.Collapsed;
            // RemoveHooks runs before the keyboard branch below can assign a fresh globalHook and
            // subscribe to it.
            RemoveHooks();

            // The factory result decides everything that follows. For a type the factory does not
            // handle, it is null.
            BtnAssignmentScreenInterface objBtnAssignmentScreenInterface = ButtonAssignmentFactory.CreateandReturnObj(screenType);

            // The screen is hosted first, and then UpdateAssignmentUI fills it from the same
            // screenType and assignment string.
            if (objBtnAssignmentScreenInterface != null) {
                ButtonAssignmentContent.Content = objBtnAssignmentScreenInterface;
                UpdateAssignmentUI(screenType, assignment);
            }
            else {
                // An empty string clears the host, so no stale screen stays visible.
                ButtonAssignmentContent.Content = "";
            }
            // The checks, turbo wiring and Save/Cancel state below run only when a screen was
            // created.
            if (objBtnAssignmentScreenInterface != null) {
                CheckInputAssignments(objBtnAssignmentScreenInterface, assignment);

                // objButton starts as a new model so that it is set even when GetSetButtonGroup
                // has no groups.
                var objButton = new ButtonModel();
                string assignedType;
                // Groups are scanned in order, and the loop breaks at the first group that has a
                // focused button.
                foreach (var item in objDarleneVM.SelectedProfile.GetSetButtonGroup) {
                    // The assignment inside the condition stores each group's result, so the break
                    // leaves objButton holding the first focused button found.
                    if ((objButton = item.ButtonList.Where(obj => obj.IsFocused).FirstOrDefault()) != null) {
                        break;
                    }
                }

                // This is an exact type comparison, so a subclass of KeyboardFunction would fall
                // through to the later branches.
                if (objBtnAssignmentScreenInterface.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction)) {
                    // Only the keyboard screen subscribes to global key-down and key-up events.
                    globalHook = Hook.GlobalEvents();
                    globalHook.KeyDownExt += GlobalHook_KeyDownExt;
                    globalHook.KeyUpExt += GlobalHook_KeyUpExt;

                    // Turbo is hidden first and shown again for every ButtonAction except SCROLLUP
                    // and SCROLLDOWN, which are compared case-insensitively through ToUpper.
                    TurboModeControl.Visibility = Visibility.Collapsed;
                    if (ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLUP" && ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLDOWN") {
                        TurboModeControl.Visibility = Visibility.Visible;
                    }

                    // A missing keyboard turbo model is created on the button itself, so the reads
                    // below always have an object to read.
                    if (objButton.TurboModeKeyboard == null)
                        objButton.TurboModeKeyboard = new TurboModeModel();

                    // The stored values are copied into objLocalKeyboardModel, which becomes the
                    // DataContext. Controls bound to it work on this local object and not on the
                    // button's own TurboModeKeyboard.
                    objLocalKeyboardModel.IsEnabled = objButton.TurboModeKeyboard.IsEnabled;
                    objLocalKeyboardModel.TurboSpeed = objButton.TurboModeKeyboard.TurboSpeed;
                    TurboModeControl.DataContext = objLocalKeyboardModel;
                    // The keyboard turbo panel is always enabled. The mouse branch instead enables
                    // it according to the selected function.
                    TurboModeControl.IsEnabled = true;

                    ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode = new TurboModeModel();
                    ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode.IsEnabled = objLocalKeyboardModel.IsEnabled;
                    ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode.TurboSpeed = objLocalKeyboardModel.TurboSpeed;
                    ((KeyboardFunctionModel)oldButtonActionBaseModel).TurboMode = objLocalKeyboardModel;

                    // Above, GetSetObjIBaseModel gets a new TurboModeModel with copied values,
                    // while oldButtonActionBaseModel is given objLocalKeyboardModel itself, the
                    // same instance as the DataContext. Both casts need both models to be
                    // KeyboardFunctionModel at that point. The handlers attached here all end in
                    // chkEnableTurbo_Checked.
                    if (ButtonAssignmentContent.Content.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction)) {
                        GetKeyCodeControl().KeyUp += KeyCodeControl_KeyUp;
                        ((CheckBox)TurboModeControl.FindName("chkEnableTurbo")).Checked += chkEnableTurbo_Checked;
                        ((CheckBox)TurboModeControl.FindName("chkEnableTurbo")).Unchecked += chkEnableTurbo_Checked;
                        ((TextBox)TurboModeControl.FindName("txtTurboSpeed")).TextChanged += txtTurboSpeed_TextChanged;
                        ((Slider)TurboModeControl.FindName("singleTickSlider")).ValueChanged += singleTickSlider_ValueChanged;
                    }
                }
                else if (objBtnAssignmentScreenInterface.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.MouseFunction)) {
                    // The same visibility rule as the keyboard branch: turbo is shown for every
                    // ButtonAction except the two scroll actions.
                    TurboModeControl.Visibility = Visibility.Collapsed;
                    if (ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLUP" && ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLDOWN") {
                        TurboModeControl.Visibility = Visibility.Visible;
                    }

                    // A missing mouse turbo model is created on the button before its values are
                    // read.
                    if (objButton.TurboModeMouse == null)
                        objButton.TurboModeMouse = new TurboModeModel();

                    // The mouse values are copied into objLocalMouseModel, which becomes the
                    // DataContext. Both cast models below must be MouseFunctionModel, and
                    // oldButtonActionBaseModel shares this local instance.
                    objLocalMouseModel.IsEnabled = objButton.TurboModeMouse.IsEnabled;
                    objLocalMouseModel.TurboSpeed = objButton.TurboModeMouse.TurboSpeed;
                    TurboModeControl.DataContext = objLocalMouseModel;

                    ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode = new TurboModeModel();
                    ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode.IsEnabled = objLocalMouseModel.IsEnabled;
                    ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode.TurboSpeed = objLocalMouseModel.TurboSpeed;
                    ((MouseFunctionModel)oldButtonActionBaseModel).TurboMode = objLocalMouseModel;

                    // The change handlers are attached only when the hosted content is the mouse
                    // screen itself.
                    if (ButtonAssignmentContent.Content.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.MouseFunction)) {
                        ((CheckBox)TurboModeControl.FindName("chkEnableTurbo")).Checked += chkEnableTurbo_Checked;
                        ((CheckBox)TurboModeControl.FindName("chkEnableTurbo")).Unchecked += chkEnableTurbo_Checked;
                        ((TextBox)TurboModeControl.FindName("txtTurboSpeed")).TextChanged += txtTurboSpeed_TextChanged;
                        ((Slider)TurboModeControl.FindName("singleTickSlider")).ValueChanged += singleTickSlider_ValueChanged;
                    }

                    // A fresh MouseFunctionModel is used only to find the selected function and
                    // its Id. AddRepeatScroll is applied to it before the lookup.
                    MouseFunctionModel objMouseFunctionModel = new MouseFunctionModel();
                    AddRepeatScroll(objMouseFunctionModel);
                    // An empty assignment keeps the model's own SelectedFunction. Otherwise the
                    // function whose name matches, ignoring case, is chosen.
                    if (assignment != string.Empty) {
                        objMouseFunctionModel.SelectedFunction = objMouseFunctionModel.Functions.Find(a => a.Function.ToUpper() == assignment.ToUpper());
                    }

                    // Turbo is disabled when the function Id is 8, 9, 12 or 13, or equals
                    // ScrollModeSwitch. For example, Id 8 gives false and Id 3 gives true.
                    TurboModeControl.IsEnabled = objMouseFunctionModel.SelectedFunction.Id != 8 &&
                        objMouseFunctionModel.SelectedFunction.Id != 9 &&
                        objMouseFunctionModel.SelectedFunction.Id != 12 &&
                        objMouseFunctionModel.SelectedFunction.Id != 13 &&
                       !(objMouseFunctionModel.SelectedFunction.Id == (int)MacroRecord.ScrollModeSwitch);

                    // For the on-the-fly key function, the invalid-function message follows the
                    // button's stored mouse turbo flag: it is visible when turbo is enabled and
                    // collapsed otherwise.
                    if (objMouseFunctionModel.SelectedFunction.Id == Convert.ToInt32(MouseFunctionBML.KEY_ON_THE_FLY)) {
                        if (objButton.TurboModeMouse.IsEnabled) {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                        }
                        else {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else if (objBtnAssignmentScreenInterface.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.SensitivityType)) {

                    // ButtonKey is compared case-sensitively. Only the two scroll buttons get the
                    // scroll-specific sensitivity types, built from the assignment string.
                    if (objButton.ButtonKey == "ScrollUp" || objButton.ButtonKey == "ScrollDown") {
                        ((SensitivityModel)((SensitivityType)objBtnAssignmentScreenInterface).DataContext).SetSensitivityTypesForScroll(assignment);
                        // With no assignment, the first scroll sensitivity type is selected and
                        // the invalid-function message is hidden.
                        if (assignment == string.Empty) {
                            ((SensitivityModel)((SensitivityType)objBtnAssignmentScreenInterface).DataContext).SelectedType = ((SensitivityModel)((SensitivityType)objBtnAssignmentScreenInterface).DataContext).SensitivityTypes[0];
                            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                        }
                    }


                    // Sensitivity screens never show turbo controls, whatever the button key is.
                    TurboModeControl.Visibility = Visibility.Collapsed;
                }
                else {
                    // Any other screen type, such as macro or switch profile, also hides turbo.
                    TurboModeControl.Visibility = Visibility.Collapsed;
                }

                // assignedType is the button's current assignment, normalized so that it can be
                // compared with screenType.
                assignedType = string.Empty;
                // For mouse, sensitivity and switch-profile assignments, an unmapped button counts
                // as the default function. For example, Assignment "Mouse" with IsMapped false
                // becomes the default-function text.
                if (objButton.Assignment.Equals(Application.Current.TryFindResource("assignmentTypeMouse")?.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                    objButton.Assignment.Equals(Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                    objButton.Assignment.Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE")?.ToString(), StringComparison.InvariantCultureIgnoreCase)) {

                    // Only these three assignment kinds depend on IsMapped. Every other kind uses
                    // its Assignment text directly.
                    if (!objButton.IsMapped) {
                        assignedType = Application.Current.TryFindResource("Function_DEFAULT")?.ToString();
                    }
                    else
                        assignedType = objButton.Assignment;
                }
                else
                    assignedType = objButton.Assignment;

                // A case-insensitive match means the screen shows what the button already has, so
                // Save and Cancel start disabled until an edit re-enables them.
                if (screenType.ToUpper() == assignedType.ToUpper()) {
                    DisableCancelSaveButton();
                }
            }
        }

        /// <summary>
        /// Each button is changed only when its field is set, so this can run whether or not those
        /// named elements exist.
        /// </summary>
        private void DisableCancelSaveButton() {
            if (btnSave != null) {
                this.btnSave.IsEnabled = false;
            }
            if (btnButtonAssignmentCancel != null) {
                this.btnButtonAssignmentCancel.IsEnabled = false;
            }
        }
        #endregion Display UI and Close

        #region ViewEvents
        /// <summary>
        /// Handles the ValueChanged event of the Slider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{System.Double}" /> instance containing the event data.</param>
        private void singleTickSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // The slider's value is not read here. Any change simply re-runs the Save/Cancel
            // evaluation.
            chkEnableTurbo_Checked(null, null);
        }

        /// <summary>
        /// Handles the TextChanged event of the txtTurboSpeed control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        void txtTurboSpeed_TextChanged(object sender, TextChangedEventArgs e) {
            // Typing in the speed box re-runs the same evaluation. The handler ignores sender and
            // arguments, so passing null is enough.
            chkEnableTurbo_Checked(null, null);
        }

        /// <summary>
        /// Handles the Checked event of the chkEnableTurbo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        void chkEnableTurbo_Checked(object sender, RoutedEventArgs e) {
            // With no hosted screen there is nothing to evaluate, and the button states are left
            // as they are.
            if (ButtonAssignmentContent.Content != null) {
                if ((ButtonAssignmentContent.Content is Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction)) {
                    // Keyboard rule: Save and Cancel are enabled unless key recording is selected
                    // and no rebind key is set. A null model makes the ?. give null, which
                    // IsNullOrEmpty treats as empty.
                    if (!_keyboardFunctionCommon.IsKeyRecordingSelected() || !string.IsNullOrEmpty(((KeyboardFunctionModel)GetSetObjIBaseModel)?.RebindKeyTo)) {
                        EnableCancelSaveButton();
                    }
                    else {
                        DisableCancelSaveButton();
                    }
                }
                else if (ButtonAssignmentContent.Content is Ixtelin.Synapse3.ButtonAssignment.MouseFunction) {
                    // Mouse edits always enable Save and Cancel. The on-the-fly warning then
                    // follows the live checkbox state rather than the stored turbo flag.
                    EnableCancelSaveButton();
                    if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == Convert.ToInt32(MouseFunctionBML.KEY_ON_THE_FLY)) {
                        if ((bool)((CheckBox)TurboModeControl.FindName("chkEnableTurbo")).IsChecked) {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                        }
                        else {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the key code control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void KeyCodeControl_KeyUp(object sender, KeyEventArgs e) {
            // A key release in the key code box re-evaluates Save and Cancel, so a newly recorded
            // key can enable them.
            chkEnableTurbo_Checked(null, null);
        }
        #endregion ViewEvents

        #region AssignmentListSelectionChanged
        /// <summary>
        /// Buttons the assignment sub list selection changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void ButtonAssignmentSubList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // A selection change that only removes items is ignored.
            if (e.AddedItems.Count > 0) {
                // The added item must be an AssignmentFunctions, because its FunctionName is read
                // straight away.
                var selectedType = e.AddedItems[0] as AssignmentFunctions;
                // The on-the-fly panel is hidden on every selection and shown again below only for
                // a wheel DPI sensitivity assignment.
                this.onthefly.Visibility = Visibility.Collapsed;
                // Choosing the default function shows the default screen filled with the focused
                // button's DefaultValue, not its current assignment.
                if (selectedType.FunctionName == Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper()) {
                    // DataContext must be a DarleneVM for this cast. Only the first group that has
                    // a focused button is used.
                    foreach (var item in ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile.GetSetButtonGroup) {
                        var objButton = item.ButtonList.Where(P => P.IsFocused);
                        if (objButton.Count() > 0) {
                            lastSelectedButtonModel = objButton.FirstOrDefault();
                            DisplayUI(selectedType.FunctionName, objButton.FirstOrDefault().DefaultValue);
                            break;
                        }
                    }
                }
                else {
                    // For other functions, the focused button's stored data is turned into an
                    // assignment string, but only when the chosen function is the one it already
                    // has.
                    foreach (var item in ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile.GetSetButtonGroup) {
                        var objButton = item.ButtonList.Where(P => P.IsFocused);
                        if (objButton.Count() > 0) {
                            lastSelectedButtonModel = objButton.FirstOrDefault();
                            // The match ignores case. If the button holds a different assignment,
                            // the screen opens empty (the else branch below).
                            if (selectedType.FunctionName.ToLower() == objButton.FirstOrDefault().Assignment.ToLower()) {
                                if (objButton.FirstOrDefault().ButtonAssignmentModel != null) {
                                    if (objButton.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(SensitivityModel)) {
                                        // This is an exact, case-sensitive comparison with the
                                        // localized wheel DPI value. It only toggles the panel and
                                        // does not end the branch.
                                        if (objButton.FirstOrDefault().AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.WheelDpi)) {
                                            this.onthefly.Visibility = Visibility.Visible;
                                        }

                                        // For current DPI, the stage's XY flag and X and Y values
                                        // are appended. For example, stored X 800 and Y 1600 with
                                        // XY on give "<value>|True|800|1600".
                                        if (objButton.FirstOrDefault().AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CurrentDpi).ToUpper()) {
                                            string value = objButton.FirstOrDefault().AssignmentValue;

                                            value = value + "|" + ((SensitivityModel)objButton.FirstOrDefault().ButtonAssignmentModel).Stage.IsXYSensitivityEnabled.ToString();
                                            value = value + "|" + ((SensitivityModel)objButton.FirstOrDefault().ButtonAssignmentModel).Stage.XValue.ToString();
                                            value = value + "|" + ((SensitivityModel)objButton.FirstOrDefault().ButtonAssignmentModel).Stage.YValue.ToString();
                                            DisplayUI(selectedType.FunctionName, value);
                                            break;
                                        }

                                        // Any other sensitivity value is passed through as stored.
                                        DisplayUI(selectedType.FunctionName, objButton.FirstOrDefault().AssignmentValue);
                                        break;
                                    }
                                    else if (objButton.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel)) {
                                        // A macro string is
                                        // "value|playbackId|playbackOption|repeatCount". It is
                                        // shown under the button's own Assignment text, which
                                        // equals the chosen name apart from case.
                                        var value = objButton.FirstOrDefault().AssignmentValue;
                                        value = value + "|" + ((MacrosConfigrationModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedPlybackOption.Id;
                                        value = value + "|" + ((MacrosConfigrationModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedPlybackOption.Option;
                                        value = value + "|" + ((MacrosConfigrationModel)objButton.FirstOrDefault().ButtonAssignmentModel).RepeatCount.ToString();
                                        DisplayUI(objButton.FirstOrDefault().Assignment, value);
                                        break;
                                    }
                                    else if (objButton.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel)) {
                                        // The switch-profile string is built entirely by
                                        // SwitchProfileHelper from the button model.
                                        var value = SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(objButton.FirstOrDefault());
                                        DisplayUI(objButton.FirstOrDefault().Assignment, value);
                                        break;
                                    }
                                    else if (objButton.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(InterdeviceModel)) {
                                        // An interdevice string starts
                                        // "productId|editionId|option", and the selected option
                                        // decides what is appended after it.
                                        string value = ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedDevice.Device.Product_ID.ToString();
                                        value = value + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedDevice.Device.Edition_ID.ToString();
                                        value = value + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedOption.Option;
                                        // The sensitivity option appends the assignment value,
                                        // plus the nested stage's XY flag, X and Y when that value
                                        // is current DPI, following the same pattern as a plain
                                        // sensitivity assignment.
                                        if (((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString()) {
                                            value = value + "|" + objButton.FirstOrDefault().AssignmentValue;
                                            if (objButton.FirstOrDefault().AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CurrentDpi).ToUpper()) {
                                                value = value + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString();
                                                value = value + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).ObjSensitivityModel.Stage.XValue.ToString();
                                                value = value + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).ObjSensitivityModel.Stage.YValue.ToString();
                                            }
                                        }
                                        else {
                                            InterDevice_ProfileNavigationAssignment assignment;
                                            // For switch keymap, relative moves (next, previous,
                                            // first, last) append "KEYMAPNAVIGATION" and the
                                            // stored value. A move to an ID appends "SWITCHKEYMAP"
                                            // and the keymap id, plus the light pack Guid only
                                            // when one is set and not Guid.Empty.
                                            if (((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString()) {
                                                assignment = ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedProfileAction;
                                                switch (assignment) {
                                                    case InterDevice_ProfileNavigationAssignment.NAV_KEYMAP_TO_NEXT:
                                                    case InterDevice_ProfileNavigationAssignment.NAV_KEYMAP_TO_PREVIOUS:
                                                    case InterDevice_ProfileNavigationAssignment.NAV_KEYMAP_TO_FIRST:
                                                    case InterDevice_ProfileNavigationAssignment.NAV_KEYMAP_TO_LAST:
                                                        value = value + "|KEYMAPNAVIGATION|" + objButton.FirstOrDefault().AssignmentValue;
                                                        break;
                                                    case InterDevice_ProfileNavigationAssignment.NAV_KEYMAP_TO_ID:
                                                        // Example: keymap id 3 with a non-empty light pack
                                                        // gives "...|SWITCHKEYMAP|3|<guid>". Without one it
                                                        // gives "...|SWITCHKEYMAP|3".
                                                        if (((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty) {
                                                            value = value + "|SWITCHKEYMAP" + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedLightPac.Guid;
                                                        }
                                                        else {
                                                            value = value + "|SWITCHKEYMAP" + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedKeyMappingProfile.Id;
                                                        }

                                                        break;
                                                }
                                            }
                                            else if (((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString()) {
                                                assignment = ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedProfileAction;
                                                switch (assignment) {
                                                    case InterDevice_ProfileNavigationAssignment.NAV_PROFILE_TO_NEXT:
                                                    case InterDevice_ProfileNavigationAssignment.NAV_PROFILE_TO_PREVIOUS:
                                                    case InterDevice_ProfileNavigationAssignment.NAV_PROFILE_TO_FIRST:
                                                    case InterDevice_ProfileNavigationAssignment.NAV_PROFILE_TO_LAST:
                                                        value = value + "|PROFILENAVIGATION|" + objButton.FirstOrDefault().AssignmentValue;
                                                        break;
                                                    case InterDevice_ProfileNavigationAssignment.NAV_PROFILE_TO_ID:
                                                        if (((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty) {
                                                            value = value + "|SWITCHPROFILE" + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedLightPac.Guid;
                                                        }
                                                        else {
                                                            value = value + "|SWITCHPROFILE" + "|" + ((InterdeviceModel)objButton.FirstOrDefault().ButtonAssignmentModel).SelectedProfile.ProfileId;
                                                        }

                                                        break;
                                                }
                                            }
                                        }
                                        // Whatever the option, the built interdevice string is
                                        // shown under the button's Assignment text.
                                        DisplayUI(objButton.FirstOrDefault().Assignment, value);
                                        break;
                                    }
                                    else {
                                        // Assignment models without a special format pass their
                                        // stored AssignmentValue unchanged.
                                        DisplayUI(selectedType.FunctionName, objButton.FirstOrDefault().AssignmentValue);
                                        break;
                                    }
                                }
                                else {
                                    // A button with no assignment model still reuses its stored
                                    // AssignmentValue.
                                    DisplayUI(selectedType.FunctionName, objButton.FirstOrDefault().AssignmentValue);
                                    break;
                                }
                            }
                            else {
                                // A different function from the one assigned opens with no
                                // prefilled value, so the user starts from a blank screen.
                                DisplayUI(selectedType.FunctionName, string.Empty);
                                break;
                            }
                        }
                    }
                }
                // Every item's IsSelected flag is rewritten so that only items with the chosen
                // FunctionName are marked. Each item must be an AssignmentFunctions for this
                // loop's cast.
                foreach (AssignmentFunctions item in ((ListBox)sender).Items) {
                    if (item.FunctionName == selectedType.FunctionName)
                        item.IsSelected = true;
                    else
                        item.IsSelected = false;
                }
            }
        }
        #endregion AssignmentListSelectionChanged
    }
}
