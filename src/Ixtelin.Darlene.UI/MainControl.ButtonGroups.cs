/*
 * Loads a JSON list of button groups from a text file next to the running assembly and rebuilds
 * the selected profile's groups from it on each refresh. The refresh fills localized labels for
 * the first group, swaps paired buttons when the device is not right-handed, and applies
 * hyper-shift hiding last. The other handlers filter group visibility by mapped state and reset
 * focus and panels when the profile changes. They also cap left-click assignments, route a save
 * dialog's result, and build a macro settings model from a pipe-separated assignment string. The
 * onboard memory panel slides open and shut, and the shared IsAnimationOnGoing flag guards each
 * toggle until its animation completes. LoadButtonGroups must run before RefresButtonGroup;
 * otherwise btnGroupListJson is null and the profile keeps its current groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Plugins;
using Ixtelin.Synapse3.SaveRemappedButton;
using Ixtelin.Synapse3.Darlene;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Reads the whole file into btnGroupListJson, and the using block disposes the reader.
        /// StreamReader throws if ButtonAssignmentList.txt is missing from the assembly's folder.
        /// </summary>
        private void LoadButtonGroups()
        {
            using (StreamReader r = new StreamReader(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/ButtonAssignmentList.txt"))
            {
                btnGroupListJson = r.ReadToEnd();
            }
        }
        /// <summary>
        /// Rebuilds and relabels the selected profile's button groups. The steps run in a fixed
        /// order: deserialize, hide by installed modules, relabel group 0, swap for left-handed
        /// use, then apply hyper-shift hiding.
        /// </summary>
        private void RefresButtonGroup(bool isHyperShift)
        {
            if (btnGroupListJson != null)
            {
                // Each call replaces the collection with a fresh deserialized copy, so changes
                // made to the previous group objects are dropped. When the JSON is null, the
                // existing collection is kept and still relabeled below.
                objDarleneVM.SelectedProfile.GetSetButtonGroup = JsonConvert.DeserializeObject<ObservableCollection<ButtonGroup>>(btnGroupListJson);
            }
            Ixtelin.Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper.HideFunctionBasedOnModulesInstalled(objDarleneVM.SelectedProfile.GetSetButtonGroup);

            // Only the first group is relabeled, so the collection must hold at least one group.
            // Keys not listed in the chain keep their deserialized DefaultValue.
            foreach (ButtonModel btn in objDarleneVM.SelectedProfile.GetSetButtonGroup[0].ButtonList)
            {
                if (btn.ButtonKey == MouseAssignmentType.LeftClick.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.LeftClick);
                }
                else if (btn.ButtonKey == MouseAssignmentType.RightClick.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.RightClick);
                }
                else if (btn.ButtonKey == MouseAssignmentType.MouseButton1.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton1);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ThreeClicks.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ThreeClicks);
                }
                else if (btn.ButtonKey == SensitivityAssignmentType.SensitivityToggle.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityToggle);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollClick.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollClick);
                }
                else if (btn.ButtonKey == MouseAssignmentType.MouseButton5.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton5);
                }
                else if (btn.ButtonKey == MouseAssignmentType.Button5.ToString())
                {
                    // The Button5 key takes the MouseButton5 label, and Button4 takes the
                    // MouseButton4 label below. Each pair therefore starts with the same text
                    // before any left-handed swap.
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton5);
                }
                else if (btn.ButtonKey == MouseAssignmentType.MouseButton4.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton4);
                }
                else if (btn.ButtonKey == MouseAssignmentType.Button4.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton4);
                }
                else if (btn.ButtonKey == SensitivityAssignmentType.Decrease.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Decrease);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollTiltLeft.ToString())
                {
                    // The ScrollTiltLeft and ScrollTiltRight keys take the ScrollLeft and
                    // ScrollRight labels.
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollLeft);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollTiltRight.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollRight);

                }
                else if (btn.ButtonKey == MouseAssignmentType.SwitchProfile.ToString())
                {
                    // The label for SwitchProfile comes from the
                    // InterDevice_ProfileNavigationAssignment enum, not from MouseAssignmentType.
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.SwitchProfile);
                }
                else if (btn.ButtonKey == MouseAssignmentType.DPI.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.DPI);
                }
            }
            // For a device that is not right-handed, every group swaps three pairs. First() throws
            // InvalidOperationException if any group lacks one of the six keys, so each group must
            // contain LeftClick, RightClick, MouseButton5, Button5, MouseButton4 and Button4.
            if (!objDarleneVM.GetDarlene.IsRightHanded)
            {
                foreach (ButtonGroup buttonGroup in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                {
                    var leftButton = buttonGroup.ButtonList.Where(x => x.ButtonKey == "LeftClick");
                    var rightButton = buttonGroup.ButtonList.Where(x => x.ButtonKey == "RightClick");
                    // Example: LeftClick holds assignment A and label "a", and RightClick holds B
                    // and "b". After the swap, LeftClick holds B and "b", and RightClick holds A
                    // and "a".
                    swap(leftButton.First(), rightButton.First());

                    var MouseButton5 = buttonGroup.ButtonList.Where(x => x.ButtonKey == "MouseButton5");
                    var Button5 = buttonGroup.ButtonList.Where(x => x.ButtonKey == "Button5");
                    swap(MouseButton5.First(), Button5.First());

                    var MouseButton4 = buttonGroup.ButtonList.Where(x => x.ButtonKey == "MouseButton4");
                    var Button4 = buttonGroup.ButtonList.Where(x => x.ButtonKey == "Button4");
                    swap(MouseButton4.First(), Button4.First());

                }
            }
            if(isHyperShift)
            {
                // Hyper-shift hiding runs after the relabeling and swaps, so it acts on the final
                // labels.
                ButtonGroup.HideFunction(objDarleneVM.SelectedProfile.GetSetButtonGroup);
            }
        }

        /// <summary>
        /// Exchanges only AssignmentValue and DefaultValue between the two models. ButtonKey and
        /// all other properties stay on their original objects.
        /// </summary>
        private void swap(ButtonModel firstBtn, ButtonModel secBtn)
        {
            var firstassignvalue = firstBtn.AssignmentValue;
            var firstdefaultvalue = firstBtn.DefaultValue;
            firstBtn.AssignmentValue = secBtn.AssignmentValue;
            firstBtn.DefaultValue = secBtn.DefaultValue;
            secBtn.AssignmentValue = firstassignvalue;
            secBtn.DefaultValue = firstdefaultvalue;
        }

        /// <summary>
        /// Handles the filter selection. The Customized item shows a group only if at least one of
        /// its buttons is mapped, and the All Buttons item shows every group.
        /// </summary>
        private void cmbButtonsFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbItem_Customized.IsSelected)
            {
                foreach (ButtonGroup BtnGrp in objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup)
                {
                    // Example: a group of three buttons with none mapped gives mapCount 0 and is
                    // hidden. One mapped button makes the group visible again.
                    int mapCount = BtnGrp.ButtonList.Count(c => c.IsMapped);
                    if (mapCount == 0)
                    {
                        BtnGrp.IsGroupVisible = false;
                    }
                    else
                        BtnGrp.IsGroupVisible = true;
                }
            }
            else if (cmbItem_AllButtons.IsSelected)
            {
                if (objDarleneVM != null)
                {
                    foreach (ButtonGroup BtnGrp in objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup)
                    {
                        BtnGrp.IsGroupVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the customize screen after a profile switch. It reloads mappings for the current
        /// device handle, reloads key status with the profile's dual-mode flag, clears button
        /// focus, rebinds the top view, closes open panels and restores group 0's image.
        /// </summary>
        private void CustomizeScreenActionOnProfileChanged()
        {
            objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            if (objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
            {
                LoadKeysStatus(true);
            }
            else
                LoadKeysStatus(false);
            foreach (ButtonGroup grp in objDarleneVM.SelectedProfile.GetSetButtonGroup)
            {
                // ToList makes a snapshot list to call ForEach on, but it holds the same model
                // objects, so IsFocused is cleared on the real buttons.
                grp.ButtonList.ToList<ButtonModel>().ForEach(c =>
                {
                    c.IsFocused = false;
                });
            }
            // The check compares exact types, so a subclass of DarleneTopViewControl in
            // PluginViewContent would not be rebound.
            if (PluginViewContent.Content.GetType() == typeof(DarleneTopViewControl))
            {
                objDarleneTopViewControl.AssignmentBinding();
            }

            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible,((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible);
            }

            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible);
            }
            // Group 0's image is restored to topViewImage, which is the same group that
            // RefresButtonGroup relabels.
            objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup[0].GroupImage = topViewImage;
        }

        /// <summary>
        /// Replaces the cached mappings from outside this control. The next profile change
        /// overwrites them again by reloading them from objMappingClient.
        /// </summary>
        public void SetMappings(Mappings mappings)
        {

            objKeyMappingList = mappings;
        }

        private void helpbtn_MouseEnter(object sender, MouseEventArgs e)
        {
            // The tooltip opens on hover and on mouse-up, placed to the right of helpbtn. It
            // closes only on mouse leave.
            helpbtn_toolTip.IsOpen = true;
            helpbtn_toolTip.PlacementTarget = helpbtn;
            helpbtn_toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }

        private void helpbtn_MouseLeave(object sender, MouseEventArgs e)
        {
            helpbtn_toolTip.IsOpen = false;
        }

        private void helpbtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            helpbtn_toolTip.IsOpen = true;
            helpbtn_toolTip.PlacementTarget = helpbtn;
            helpbtn_toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }

        private void helpbtn_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Check if left click assign to two buttons
        /// </summary>
        /// <returns></returns>
        private bool CanAssignLeftClick()
        {
            // Dual mode skips the count and reports true. Otherwise the method counts buttons
            // whose assignment matches the LeftClick entry of OthersDictionary, stopping at two.
            bool result = false;
            if (objDarleneVM.GetDarlene.SelectedProfile.IsDualMode == true)
            {
                return true;
            }
            int buttonCount = 0;
            foreach (ButtonGroup BtnGrp in ((DarleneVM)this.DataContext).GetDarlene.SelectedProfile.GetSetButtonGroup)
            {

                foreach (ButtonModel BtnMdl in BtnGrp.ButtonList)
                {
                    // Spaces are removed from both sides, so "Left Click" and "LeftClick" compare
                    // equal. First() throws if OthersDictionary has no LeftClick key, and the
                    // lookup is repeated for every button.
                    if (BtnMdl.AssignmentValue.Replace(" ", "") == ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "LeftClick").First().Value.Replace(" ", ""))
                    {
                        buttonCount = buttonCount + 1;
                    }
                    // Breaking both loops at two means buttonCount never exceeds 2, so the test
                    // below is true exactly when two buttons already carry left click.
                    if (buttonCount == 2)
                        break;
                }
                if (buttonCount == 2)
                    break;
            }
            if (buttonCount > 1)
            {
                result = true; //Left click can not be assign another button
            }
            else
            {
                result = false;
            }
            return result;
        }

        private string SaveRemappedResult(Ixtelin.Synapse3.SaveRemappedButton.MainWindow objWindow)
        {
            // Dispatches on the dialog's result string to the matching popup handler, passing the
            // dialog as sender. Any other string runs no handler.
            switch (objWindow.result)
                {
                    case "Cancel":
                        btnPopupReturn_Click(objWindow, new RoutedEventArgs());    //Return
                        break;
                    case "DontSave":  // Don't save
                        btnPopupDontSave_Click(objWindow, new RoutedEventArgs());
                  
                        break;
                    case "Save":
                        btnPopupSave_Click(objWindow, new RoutedEventArgs());
                        break;
                }
            // The string is returned unchanged so the caller can branch on the same outcome.
            return objWindow.result;
        }

        public List<Contract.Common.Profile> GetDeviceProfiles(long handle)
        {
            // Passes straight through to the profile controller client for the given device
            // handle.
            return objProfileControllerClient.GetProfilesByDeviceHandle(handle);
        }
        private void onBoardProfilesIconPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The guard drops clicks while a slide animation runs. Only the two Completed handlers
            // clear it.
            if(IsAnimationOnGoing)
            {
                return;
            }
            else
            {
                IsAnimationOnGoing = true;
            }
            // Opening or closing the panel dismisses the hybrid storage hint. Saving
            // IsHybridStorageFirstLoad as false through UpdateSetting keeps the hint from showing
            // again.
            if (popUpHybirdStorage.Visibility == Visibility.Visible)
            {
                popUpHybirdStorage.Visibility = Visibility.Hidden;
                animationHybridStorage.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // A collapsed panel opens. It is made visible first so the width can animate from 0 to
            // 270 over 0.5 seconds, with an elastic ease-out that has no oscillations.
            if (onBoardMemPanel.Visibility == Visibility.Collapsed)
            {   
                DoubleAnimation ObjAnimation = new DoubleAnimation();
                ObjAnimation.BeginTime = TimeSpan.FromSeconds(0);
                ObjAnimation.Duration = TimeSpan.FromSeconds(0.5);
                ObjAnimation.From = 0;
                ObjAnimation.To = 270;

                onBoardMemPanel.Visibility = Visibility.Visible;
                ObjAnimation.EasingFunction = new ElasticEase
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 0,
                    Springiness = 3
                };
                ObjAnimation.Completed += new EventHandler(OpenOnBoardMemPanelAnimation_Completed);

                onBoardMemPanel.BeginAnimation(FrameworkElement.WidthProperty, ObjAnimation);
            }
            else
            {
                // Closing while the first-load popup is visible dismisses it and saves IsFirstLoad
                // as false. After that, OpenOnBoardMemPanelAnimation_Completed no longer shows it.
                if (popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    popUpFirstLoad.Visibility = Visibility.Collapsed;
                    animationOnBoard.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }

                // The width animates from 270 back to 0 with the same timing and easing as the
                // opening.
                DoubleAnimation ObjAnimation = new DoubleAnimation();
                ObjAnimation.BeginTime = TimeSpan.FromSeconds(0);
                ObjAnimation.Duration = TimeSpan.FromSeconds(0.5);
                ObjAnimation.From = 270;
                ObjAnimation.To = 0;
                ObjAnimation.EasingFunction = new ElasticEase
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 0,
                    Springiness = 3
                };
                ObjAnimation.Completed += new EventHandler(CloseOnBoardMemPanelAnimation_Completed);
                onBoardMemPanel.BeginAnimation(FrameworkElement.WidthProperty, ObjAnimation);
            }
        }

        /// <summary>
        /// The panel collapses only after its width reaches 0, then the guard is released for the
        /// next toggle.
        /// </summary>
        private void CloseOnBoardMemPanelAnimation_Completed(object sender, EventArgs e)
        {
            onBoardMemPanel.Visibility = Visibility.Collapsed;
            IsAnimationOnGoing = false;
        }

        private void onBoardProfilesIconBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            // Builds a new brush from the hex string on each hover. The leave handler restores the
            // other color.
            onBoardProfilesIconBorder.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#A0CD5A");
        }

        private void onBoardProfilesIconBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            onBoardProfilesIconBorder.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#B9B9B9");
        }

        /// <summary>
        /// The first-load popup and its animation appear only after the panel has fully opened, and
        /// only while IsFirstLoad is still set.
        /// </summary>
        private void OpenOnBoardMemPanelAnimation_Completed(object sender, EventArgs e)
        {
            if (ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad)
            {
                popUpFirstLoad.Visibility = Visibility.Visible;
                animationOnBoard.Visibility = Visibility.Visible;
            }
            IsAnimationOnGoing = false;
        }

        private void onBoardMemButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs the same closing animation as the icon toggle. It neither checks nor sets
            // IsAnimationOnGoing, yet its completion handler clears that flag and collapses the
            // panel.
            DoubleAnimation objAnimation = new DoubleAnimation();
            objAnimation.BeginTime = TimeSpan.FromSeconds(0);
            objAnimation.Duration = TimeSpan.FromSeconds(0.5);
            objAnimation.From = 270;
            objAnimation.To = 0;
            objAnimation.EasingFunction = new ElasticEase
            {
                EasingMode = EasingMode.EaseOut,
                Oscillations = 0,
                Springiness = 3
            };
            objAnimation.Completed += new EventHandler(CloseOnBoardMemPanelAnimation_Completed);
            onBoardMemPanel.BeginAnimation(FrameworkElement.WidthProperty, objAnimation);
        }

        private void onBoardProfilesList_GiveFeedback(object sender, System.Windows.GiveFeedbackEventArgs e)
        {
            // Shows the closed-hand cursor from this control's resources during a drag. Setting
            // Handled stops WPF from applying its default drag cursors.
            Mouse.SetCursor(((FrameworkElement)this.Resources["CursorHandClose"]).Cursor);
            e.Handled = true;
        }

        /// <summary>
        /// Switches the main tab menu to the Chroma module. The casts throw if the window has no
        /// MainTabMenu or its DataContext is not a TabMenuVM, and the resource lookup must succeed
        /// before ToString.
        /// </summary>
        private void configureLightpacs_Click(object sender, RoutedEventArgs e)
        {
            ((Synapse3.ViewModel.TabMenuVM)((Synapse3.DynamicTabMenuControl.TabMenu)Window.GetWindow(this).FindName("MainTabMenu")).DataContext).CurentPlugin = new PluginModel
            {
                Name = Application.Current.TryFindResource(Constants.IXTELIN_CHROMA_MODULE).ToString().ToUpper(),
                PluginCode = Constants.IXTELIN_CHROMA_MODULE,
                Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)PluginType.Lighting).Select(p => p.Key).FirstOrDefault()
            };
        }

        private void CalibrationPanel_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Forwards the wheel to the parent ScrollViewer, so the sender must be a StackPanel
            // whose direct parent is a ScrollViewer. Example: one notch up gives a Delta of 120,
            // which lowers the vertical offset by 120.
            var scrollviewer = ((sender as StackPanel).Parent as ScrollViewer);
            scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
        }

        public void UpdateMacroSettings(string assignment)
        {
            // The fields are split on '|': [0] is the macro name, [1] the playback option id, [2]
            // the playback option text and [3] the repeat count. An empty string yields one empty
            // field, so indexes past 0 are read only inside the non-empty branch.
            string[] AssignmentMacroValue = assignment.Split('|');
            MacrosConfigrationModel baseModel = new MacrosConfigrationModel();
            baseModel.AvailableMacros = objMacroClient.GetAllNameAndIdOnly();
            if (assignment != string.Empty)
            {
                var macro = baseModel.AvailableMacros.Where<Contract.MacroLib.Macro>(P => P.Name == AssignmentMacroValue[0]);
                // Where is lazy, so Convert.ToInt16 on field 1 runs only when FirstOrDefault
                // enumerates it below. For an infinite-loop macro it never runs.
                var playBackOption = baseModel.PlaybackOptions.Where<PlaybackOption>(P => P.Id == Convert.ToInt16(AssignmentMacroValue[1]));
                baseModel.SelectedMacro = macro.FirstOrDefault<Contract.MacroLib.Macro>();
                // A repeat count is set only when a fourth field exists. Example: "M|1|x|3" gives
                // name M, option id 1 and repeat count 3.
                if (AssignmentMacroValue.Length > 3)
                {
                    baseModel.RepeatCount = Convert.ToInt16(AssignmentMacroValue[3]);
                }
                UpdateMacroPaybackSettings(macro.FirstOrDefault(), baseModel.PlaybackOptions);
                // The null-conditional makes an unknown macro name fall into the id-based branch.
                // An infinite-loop macro is forced to LoopOption whatever id the string holds.
                if (macro.FirstOrDefault()?.Type != Contract.MacroLib.MacroType.InfiniteLoop)
                {
                    baseModel.SelectedPlybackOption = playBackOption.FirstOrDefault<PlaybackOption>();
                }
                else
                {
                    baseModel.SelectedPlybackOption = baseModel.PlaybackOptions.Where<PlaybackOption>(p => p.Id == (int)PlaybackOptionsEnum.LoopOption).FirstOrDefault<PlaybackOption>();
                }
            }
            else if (baseModel.AvailableMacros.Count > 0)
            {
                // With an empty assignment, the first available macro is the default. Its playback
                // option is LoopOption for an infinite loop, or else the first option in the list.
                baseModel.SelectedMacro = baseModel.AvailableMacros.FirstOrDefault<Contract.MacroLib.Macro>();
                UpdateMacroPaybackSettings(baseModel.SelectedMacro, baseModel.PlaybackOptions);
                if (baseModel.SelectedMacro.Type == Contract.MacroLib.MacroType.InfiniteLoop)
                {
                    baseModel.SelectedPlybackOption = baseModel.PlaybackOptions.Where(p => p.Id == (int)PlaybackOptionsEnum.LoopOption).FirstOrDefault();
                }
                else
                {
                    baseModel.SelectedPlybackOption = baseModel.PlaybackOptions[0];   //Keep Down only
                }
            }
            GetSetObjIBaseModel = baseModel;
            // The copy is taken before the PropertyChanged subscription, so it holds the values
            // exactly as loaded here.
            oldButtonActionBaseModel = baseModel.Copy<MacrosConfigrationModel>();
            if (baseModel.SelectedMacro != null)
            {
                ((MacrosConfigrationModel)GetSetObjIBaseModel).PropertyChanged += MacrosConfigurationModel_PropertyChanged;
                // The full macro is fetched by Guid through a new client. A missing or invalid
                // macro shows InvalidOBMFunctionMsg when that element exists.
                Contract.MacroLib.Macro macro = new MacroClient().Get(baseModel.SelectedMacro.Guid);

                if (macro == null || !UtilityFunctions.IsValid(macro))
                {
                    if (InvalidOBMFunctionMsg != null)
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    Contract.MappingsLib.Mapping objMapping = new Contract.MappingsLib.Mapping();
                    objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.Macro;
                    // Field 2 is read only when more than two fields exist. It is matched
                    // case-insensitively against each localized playback option name by
                    // upper-casing both sides, and if nothing matches, the mapping keeps its
                    // default option.
                    if (assignment != string.Empty && AssignmentMacroValue.Length > 2)
                    {
                        if (AssignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.KeepDown).ToUpper())
                        {
                            objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.KeepDown;
                        }
                        if (AssignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.HoldDown).ToUpper())
                        {
                            objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.HoldDown;
                        }
                        if (AssignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.StartStop).ToUpper())
                        {
                            objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.StartStop;
                        }
                        if (AssignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.LoopOption).ToUpper())
                        {
                            objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.LoopOption;
                        }
                    }
                    // The assembled mapping is validated and a failure shows the same message.
                    // This method only ever sets the message to Visible.
                    if (!UtilityFunctions.IsValid(objMapping))
                    {
                        if (InvalidOBMFunctionMsg != null)
                        {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }

    }
}
