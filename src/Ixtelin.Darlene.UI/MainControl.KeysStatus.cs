/*
 * Copies the stored key mappings of one layer, normal or Hypershift, onto the selected profile's
 * button models, so that each button shows its function label, selected function tab, assignment
 * type and assignment model. LoadKeysStatus first calls RefresButtonGroup. Then, for each mapping
 * of the requested layer and each button group, it turns the mapping's hardware input into a
 * button key, mirrored on left-handed devices, and looks up the button with that key. Whether the
 * mapping is default, and which group it belongs to, decide which FunctionList entry is selected
 * and which texts and models are set. Afterwards it restores the last selected button's focus and
 * function, updates the main window's tab menu for the normal layer, and reruns the buttons
 * filter.
 */
#region Libraries

using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Synapse3.Macros.Common.Utilities;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Contract.KeymappingsLib;
using Contract.MappingsLib;

#endregion

namespace Ixtelin.Darlene.UI
{
    #region Interface Implementation

    /// <summary>
    ///     Interface Implementation
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Methods

        /// <summary>
        ///     Loads keys status.
        /// </summary>
        /// <param name="isHyperShift">Hyper Shift</param>
        public void LoadKeysStatus(bool isHyperShift)
        {
            // Runs before the mapping loop. Whatever state it leaves on the button groups is what
            // the loop then overwrites, and only for buttons that some mapping of this layer
            // reaches. In this method IsInterDeviceNotConnected is only ever set to true, and
            // IsMapped is cleared only in the dual-mode Set1000 cases. Any other starting value
            // for these flags comes from this call or from an earlier load.
            RefresButtonGroup(isHyperShift);

            // Only mappings whose IsHyperShift equals the argument are applied, so loading the
            // normal layer leaves Hypershift mappings alone and the reverse. The list is mostly
            // only read, but the dual-mode Set1000 sensitivity case further down changes the
            // mapping object in place.
            foreach (var objMapping in objKeyMappingList.MappingList.Where(x => x.IsHyperShift == isHyperShift))
            {
                // Each mapping is tried against every button group of the selected profile. The
                // key computed below does not depend on the group, so it is recomputed for each
                // group, and a button is updated in every group whose ButtonList holds that key.
                foreach (var objButtonGroup in objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup)
                {
                    // Stays empty unless one of the input comparisons below matches. Inputs are
                    // compared as strings: MouseInput or DKMInput, turned into text with ToString,
                    // against the string value attached to a HardwareKeyType. The handedness block
                    // runs first and the shared block after it, so a match in the shared block
                    // replaces a key chosen earlier.
                    var ButtonKey = string.Empty;

                    // Right-handed devices map the physical inputs straight across. Left click
                    // goes to the LeftClick button, right click to RightClick, thumb back to
                    // PreviousButton, thumb forward to NextButton, and the cursor scroll keys to
                    // ScrollRight and ScrollLeft.
                    if (objDarleneVM.GetDarlene.IsRightHanded)
                    {
                        if (objMapping.MouseInput.ToString() ==
                            HardwareKeyType.LeftClick.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.LeftClick.GetStringValue();
                        }
                        else if (objMapping.MouseInput.ToString() ==
                                 HardwareKeyType.RightClick.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.RightClick.GetStringValue();
                        }
                        else if (objMapping.MouseInput.ToString() ==
                                 HardwareKeyType.ThumbButtonBack.GetStringValue())
                        {
                            // Thumb buttons are matched on MouseInput, while the cursor scroll
                            // keys below are matched on DKMInput. A mapping is therefore placed by
                            // whichever of its two inputs carries the matching hardware key.
                            ButtonKey = ButtonKeyType.PreviousButton.GetStringValue();
                        }
                        else if (objMapping.MouseInput.ToString() ==
                                 HardwareKeyType.ThumbButtonForward.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.NextButton.GetStringValue();
                        }
                        else if (objMapping.DKMInput.ToString() ==
                                 HardwareKeyType.CursorScrollRight.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.ScrollRight.GetStringValue();
                        }
                        else if (objMapping.DKMInput.ToString() ==
                                 HardwareKeyType.CursorScrollLeft.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.ScrollLeft.GetStringValue();
                        }
                    }
                    else
                    {
                        // Left-handed devices mirror the layout. A mapping whose MouseInput is the
                        // left-click hardware key lands on the RightClick button, and right click
                        // lands on LeftClick. Thumb back goes to ScrollRight and thumb forward to
                        // ScrollLeft. A DKMInput of cursor scroll right goes to PreviousButton and
                        // cursor scroll left to NextButton. The same stored mapping is therefore
                        // shown under a different button than on a right-handed device.
                        if (objMapping.MouseInput.ToString() ==
                            HardwareKeyType.LeftClick.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.RightClick.GetStringValue();
                        }
                        else if (objMapping.MouseInput.ToString() ==
                                 HardwareKeyType.RightClick.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.LeftClick.GetStringValue();
                        }
                        else if (objMapping.MouseInput.ToString() ==
                                 HardwareKeyType.ThumbButtonBack.GetStringValue())
                        {
                            // The thumb inputs move onto the scroll buttons here, and the cursor
                            // scroll inputs move onto the previous and next buttons just below.
                            // This is the reverse of the pairing used in the right-handed block.
                            ButtonKey = ButtonKeyType.ScrollRight.GetStringValue();
                        }
                        else if (objMapping.MouseInput.ToString() ==
                                 HardwareKeyType.ThumbButtonForward.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.ScrollLeft.GetStringValue();
                        }
                        else if (objMapping.DKMInput.ToString() ==
                                 HardwareKeyType.CursorScrollRight.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.PreviousButton.GetStringValue();
                        }
                        else if (objMapping.DKMInput.ToString() ==
                                 HardwareKeyType.CursorScrollLeft.GetStringValue())
                        {
                            ButtonKey = ButtonKeyType.NextButton.GetStringValue();
                        }
                    }

                    // Inputs placed the same way for either hand: the DPI buttons, middle click,
                    // the four tilt directions, CPI, zoom and the cooling input. This chain is
                    // separate from the handedness chain, so a match here overwrites any key
                    // chosen above.
                    if (objMapping.MouseInput.ToString() == HardwareKeyType.DpiMinusButton.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.DpiMinus.GetStringValue();
                    }
                    else if (objMapping.MouseInput.ToString() ==
                             HardwareKeyType.DpiPlusButton.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.DpiPlus.GetStringValue();
                    }
                    else if (objMapping.MouseInput.ToString() ==
                             HardwareKeyType.MiddleClick.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.MiddleClick.GetStringValue();
                    }
                    else if (objMapping.DKMInput.ToString() ==
                             HardwareKeyType.TiltRight.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.TiltRight.GetStringValue();
                    }
                    else if (objMapping.DKMInput.ToString() ==
                             HardwareKeyType.TiltUp.GetStringValue())
                    {
                        // Tilt up and tilt down are shown on the ScrollUp and ScrollDown buttons,
                        // while tilt left and tilt right keep keys named after their tilt
                        // direction.
                        ButtonKey = ButtonKeyType.ScrollUp.GetStringValue();
                    }
                    else if (objMapping.DKMInput.ToString() ==
                             HardwareKeyType.TiltLeft.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.TiltLeft.GetStringValue();
                    }
                    else if (objMapping.DKMInput.ToString() ==
                             HardwareKeyType.TiltDown.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.ScrollDown.GetStringValue();
                    }
                    else if (objMapping.MouseInput.ToString() ==
                             HardwareKeyType.CpiButton.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.CpiButton.GetStringValue();
                    }
                    else if (objMapping.MouseInput.ToString() ==
                             HardwareKeyType.Zoom.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.Zoom.GetStringValue();
                    }
                    else if (objMapping.DKMInput.ToString() ==
                             HardwareKeyType.CoolinButton.GetStringValue())
                    {
                        ButtonKey = ButtonKeyType.Cool.GetStringValue();
                    }


                    // Finds the button in this group whose key equals the computed one.
                    // FirstOrDefault takes the first match when several share a key. A null result
                    // skips all updating for this mapping in this group.
                    var obJButtonModel =
                        objButtonGroup.ButtonList.FirstOrDefault(x => x.ButtonKey.Equals(ButtonKey));

                    if (obJButtonModel != null)
                    {
                        // Cleared for every matched button first. Only the macro branch sets it
                        // back to true, so a button whose mapping is no longer a macro loses the
                        // macro flag on reload.
                        obJButtonModel.IsMacro = false;
                        // The button is marked invalid for OBM when the mapping fails
                        // IsValidExtension. A GhostMode mouse assignment overrides this to valid.
                        // The macro branch further down recomputes the flag from the macro itself
                        // and replaces both values.
                        obJButtonModel.IsInvalidForOBM = !(objMapping.IsValidExtension());
                        if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.GhostMode)
                            obJButtonModel.IsInvalidForOBM = false;
                        // The DEFAULT FUNCTION entry of the button's FunctionList. The
                        // default-mapping branch below changes nothing when a button has no such
                        // entry, so only the two flags above are updated for it.
                        var selectedDefaultFunction =
                            obJButtonModel.FunctionList.FirstOrDefault(
                                observableFunctionModel =>
                                    observableFunctionModel.FunctionKey.Equals("DEFAULT FUNCTION"));

                        #region Default Mapping

                        // Default mappings show a built-in label, and their models carry no
                        // settings from the mapping. Non-default mappings, in the else branch,
                        // build models such as SensitivityModel, InterdeviceModel or
                        // SwitchProfileModel that hold the mapping's data.
                        if (objMapping.IsDefault)
                        {
                            if (selectedDefaultFunction != null)
                            {
                                // For default mappings, the sensitivity, multimedia and
                                // profile-navigation groups each select their own function tab but
                                // all attach a plain DefaultModel. Every other group falls into
                                // the last else, which selects DEFAULT FUNCTION.
                                if (objMapping.MappingGroup == MappingGroup.IsSensitivity)
                                {
                                    // Each SensitivityAssignment value has a
                                    // SensitivityAssignmentType of the same name, and that type's
                                    // localized text becomes the label. A value outside these six
                                    // leaves AssignmentValue as it was before this call.
                                    if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                        SensitivityAssignment.Increment)
                                    {
                                        obJButtonModel.AssignmentValue = SensitivityAssignmentType.Increment.GetLocalizedValue();
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                             SensitivityAssignment.Decrement)
                                    {
                                        obJButtonModel.AssignmentValue = SensitivityAssignmentType.Decrement.GetLocalizedValue();
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                             SensitivityAssignment.Cycle)
                                    {
                                        obJButtonModel.AssignmentValue = SensitivityAssignmentType.Cycle.GetLocalizedValue();
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                             SensitivityAssignment.Set1000)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            SensitivityAssignmentType.Set1000.GetLocalizedValue();
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                             SensitivityAssignment.Set1800)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            SensitivityAssignmentType.Set1800.GetLocalizedValue();
                                    }
                                    else if(objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Set6400)
                                    {
                                        obJButtonModel.AssignmentValue = SensitivityAssignmentType.Set6400.GetLocalizedValue();
                                    }


                                    // Selects the function whose key is SENSITIVITY and deselects
                                    // every other entry, so only one tab is selected. The same
                                    // select-by-key loop is used for each group below, each with
                                    // its own key.
                                    foreach (var item in obJButtonModel.FunctionList)
                                    {
                                        item.IsSelected = item.FunctionKey.Equals("SENSITIVITY");
                                    }

                                    obJButtonModel.ButtonAssignmentModel = new DefaultModel();
                                    // Assignment receives the type's string value, and
                                    // AssignmentValue receives localized text. The two are set
                                    // independently, so the type string does not depend on the
                                    // display language.
                                    obJButtonModel.Assignment =
                                        AssignmentType.Sensitivity.GetStringValue();
                                }
                                else if (objMapping.MappingGroup == MappingGroup.IsMultimedia)
                                {
                                    // Only the DefaultMultimedia and GhostMultimedia values get a
                                    // label in the default branch. Any other multimedia value
                                    // keeps the previous AssignmentValue.
                                    if (objMapping.MultimediaGroup.MultimediaAssignment ==
                                        MultimediaAssignment.DefaultMultimedia)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MultimediaAssignmentType.DefaultMultimedia.GetLocalizedValue();
                                    }
                                    else if (objMapping.MultimediaGroup.MultimediaAssignment ==
                                             MultimediaAssignment.GhostMultimedia)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MultimediaAssignmentType.GhostMultimedia.GetLocalizedValue();
                                    }

                                    foreach (var item in obJButtonModel.FunctionList)
                                    {
                                        item.IsSelected = item.FunctionKey.Equals("MULTIMEDIA");
                                    }

                                    obJButtonModel.ButtonAssignmentModel = new DefaultModel();
                                    // A default multimedia mapping records its type as
                                    // AssignmentType.Default, while the non-default multimedia
                                    // branch records AssignmentType.Multimedia. In both cases the
                                    // MULTIMEDIA function is the one selected.
                                    obJButtonModel.Assignment =
                                        AssignmentType.Default.GetStringValue();
                                }
                                else if (objMapping.MappingGroup == MappingGroup.IsProfileNavigation)
                                {
                                    // Only GhostSwitchProfile gets a label here. The text comes
                                    // from InterDevice_ProfileNavigationAssignment, the same enum
                                    // the inter-device and switch-profile branches use for their
                                    // labels.
                                    if (objMapping.ProfileNavigationGroup.ProfileNavigationAssignment ==
                                        ProfileNavigationAssignment.GhostSwitchProfile)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            InterDevice_ProfileNavigationAssignment.GhostSwitchProfile.GetLocalizedValue();
                                    }

                                    foreach (var item in obJButtonModel.FunctionList)
                                    {
                                        item.IsSelected = item.FunctionKey.Equals("SWITCH PROFILE");
                                    }

                                    obJButtonModel.ButtonAssignmentModel = new DefaultModel();
                                    obJButtonModel.Assignment =
                                        AssignmentType.SwitchProfile.GetStringValue();
                                }
                                else
                                {
                                    // For every other group the DEFAULT FUNCTION entry is set to
                                    // selected. Other entries are not cleared in this branch, so
                                    // an entry selected before this call can stay selected
                                    // alongside it.
                                    selectedDefaultFunction.IsSelected = true;

                                    #region Default Mapping

                                    // Default and PlayPause are tested in their own if statements,
                                    // ahead of the main chain. Each test reads the same
                                    // MouseAssignment value, and any later test that matches
                                    // replaces the label set here.
                                    if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Default)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.Default.GetLocalizedValue();
                                    }

                                    if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.PlayPause)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.PlayPause.GetLocalizedValue();

                                    }

                                    #endregion

                                    // Main chain of mouse assignments. Each MouseAssignment value
                                    // picks one MouseAssignmentType label. A value matched by no
                                    // test keeps the previous AssignmentValue, which the final
                                    // title-case step still rewrites.
                                    if (objMapping.MouseGroup.MouseAssignment ==
                                        MouseAssignment.DoubleClick)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.DoubleClick
                                            .GetLocalizedValue();
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.MouseForward)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.MouseForward
                                            .GetLocalizedValue();
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.NormalClick)
                                    {
                                        // This branch runs only when IsDefault is true, so only
                                        // the turbo flag chooses between the rapid and the plain
                                        // label. A default normal click with turbo on shows the
                                        // rapid left-click text; with turbo off it shows the
                                        // left-click text. RightClick, SetDpi1 and SetDpi2 below
                                        // follow the same rule.
                                        if (objMapping.IsDefault && objMapping.MouseGroup.TurboMode.IsTurbo)
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RapidLeftClick
                                                .GetLocalizedValue();
                                        }
                                        else
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.LeftClick
                                                .GetLocalizedValue();
                                        }
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.RightClick)
                                    {
                                        if (objMapping.IsDefault && objMapping.MouseGroup.TurboMode.IsTurbo)
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RapidRightClick
                                                .GetLocalizedValue();
                                        }
                                        else
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RightClick
                                                .GetLocalizedValue();
                                        }
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.DpiUp)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.RapidLeftClick
                                            .GetLocalizedValue();
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.DpiDown)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.RapidRightClick
                                            .GetLocalizedValue();
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.GhostMode)
                                    {
                                        // The label here is the localized value of
                                        // MouseAssignment.GhostMode itself, not a
                                        // MouseAssignmentType member.
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignment.GhostMode.GetLocalizedValue();
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.SetDpi1)
                                    {
                                        if (objMapping.IsDefault && objMapping.MouseGroup.TurboMode.IsTurbo)
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RapidSet1000.GetLocalizedValue();
                                        }
                                        else
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.Set1000
                                                .GetLocalizedValue();
                                        }
                                    } else if (objMapping.MouseGroup.MouseAssignment ==
                                               MouseAssignment.SetDpi2)
                                    {
                                        if (objMapping.IsDefault && objMapping.MouseGroup.TurboMode.IsTurbo)
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RapidSet1800
                                                .GetLocalizedValue();
                                        }
                                        else
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.Set1800
                                                .GetLocalizedValue();
                                        }
                                    } else if (objMapping.MouseGroup.MouseAssignment ==
                                               MouseAssignment.CyclePollingRate)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.RapidSet1000
                                            .GetLocalizedValue();
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.DpiCycleUp)
                                    {
                                        obJButtonModel.AssignmentValue =
                                            MouseAssignmentType.RapidSet1800.GetLocalizedValue();
                                    }

                                    // A separate chain after the main one labels Keyboard and
                                    // Voltage assignments by scroll direction, read from DKMInput.
                                    // For Keyboard, cursor scroll left shows LeftScroll and any
                                    // other input shows RightScroll. For Voltage, cursor scroll
                                    // right shows RightScroll and any other input shows
                                    // LeftScroll, so each has a fallback direction.
                                    if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Keyboard)
                                    {
                                        if (objMapping.DKMInput.ToString() ==
                                            HardwareKeyType.CursorScrollLeft.GetStringValue())
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.LeftScroll
                                                .GetLocalizedValue();
                                        }
                                        else
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RightScroll
                                                .GetLocalizedValue();
                                        }
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment ==
                                             MouseAssignment.Voltage)
                                    {
                                        if (objMapping.DKMInput.ToString() ==
                                            HardwareKeyType.CursorScrollRight.GetStringValue())
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.RightScroll
                                                .GetLocalizedValue();
                                        }
                                        else
                                        {
                                            obJButtonModel.AssignmentValue =
                                                MouseAssignmentType.LeftScroll
                                                .GetLocalizedValue();
                                        }
                                    }
                                }
                            }
                        }

                        #endregion

                        #region Non Default Mapping

                        else
                        {
                            #region Sensitivity Mapping

                            // Non-default sensitivity sets the label first, then the model. The
                            // Set1000 label is applied only outside dual mode. In dual mode a
                            // Set1000 mapping passes through the chain without a label and is
                            // handled by the reset branch below.
                            if (objMapping.MappingGroup == MappingGroup.IsSensitivity)
                            {
                                if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                    SensitivityAssignment.Increment)
                                {
                                    // The label chain matches the one in the default branch,
                                    // except for the dual-mode condition on Set1000. An unmatched
                                    // value keeps the previous label.
                                    obJButtonModel.AssignmentValue =
                                        SensitivityAssignmentType.Increment
                                        .GetLocalizedValue();
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                         SensitivityAssignment.Decrement)
                                {
                                    obJButtonModel.AssignmentValue =
                                        SensitivityAssignmentType.Decrement
                                        .GetLocalizedValue();
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                         SensitivityAssignment.Cycle)
                                {
                                    obJButtonModel.AssignmentValue =
                                        SensitivityAssignmentType.Cycle
                                        .GetLocalizedValue();
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                         SensitivityAssignment.Set1000 &&
                                         !objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
                                {
                                    obJButtonModel.AssignmentValue =
                                        SensitivityAssignmentType.Set1000
                                        .GetLocalizedValue();
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment ==
                                         SensitivityAssignment.Set1800)
                                {
                                    obJButtonModel.AssignmentValue =
                                        SensitivityAssignmentType.Set1800
                                        .GetLocalizedValue();
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Set6400)
                                {
                                    obJButtonModel.AssignmentValue =
                                        SensitivityAssignmentType.Set6400
                                        .GetLocalizedValue();
                                }

                                // Outside dual mode, every sensitivity value builds a
                                // SensitivityModel. In dual mode, the else-if below does the same
                                // for every value except Set1000. The two blocks are identical and
                                // differ only in which mappings reach them.
                                if (!objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
                                {
                                    foreach (var item in obJButtonModel.FunctionList)
                                    {
                                        item.IsSelected = item.FunctionKey.Equals("SENSITIVITY");
                                    }


                                    // Constructed with false and filled from the mapping's
                                    // sensitivity group. Independent turns on separate X and Y
                                    // sensitivity, and X and Y are converted to Int32 for the
                                    // stage.
                                    SensitivityModel objSensitivity = new SensitivityModel(false);
                                    objSensitivity.Stage.IsXYSensitivityEnabled = objMapping.SensitivityGroup.Independent;
                                    objSensitivity.Stage.XValue = Convert.ToInt32(objMapping.SensitivityGroup.X);
                                    objSensitivity.Stage.YValue = Convert.ToInt32(objMapping.SensitivityGroup.Y);
                                    obJButtonModel.ButtonAssignmentModel = objSensitivity;
                                    obJButtonModel.Assignment =
                                        AssignmentType.Sensitivity.GetStringValue();
                                    // Title-cases the label with the current thread's culture.
                                    // ToTitleCase leaves words that are already all capitals
                                    // unchanged, and there is no ToLower first here, unlike the
                                    // final step for default mappings. For example, 'set to 1800'
                                    // becomes 'Set To 1800', but 'SET' would stay 'SET'.
                                    obJButtonModel.AssignmentValue =
                                        Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(
                                            obJButtonModel.AssignmentValue);
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment !=
                                         SensitivityAssignment.Set1000)
                                {
                                    foreach (var item in obJButtonModel.FunctionList)
                                    {
                                        item.IsSelected = item.FunctionKey.Equals("SENSITIVITY");
                                    }

                                    // Same construction as the non-dual-mode block above. The
                                    // model is created fresh on each load, so it holds only what
                                    // this mapping supplies.
                                    var objSensitivity = new SensitivityModel(false);
                                    objSensitivity.Stage.IsXYSensitivityEnabled = objMapping.SensitivityGroup.Independent;
                                    objSensitivity.Stage.XValue = Convert.ToInt32(objMapping.SensitivityGroup.X);
                                    objSensitivity.Stage.YValue = Convert.ToInt32(objMapping.SensitivityGroup.Y);
                                    obJButtonModel.ButtonAssignmentModel = objSensitivity;
                                    obJButtonModel.Assignment =
                                        AssignmentType.Sensitivity.GetStringValue();
                                    obJButtonModel.AssignmentValue =
                                        Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(
                                            obJButtonModel.AssignmentValue);
                                }
                                else
                                {
                                    // A dual-mode Set1000 sensitivity mapping is turned back into
                                    // a default mouse mapping. The mapping object in the list is
                                    // changed in place to IsDefault with the IsMouse group, and
                                    // the button is marked unmapped. Because the group is now
                                    // IsMouse, the IsMapped step after the branches would set it
                                    // true again; the dual-mode Set1000 check there clears it.
                                    // With IsDefault now true, the final title-case step also runs
                                    // for this button.
                                    objMapping.IsDefault = true;
                                    obJButtonModel.IsMapped = false;
                                    objMapping.MappingGroup = MappingGroup.IsMouse;
                                    objMapping.IsDefault = true;
                                }
                            }

                            #endregion

                            #region Mouse Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsMouse)
                            {
                                // Non-default mouse functions select MOUSE FUNCTION. Unlike the
                                // default branch, no turbo check changes the label; turbo settings
                                // go to TurboModeMouse further down.
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("MOUSE FUNCTION");
                                }

                                #region Default Mapping

                                // Default and PlayPause are tested separately from the main chain,
                                // as in the default branch. A later matching test overwrites the
                                // label set here.
                                if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Default)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.Default.GetLocalizedValue();
                                }

                                if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.PlayPause)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.PlayPause.GetLocalizedValue();

                                }

                                #endregion

                                // Each MouseAssignment value picks one MouseAssignmentType label.
                                // An unmatched value keeps the previous AssignmentValue, which the
                                // title-case step below then rewrites.
                                if (objMapping.MouseGroup.MouseAssignment ==
                                    MouseAssignment.DoubleClick)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.DoubleClick.GetLocalizedValue();

                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.MouseForward)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.MouseForward.GetLocalizedValue();

                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.NormalClick)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.LeftClick.GetLocalizedValue();

                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.RightClick)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.RightClick.GetLocalizedValue();

                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.DpiUp)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.RapidLeftClick.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.DpiDown)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.RapidRightClick.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.SetDpi1)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.Set1000.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.SetDpi2)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.Set1800.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.CyclePollingRate)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.RapidSet1000.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.GhostMode)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.GhostMode.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.DpiCycleUp)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.RapidSet1800.GetLocalizedValue();
                                }

                                // Unlike the default branch, Keyboard and Voltage are labelled
                                // without looking at the input. In this branch Keyboard shows
                                // RightScroll and Voltage shows LeftScroll whatever DKMInput
                                // holds.
                                if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Keyboard)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.RightScroll.GetLocalizedValue();
                                }
                                else if (objMapping.MouseGroup.MouseAssignment ==
                                         MouseAssignment.Voltage)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MouseAssignmentType.LeftScroll.GetLocalizedValue();
                                }

                                // No ButtonAssignmentModel is assigned in this branch, so the
                                // button keeps whatever model it held before this call.
                                obJButtonModel.Assignment =
                                    AssignmentType.MouseFunction.GetStringValue();
                                // The turbo speed is copied only when turbo is on. With turbo off,
                                // IsEnabled becomes false and TurboSpeed keeps its previous value.
                                obJButtonModel.TurboModeMouse.IsEnabled = objMapping.MouseGroup.TurboMode.IsTurbo;
                                if (obJButtonModel.TurboModeMouse.IsEnabled)
                                {
                                    obJButtonModel.TurboModeMouse.TurboSpeed =
                                        objMapping.MouseGroup.TurboMode.KeysPerSecond;
                                }

                                // The mouse label is title-cased with the current culture, without
                                // lowercasing first, so words already in capitals stay in
                                // capitals.
                                obJButtonModel.AssignmentValue =
                                    Thread
                                        .CurrentThread.CurrentCulture.TextInfo.ToTitleCase(
                                            obJButtonModel.AssignmentValue);
                            }

                            #endregion

                            #region Windows Shortcut Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsWindowsShortcut)
                            {
                                // Each WindowsShortcutAssignment value has a
                                // WindowsShortcutAssignmentType of the same name, and that type's
                                // localized text becomes the label. An unmatched value keeps the
                                // previous label, which is still title-cased below.
                                if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.Cut)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.Cut
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.Copy)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.Copy
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.Paste)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.Paste
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.Undo)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.Undo
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.Default)
                                {
                                    // Default is one of the shortcut values and only sets its
                                    // label here. It does not change the group, type or model,
                                    // which are set after the chain.
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.Default
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.DirectionForward)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.DirectionForward
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.DirectionBack)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.DirectionBack
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.SearchOnWeb)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.SearchOnWeb
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.ScrollForward)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.ScrollForward
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.ScrollBack)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.ScrollBack
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.RotateClockwise)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.RotateClockwise
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.RotateCounterClockwise)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.RotateCounterClockwise
                                        .GetLocalizedValue();
                                }
                                else if (
                                     objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                     WindowsShortcutAssignment.PinchOut)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.PinchOut
                                        .GetLocalizedValue();
                                }
                                else if (
                                     objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                     WindowsShortcutAssignment.PinchIn)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.PinchIn
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.ThreeFingerSwipeDown)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.ThreeFingerSwipeDown
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.ThreeFingerSwipeUp)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.ThreeFingerSwipeUp
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.ThreeFingerSwipeRight)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.ThreeFingerSwipeRight
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                    WindowsShortcutAssignment.ThreeFingerSwipeLeft)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.ThreeFingerSwipeLeft
                                        .GetLocalizedValue();
                                }
                                else if (
                                     objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                     WindowsShortcutAssignment.OpenApps)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.OpenApps
                                        .GetLocalizedValue();
                                }
                                else if (
                                     objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                     WindowsShortcutAssignment.WindowsOption)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.WindowsOption
                                        .GetLocalizedValue();
                                }
                                else if (
                                     objMapping.WindowsShortcutGroup.WindowsShortcutAssignment ==
                                     WindowsShortcutAssignment.Settings)
                                {
                                    obJButtonModel.AssignmentValue =
                                        WindowsShortcutAssignmentType.Settings
                                        .GetLocalizedValue();
                                }


                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("WINDOWS SHORTCUTS");
                                }

                                // A fresh WindowsShortcutsModel is attached and filled with
                                // nothing from the mapping. In this method the shortcut shows up
                                // only as the label and the selected WINDOWS SHORTCUTS function.
                                obJButtonModel.ButtonAssignmentModel = new WindowsShortcutsModel();
                                obJButtonModel.Assignment =
                                    AssignmentType.WindowsShortcut.GetStringValue();
                                obJButtonModel.AssignmentValue =
                                    Thread
                                        .CurrentThread.CurrentCulture.TextInfo.ToTitleCase(
                                            obJButtonModel.AssignmentValue);
                            }
                            #endregion



                            #region Inter-device Binding

                            else if (objMapping.MappingGroup == MappingGroup.IsInterDevice)
                            {
                                // Inter-device binding. The model records the target device and
                                // what the binding does there. Assignment and function selection
                                // are set first, and the model is attached to the button only
                                // after the switch below has filled it.
                                obJButtonModel.Assignment =
                                    AssignmentType.InterDeviceBinding.GetStringValue();
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("INTER-DEVICE");
                                }

                                // The target device is identified by the product and edition IDs
                                // from the mapping. IsSelectedDeviceMapped is set to true for
                                // every inter-device binding loaded here.
                                var objModel = new InterdeviceModel(false);
                                objModel.SelectedDevice.Device.Product_ID = objMapping.InterDeviceGroup.PID;
                                objModel.SelectedDevice.Device.Edition_ID = objMapping.InterDeviceGroup.EID;
                                objModel.IsSelectedDeviceMapped = true;
                                // Counts the plugged devices whose product and edition IDs both
                                // match the binding's target. When none match, the button is
                                // flagged as not connected. This method only sets the flag to true
                                // and never clears it.
                                if (
                                    ApplicationSetting.GetApplicationSettingInstance()
                                        .PlugedDevices.Where(x => x.Product_ID == objModel.SelectedDevice.Device.Product_ID && x.Edition_ID == objModel.SelectedDevice.Device.Edition_ID)
                                        .Count() == 0)
                                {
                                    obJButtonModel.IsInterDeviceNotConnected = true;
                                }

                                // Each InterDeviceType takes its option text from application
                                // resources by key and fills the parts of the model that type
                                // uses. A type not listed leaves SelectedOption unset, with only
                                // the device IDs filled.
                                switch (objMapping.InterDeviceGroup.InterDeviceType)
                                {
                                    case InterDeviceType.Sensitivity:
                                        // TryFindResource searches the current application's
                                        // resources at run time, so the option text follows
                                        // whatever resource dictionaries are loaded.
                                        objModel.SelectedOption = new InterdeviceOptions()
                                        {
                                            Option =
                                                Application.Current.TryFindResource(
                                                    "INTERDEVICE_OPTION_SENSITIVITY").ToString()
                                        };
                                        // Every listed value gets its localized sensitivity label.
                                        // Only Increment also copies the Independent flag and the
                                        // X and Y values into the stage of the model's
                                        // ObjSensitivityModel.
                                        switch (
                                            objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment)
                                        {
                                            case SensitivityAssignment.Increment:
                                                obJButtonModel.AssignmentValue =
                                                    SensitivityAssignmentType.Increment
                                                    .GetLocalizedValue();
                                                objModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled =
                                                    objMapping.InterDeviceGroup.SensitivityGroup.Independent;
                                                objModel.ObjSensitivityModel.Stage.XValue =
                                                    Convert.ToInt32(objMapping.InterDeviceGroup.SensitivityGroup.X);
                                                objModel.ObjSensitivityModel.Stage.YValue =
                                                    Convert.ToInt32(objMapping.InterDeviceGroup.SensitivityGroup.Y);
                                                break;
                                            case SensitivityAssignment.Set6400:
                                                obJButtonModel.AssignmentValue =
                                                    SensitivityAssignmentType.Set6400
                                                    .GetLocalizedValue();
                                                break;
                                            case SensitivityAssignment.Set1800:
                                                obJButtonModel.AssignmentValue =
                                                    SensitivityAssignmentType.Set1800
                                                    .GetLocalizedValue();
                                                break;
                                            case SensitivityAssignment.Cycle:
                                                obJButtonModel.AssignmentValue =
                                                    SensitivityAssignmentType.Cycle
                                                    .GetLocalizedValue();
                                                break;
                                            case SensitivityAssignment.Set1000:
                                                obJButtonModel.AssignmentValue =
                                                    SensitivityAssignmentType.Set1000
                                                    .GetLocalizedValue();
                                                break;
                                            case SensitivityAssignment.Decrement:
                                                obJButtonModel.AssignmentValue =
                                                    SensitivityAssignmentType.Decrement
                                                    .GetLocalizedValue();
                                                break;
                                        }

                                        break;
                                    // Daemon and Driver are handled the same way. Each is a custom
                                    // profile switch to the mapping's ProfileGroup, labelled
                                    // 'Switch Profile ' followed by the profile name, with this
                                    // text built in code rather than localized.
                                    case InterDeviceType.Daemon:
                                        objModel.SelectedOption = new InterdeviceOptions()
                                        {
                                            Option =
                                                Application.Current.TryFindResource(
                                                    "INTERDEVICE_OPTION_SWITCHPROFILE").ToString()
                                        };
                                        // SelectedProfile is set to the mapping's own ProfileGroup
                                        // object, and the action is marked Custom, meaning a fixed
                                        // target rather than next or previous navigation.
                                        objModel.SelectedProfile = objMapping.InterDeviceGroup.ProfileGroup;
                                        objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Custom;
                                        obJButtonModel.AssignmentValue = "Switch Profile " +
                                                                         objMapping.InterDeviceGroup.ProfileGroup.Name;
                                        // A lighting pack is added only when the mapping's
                                        // LightpackGuid is not Guid.Empty and objLightPacks holds
                                        // a pack with that Guid. The pack becomes SelectedLightPac
                                        // and its name is appended after ' , '. For example, a
                                        // profile named Work with a pack named Wave reads 'Switch
                                        // Profile Work , Wave'.
                                        if (objMapping.InterDeviceGroup.LightpackGuid != Guid.Empty)
                                        {
                                            // objLightPacks is scanned with the same Guid for the
                                            // count, the selection and the name. The count check
                                            // ensures FirstOrDefault returns a pack before its
                                            // Name is read.
                                            if (objLightPacks.Where(x => x.Guid == objMapping.InterDeviceGroup.LightpackGuid).Count() > 0)
                                            {
                                                objModel.SelectedLightPac =
                                                    objLightPacks.Where(
                                                        x => x.Guid == objMapping.InterDeviceGroup.LightpackGuid)
                                                        .FirstOrDefault();
                                                obJButtonModel.AssignmentValue = obJButtonModel.AssignmentValue +
                                                                                 " , " +
                                                                                 objLightPacks.Where(
                                                                                         x =>
                                                                                             x.Guid ==
                                                                                             objMapping
                                                                                                 .InterDeviceGroup
                                                                                                 .LightpackGuid)
                                                                                     .FirstOrDefault()
                                                                                     .Name;
                                            }
                                        }

                                        break;
                                    case InterDeviceType.Driver:
                                        // Same steps as the Daemon case, using the same
                                        // SWITCHPROFILE option text and the same lighting pack
                                        // lookup.
                                        objModel.SelectedOption = new InterdeviceOptions()
                                        {
                                            Option =
                                                Application.Current.TryFindResource(
                                                    "INTERDEVICE_OPTION_SWITCHPROFILE").ToString()
                                        };
                                        objModel.SelectedProfile = objMapping.InterDeviceGroup.ProfileGroup;
                                        objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Custom;
                                        obJButtonModel.AssignmentValue = "Switch Profile " +
                                                                         objMapping.InterDeviceGroup.ProfileGroup.Name;
                                        if (objMapping.InterDeviceGroup.LightpackGuid != Guid.Empty)
                                        {
                                            if (objLightPacks.Where(x => x.Guid == objMapping.InterDeviceGroup.LightpackGuid).Count() > 0)
                                            {
                                                objModel.SelectedLightPac =
                                                    objLightPacks.Where(
                                                        x => x.Guid == objMapping.InterDeviceGroup.LightpackGuid)
                                                        .FirstOrDefault();
                                                obJButtonModel.AssignmentValue = obJButtonModel.AssignmentValue +
                                                                                 " , " +
                                                                                 objLightPacks.Where(
                                                                                         x =>
                                                                                             x.Guid ==
                                                                                             objMapping
                                                                                                 .InterDeviceGroup
                                                                                                 .LightpackGuid)
                                                                                     .FirstOrDefault()
                                                                                     .Name;
                                            }
                                        }

                                        break;
                                    case InterDeviceType.ProfileNavigation:
                                        // Profile navigation reuses the SWITCHPROFILE option text.
                                        // The action and label come from the navigation value
                                        // below.
                                        objModel.SelectedOption = new InterdeviceOptions()
                                        {
                                            Option =
                                                Application.Current.TryFindResource(
                                                    "INTERDEVICE_OPTION_SWITCHPROFILE").ToString()
                                        };
                                        // Each navigation value maps to the
                                        // InterDevice_ProfileNavigationAssignment member of the
                                        // same name, for both the action and its localized label.
                                        // Other values leave the action and label unchanged.
                                        switch (objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment)
                                        {
                                            case ProfileNavigationAssignment.Next:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.Next;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.Next.
                                                    GetLocalizedValue();
                                                break;
                                            case ProfileNavigationAssignment.Previous:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.Previous;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.Previous.
                                                    GetLocalizedValue();
                                                break;
                                            case ProfileNavigationAssignment.GhostSwitchProfile:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.GhostSwitchProfile;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.GhostSwitchProfile.
                                                    GetLocalizedValue();
                                                break;
                                            case ProfileNavigationAssignment.Default:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.Default;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.Default.
                                                    GetLocalizedValue();
                                                break;
                                        }
                                        break;
                                    case InterDeviceType.KeyMapping:
                                        // Keymap switching uses the SWITCHKEYMAP option text.
                                        // Custom and Blank build a keymap target; Next, Previous,
                                        // Ghost and Default set only a navigation action and its
                                        // label.
                                        objModel.SelectedOption = new InterdeviceOptions()
                                        {
                                            Option =
                                                Application.Current.TryFindResource(
                                                    "INTERDEVICE_OPTION_SWITCHKEYMAP").ToString()
                                        };
                                        switch (objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType)
                                        {
                                            case KeymapAssignmentType.Custom:
                                                // Only Id is filled from the mapping; the rest of
                                                // the new Keymapping stays at its constructor
                                                // values. The label is 'Switch Keymap ' followed by
                                                // the keymap name.
                                                objModel.SelectedKeyMappingProfile = new Keymapping();
                                                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Keymap;
                                                objModel.SelectedKeyMappingProfile.Id =
                                                    objMapping.InterDeviceGroup.KeymapGroup.Id;
                                                obJButtonModel.AssignmentValue = "Switch Keymap " +
                                                                                 objMapping.InterDeviceGroup.KeymapGroup
                                                                                     .Name;
                                                // The lighting pack for a keymap switch comes from
                                                // the KeymapGroup's own LightpackGuid, not the
                                                // InterDeviceGroup's. It is added and named the same
                                                // way as for profile switches.
                                                if (objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid !=
                                                    Guid.Empty)
                                                {
                                                    if (objLightPacks
                                                        .Where(x => x.Guid == objMapping
                                                            .InterDeviceGroup.KeymapGroup.LightpackGuid).Count() > 0)
                                                    {
                                                        objModel.SelectedLightPac =
                                                            objLightPacks.Where(
                                                                x =>
                                                                    x.Guid ==
                                                                    objMapping.InterDeviceGroup.KeymapGroup
                                                                        .LightpackGuid).FirstOrDefault();
                                                        obJButtonModel.AssignmentValue =
                                                            obJButtonModel.AssignmentValue + " , " + objLightPacks
                                                                .Where(
                                                                    x => x.Guid == objMapping.InterDeviceGroup
                                                                        .KeymapGroup.LightpackGuid)
                                                                .FirstOrDefault().Name;
                                                    }
                                                }

                                                break;
                                            case KeymapAssignmentType.Blank:
                                                // Blank is handled exactly like Custom: a Keymapping
                                                // with the mapping's Id, the Keymap action, the
                                                // 'Switch Keymap ' label and the optional lighting
                                                // pack suffix.
                                                objModel.SelectedKeyMappingProfile = new Keymapping();
                                                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Keymap;
                                                objModel.SelectedKeyMappingProfile.Id =
                                                    objMapping.InterDeviceGroup.KeymapGroup.Id;
                                                obJButtonModel.AssignmentValue = "Switch Keymap " +
                                                                                 objMapping.InterDeviceGroup.KeymapGroup
                                                                                     .Name;
                                                if (objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid !=
                                                    Guid.Empty)
                                                {
                                                    if (objLightPacks
                                                        .Where(x => x.Guid == objMapping
                                                            .InterDeviceGroup.KeymapGroup.LightpackGuid).Count() >
                                                        0)
                                                    {
                                                        objModel.SelectedLightPac =
                                                            objLightPacks.Where(
                                                                x =>
                                                                    x.Guid ==
                                                                    objMapping.InterDeviceGroup.KeymapGroup
                                                                        .LightpackGuid).FirstOrDefault();
                                                        obJButtonModel.AssignmentValue =
                                                            obJButtonModel.AssignmentValue + " , " +
                                                            objLightPacks.Where(x => x.Guid ==
                                                                                objMapping.InterDeviceGroup.
                                                                                    KeymapGroup.LightpackGuid)
                                                                .FirstOrDefault().Name;
                                                    }
                                                }

                                                break;
                                            // Keymap navigation values set the action to the
                                            // matching InterDevice_ProfileNavigationAssignment
                                            // keymap member and show its localized text. No
                                            // Keymapping object is created.
                                            case KeymapAssignmentType.Next:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.KeymapNext;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.KeymapNext.
                                                    GetLocalizedValue();
                                                break;
                                            case KeymapAssignmentType.Previous:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.KeymapPrevious;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.KeymapPrevious.
                                                    GetLocalizedValue();
                                                break;
                                            case KeymapAssignmentType.Ghost:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.GhostKeymap;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.GhostKeymap.
                                                    GetLocalizedValue();
                                                break;
                                            case KeymapAssignmentType.Default:
                                                objModel.SelectedProfileAction =
                                                    InterDevice_ProfileNavigationAssignment.DefaultKeymap;
                                                obJButtonModel.AssignmentValue =
                                                    InterDevice_ProfileNavigationAssignment.DefaultKeymap.
                                                    GetLocalizedValue();
                                                break;
                                        }

                                        break;
                                }

                                // The model is attached after the switch, so the button gets it in
                                // whatever state the type's case left it.
                                obJButtonModel.ButtonAssignmentModel = objModel;
                            }

                            #endregion

                            #region TextBlock Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsTextBlock)
                            {
                                new TextFunctionModel();
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("TEXT FUNCTION");
                                }

                                // The mapping's text is shown as the label unchanged, with no
                                // title-casing in this branch. The attached TextFunctionModel is
                                // created empty.
                                obJButtonModel.AssignmentValue = objMapping.TextBlockGroup.Text;
                                obJButtonModel.ButtonAssignmentModel = new TextFunctionModel();
                                obJButtonModel.Assignment =
                                    AssignmentType.TextFunction.GetStringValue();
                            }

                            #endregion

                            #region Switch Profile Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsProfileNavigation ||
                                     objMapping.MappingGroup == MappingGroup.IsNextProfile ||
                                     objMapping.MappingGroup == MappingGroup.IsPrevProfile)
                            {
                                // IsProfileNavigation, IsNextProfile and IsPrevProfile are handled
                                // alike. Whether the button targets a fixed profile or navigates
                                // comes from the mapping data, not from which of the three groups
                                // it has.
                                obJButtonModel.Assignment =
                                    AssignmentType.SwitchProfile.GetStringValue();
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("SWITCH PROFILE");
                                }

                                // SelectedProfile is the mapping's ProfileGroup object itself, and
                                // its ProfileId decides the Custom case below.
                                SwitchProfileModel objSwitchProfile = new SwitchProfileModel();
                                objSwitchProfile.SelectedProfile = objMapping.ProfileGroup;
                                // A ProfileId other than Guid.Empty selects the Custom action and
                                // shows the profile's name. The navigation checks run afterwards,
                                // so a Next, Previous, GhostSwitchProfile or Default value
                                // replaces both the action and the label even when a profile is
                                // set.
                                if (objSwitchProfile.SelectedProfile.ProfileId != Guid.Empty)
                                {
                                    objSwitchProfile.SelectedProfileAction =
                                        InterDevice_ProfileNavigationAssignment.Custom;
                                    obJButtonModel.AssignmentValue = objSwitchProfile.SelectedProfile.Name;
                                }

                                if (
                                    objMapping.ProfileNavigationGroup.ProfileNavigationAssignment ==
                                    ProfileNavigationAssignment.Next)
                                {
                                    objSwitchProfile.SelectedProfileAction =
                                        InterDevice_ProfileNavigationAssignment.Next;
                                    obJButtonModel.AssignmentValue =
                                        InterDevice_ProfileNavigationAssignment.Next.GetLocalizedValue();

                                }
                                else if (
                                    objMapping.ProfileNavigationGroup.ProfileNavigationAssignment ==
                                    ProfileNavigationAssignment.Previous)
                                {
                                    objSwitchProfile.SelectedProfileAction =
                                        InterDevice_ProfileNavigationAssignment.Previous;
                                    obJButtonModel.AssignmentValue =
                                        InterDevice_ProfileNavigationAssignment.Previous.GetLocalizedValue();
                                }
                                else if (
                                    objMapping.ProfileNavigationGroup.ProfileNavigationAssignment ==
                                    ProfileNavigationAssignment.GhostSwitchProfile)
                                {
                                    objSwitchProfile.SelectedProfileAction =
                                        InterDevice_ProfileNavigationAssignment.GhostSwitchProfile;
                                    obJButtonModel.AssignmentValue =
                                        InterDevice_ProfileNavigationAssignment.GhostSwitchProfile
                                            .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.ProfileNavigationGroup.ProfileNavigationAssignment ==
                                    ProfileNavigationAssignment.Default)
                                {
                                    objSwitchProfile.SelectedProfileAction =
                                        InterDevice_ProfileNavigationAssignment.Default;
                                    obJButtonModel.AssignmentValue =
                                        InterDevice_ProfileNavigationAssignment.Default.GetLocalizedValue();
                                }

                                // The lighting pack is matched by LightpacGroup.Guid against
                                // objLightPacks. When found, SwitchLightpacsProfile is set, the
                                // pack is selected and its name is appended after ' , ', as in the
                                // inter-device cases.
                                if (objMapping.LightpacGroup.Guid != Guid.Empty)
                                {
                                    if (objLightPacks.Where(x => x.Guid == objMapping.LightpacGroup.Guid).Count() > 0)
                                    {
                                        objSwitchProfile.SwitchLightpacsProfile = true;
                                        objSwitchProfile.SelectedLightPac =
                                            objLightPacks.Where(x => x.Guid == objMapping.LightpacGroup.Guid)
                                                .FirstOrDefault();
                                        obJButtonModel.AssignmentValue = obJButtonModel.AssignmentValue + " , " +
                                                                         objLightPacks
                                                                             .Where(x => x.Guid ==
                                                                                         objMapping.LightpacGroup.Guid)
                                                                             .FirstOrDefault().Name;
                                    }
                                }

                                obJButtonModel.ButtonAssignmentModel = objSwitchProfile;
                            }

                            #endregion

                            #region Lightpack Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsLightpack)
                            {
                                // A lighting pack assignment shows the pack name stored in the
                                // mapping and attaches an empty SwitchLightingModel. objLightPacks
                                // is not consulted here.
                                obJButtonModel.AssignmentValue = objMapping.LightpacGroup.Name;
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("SWITCH LIGHTING");
                                }

                                obJButtonModel.ButtonAssignmentModel = new SwitchLightingModel();
                                obJButtonModel.Assignment =
                                    AssignmentType.SwitchLightPack.GetStringValue();
                            }

                            #endregion

                            #region Macro Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsMacro)
                            {
                                // The macro is fetched by Id from objMacroClient. When Get returns
                                // null, the label falls back to an empty string.
                                var macro = objMacroClient.Get(objMapping.MacroGroup.Id);
                                obJButtonModel.AssignmentValue = macro?.Name ?? string.Empty;
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("MACRO");
                                }

                                // RepeatCount is copied directly, and the option's Id is the
                                // integer value of MacroPlaybackOption. The switch adds the
                                // option's display string from PlayBackOptionsEnum; an option
                                // value not listed keeps only its Id.
                                MacrosConfigrationModel model = new MacrosConfigrationModel();
                                model.RepeatCount = objMapping.MacroGroup.RepeatCount;
                                model.SelectedPlybackOption.Id = (int)objMapping.MacroGroup.MacroPlaybackOption;
                                switch (objMapping.MacroGroup.MacroPlaybackOption)
                                {
                                    case MacroPlaybackOption.ApplicationFocus:
                                        model.SelectedPlybackOption.Option =
                                            PlayBackOptionsEnum.ApplicationFocus
                                            .GetStringValue();
                                        break;
                                    case MacroPlaybackOption.DefineRepeatCount:
                                        model.SelectedPlybackOption.Option =
                                            PlayBackOptionsEnum.DefineRepeatCount
                                            .GetStringValue();
                                        break;
                                    case MacroPlaybackOption.HoldToRepeat:
                                        model.SelectedPlybackOption.Option =
                                            PlayBackOptionsEnum.HoldToRepeat.GetStringValue();
                                        break;
                                    case MacroPlaybackOption.PressAndReleaseToRepeat:
                                        model.SelectedPlybackOption.Option =
                                            PlayBackOptionsEnum.PressAndReleaseToRepeat
                                            .GetStringValue();
                                        break;
                                    case MacroPlaybackOption.MacroKeyScreen:
                                        model.SelectedPlybackOption.Option =
                                            PlayBackOptionsEnum.MacroKeyScreen
                                            .GetStringValue();
                                        break;
                                }
                                 UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                                // IsMacro is set back to true after being cleared above. Validity
                                // is recomputed: the macro's own IsValid check comes first, and
                                // only a valid macro goes on to the mapping's IsValidExtension
                                // check. Either failing marks the button invalid, and the value
                                // set before the branch, including the GhostMode override, is
                                // discarded.
                                obJButtonModel.IsMacro = true;
                                obJButtonModel.IsInvalidForOBM = !(macro.IsValid());
                                if (!obJButtonModel.IsInvalidForOBM)
                                {
                                    obJButtonModel.IsInvalidForOBM = !(objMapping.IsValidExtension());
                                }
                                obJButtonModel.ButtonAssignmentModel = model;
                                obJButtonModel.Assignment = AssignmentType.Macro.GetStringValue();
                            }

                            #endregion

                            #region Multimedia Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsMultimedia)
                            {
                                // Each MultimediaAssignment value gets the localized text of the
                                // MultimediaAssignmentType with the same name. An unmatched value
                                // keeps the previous label.
                                if (objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.Mute)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.Mute.GetLocalizedValue();

                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.VolumeDown)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.VolumeDown
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.VolumeUp)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.VolumeUp
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.Rewind)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.Rewind
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.PlayPause)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.PlayPause
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.Stop)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.Stop.GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.DefaultMultimedia)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.DefaultMultimedia
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.GhostMultimedia)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.GhostMultimedia
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.Forward)
                                {
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.Forward
                                        .GetLocalizedValue();
                                }
                                else if (
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.Previous ||
                                    objMapping.MultimediaGroup.MultimediaAssignment ==
                                    MultimediaAssignment.PreviousTrack)
                                {
                                    // Previous and PreviousTrack share the PreviousTrack label, so
                                    // the button text does not distinguish them.
                                    obJButtonModel.AssignmentValue =
                                        MultimediaAssignmentType.PreviousTrack
                                        .GetLocalizedValue();
                                }

                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("MULTIMEDIA");
                                }

                                // Non-default multimedia mappings record AssignmentType.Multimedia
                                // and get a fresh MultimediaModel that carries no data from the
                                // mapping.
                                obJButtonModel.ButtonAssignmentModel = new MultimediaModel();
                                obJButtonModel.Assignment =
                                    AssignmentType.Multimedia.GetStringValue();
                            }

                            #endregion

                            #region KeyboardFunction Mapping

                            else if (
                                objMapping.MappingGroup == MappingGroup.IsKeyboardFunction)
                            {
                                // The label is the modifier name from RzKeyConverter followed
                                // directly by the key name from _keyLib, with no separator added
                                // here. The key name depends on the scan code, on whether the fn
                                // flag is set in the modifier flags, and on the current device's
                                // layout. A null KeyGroup leaves the label empty.
                                var keyboardvalue = string.Empty;
                                if (objMapping.KeyGroup != null)
                                {
                                    keyboardvalue = RzKeyConverter.GetRzModifierName((int)objMapping.KeyGroup.KeyAssignment.Modifier);
                                    keyboardvalue += _keyLib.GetKeyName(objMapping.KeyGroup.KeyAssignment.Scancode, objMapping.KeyGroup.KeyAssignment.Modifier.HasFlag(Contract.MappingsLib.Modifier.fn), ApplicationSetting._instance.CurrentDevice.Layout);
                                }

                                obJButtonModel.AssignmentValue = keyboardvalue;

                                // Passes the mapping, the label just built and the button key to
                                // the shared keyboard-function helper. This happens after
                                // AssignmentValue is set.
                                _keyboardFunctionCommon.SetKeyboardFunctionAssignmentValue(
                                    objMapping, keyboardvalue,
                                    obJButtonModel.ButtonKey);
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("KEYBOARD FUNCTION");
                                }

                                obJButtonModel.ButtonAssignmentModel = new KeyboardFunctionModel();
                                obJButtonModel.Assignment =
                                    AssignmentType.KeyboardFunction.GetStringValue();
                                // The turbo state is fully reset from the mapping. A null KeyGroup
                                // turns turbo off and sets the speed to 0, whereas the mouse
                                // branch leaves the speed untouched when turbo is off.
                                obJButtonModel.TurboModeKeyboard.IsEnabled = objMapping.KeyGroup != null && objMapping.KeyGroup.TurboMode.IsTurbo;
                                obJButtonModel.TurboModeKeyboard.TurboSpeed =
                                    objMapping.KeyGroup == null ? 0 : objMapping.KeyGroup.TurboMode.KeysPerSecond;
                            }

                            #endregion

                            #region Disable Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsDisable)
                            {
                                // Disable shows the localized Disable label and attaches an empty
                                // DisableModel.
                                obJButtonModel.AssignmentValue =
                                    DisableAssignmentType.Disable.GetLocalizedValue();
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("DISABLE");
                                }

                                obJButtonModel.ButtonAssignmentModel = new DisableModel();
                                obJButtonModel.Assignment = AssignmentType.Disable.GetStringValue();
                            }

                            #endregion

                            #region Launch Program Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsLaunchProgram)
                            {
                                var objLaunchProgram = new LaunchProgramsModel();
                                // A non-empty Path takes precedence over Url. The label is the
                                // last segment after splitting on backslashes, so C:\Tools\app.exe
                                // shows app.exe, and SelectedProgram is set. Only when Path is
                                // empty is the Url shown whole, with SelectedWebsite set. If both
                                // are empty, the previous label stays and neither flag is set.
                                if (objMapping.LaunchGroup.Path != "")
                                {
                                    var lastIndex = objMapping.LaunchGroup.Path.Split('\\').Length - 1;
                                    obJButtonModel.AssignmentValue = objMapping.LaunchGroup.Path.Split('\\')[lastIndex];
                                    objLaunchProgram.SelectedProgram = true;
                                }
                                else if (objMapping.LaunchGroup.Url != "")
                                {
                                    obJButtonModel.AssignmentValue = objMapping.LaunchGroup.Url;
                                    objLaunchProgram.SelectedWebsite = true;
                                }

                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    item.IsSelected = item.FunctionKey.Equals("LAUNCH PROGRAM");
                                }

                                obJButtonModel.ButtonAssignmentModel = objLaunchProgram;
                                obJButtonModel.Assignment =
                                    AssignmentType.LaunchProgram.GetStringValue();
                            }

                            #endregion

                            #region HyperShift Mapping

                            else if (objMapping.MappingGroup == MappingGroup.IsHypershift)
                            {
                                // Hypershift uses the plain string value of
                                // HyperShiftAssignmentType, not a localized one.
                                obJButtonModel.AssignmentValue =
                                    HyperShiftAssignmentType.Hypershift
                                    .GetStringValue();
                                foreach (var item in obJButtonModel.FunctionList)
                                {
                                    // Every function other than IXTELIN HYPERSHIFT is deselected
                                    // and that one is selected. When the profile is in dual mode
                                    // the button is also disabled, and IsDisabled is never set
                                    // back to false in this method.
                                    if (item.FunctionKey.Equals("IXTELIN HYPERSHIFT") == false)
                                        item.IsSelected = false;
                                    else
                                    {
                                        if (objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
                                        {
                                            obJButtonModel.IsDisabled = true;
                                        }
                                        item.IsSelected = true;
                                    }
                                }

                                obJButtonModel.ButtonAssignmentModel = new HypershiftModel();
                                obJButtonModel.Assignment = AssignmentType.IxtelinHypershift.GetStringValue();
                            }

                            #endregion

                            // Every non-default branch ends by marking the button mapped, unless
                            // the mapping group itself is IsDefault.
                            if (objMapping.MappingGroup != MappingGroup.IsDefault)
                            {
                                obJButtonModel.IsMapped = true;
                            }

                            // In dual mode, a Set1000 sensitivity value unmarks the button
                            // whatever the mapping group is, because SensitivityGroup is read here
                            // for every non-default mapping.
                            if (objDarleneVM.GetDarlene.SelectedProfile.IsDualMode && objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Set1000)
                            {
                                obJButtonModel.IsMapped = false;
                            }
                        }

                        #endregion

                        // Default mappings get a lowercase-then-title-case pass, because
                        // ToTitleCase keeps all-capital words unchanged. 'DOUBLE CLICK' would stay
                        // as it is, but lowercased first it becomes 'Double Click'. A dual-mode
                        // Set1000 mapping reset above also has IsDefault true now, so this pass
                        // runs for it too.
                        if( objMapping.IsDefault)
                        {
                            obJButtonModel.AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(obJButtonModel.AssignmentValue.ToLower());
                        }
                    }

                }
            }
            // After all mappings are applied, focus and function selection are restored for the
            // button that was last selected. In each group, the button with the same key is
            // focused, the function list control is bound to its FunctionList, and the saved
            // button's selected function is copied over by FunctionKey.
            if (lastSelectedButtonModel != null)
            {
                foreach (var objButtonGroup in objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup)
                {
                    var obJButtonModel = objButtonGroup.ButtonList.FirstOrDefault(x => x.ButtonKey.Equals(lastSelectedButtonModel.ButtonKey));
                    if (obJButtonModel != null)
                    {
                        obJButtonModel.IsFocused = true;

                        // ItemsSource is rebound for each group that holds the key, so when
                        // several groups match, the list of the last one found is shown.
                        ButtonAssignmentFunctions.ItemsSource = obJButtonModel.FunctionList;
                        var selectedFunction =
                            lastSelectedButtonModel.FunctionList.FirstOrDefault(x => x.IsSelected.Equals(true));

                        // When the saved button had no selected function, the selections made by
                        // the mapping loop are left as they are.
                        if (selectedFunction != null)
                        {
                            foreach (var objFunction in obJButtonModel.FunctionList)
                            {
                                // Matches by FunctionKey rather than by object, because the saved
                                // model's entries and the reloaded button's entries are separate
                                // lists.
                                objFunction.IsSelected = objFunction.FunctionKey == selectedFunction.FunctionKey;
                            }
                        }
                    }
                }
            }

            if (objDarleneVM.GetDarlene.SelectedProfile != null)
            {
                // The main window's tab menu is updated only when loading the normal layer.
                // Dispatcher.Invoke runs the update on the UI thread and waits for it to finish
                // before continuing.
                if (!isHyperShift)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // The application's main window is cast to MainWindow to reach
                        // DynamicTabMenuItem, which receives the selected device and profile.
                        var objWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
                        objWindow.DynamicTabMenuItem.SelectedDevice = objDarleneVM.GetDarlene.SelectedDevice.Device;
                        objWindow.DynamicTabMenuItem.GetSelectedProfile = objDarleneVM.GetDarlene.SelectedProfile;
                    }));
                }

                // The first button group gets topViewImage as its image on both layers.
                objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup[0].GroupImage = topViewImage;
            }
            // The filter combo box's selection-changed handler is called directly with null event
            // arguments, so the current filter is applied again to the updated buttons.
            cmbButtonsFilter_SelectionChanged(cmbButtonsFilter, null);
        }


        #endregion
    }

    #endregion

}
