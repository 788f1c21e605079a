using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Contract.Common;
using Contract.MacroLib;
using Contract.MappingsLib;
using Ixtelin.Synapse3.BatteryIndicator;
using Ixtelin.Synapse3.ButtonAssignment;
using MouseFunction = Ixtelin.Synapse3.Model.MouseFunction;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using System.Diagnostics;
using System.Windows.Threading;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    ///     Interaction logic for MainControl.xaml.
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Macro

        /// <summary>
        /// Adds the sequence playback option for workflow macros and removes it for all other macros.
        /// </summary>
        /// <param name="objMacro"></param>
        /// <param name="options"></param>
        private void UpdateMacroPaybackSettings(Macro objMacro, ObservableCollection<PlaybackOption> options)
        {
            //< if type is workflow, add the sequence option when it is missing
            if(objMacro?.Type == MacroType.Workflow)
            {
                // Presence is checked by display text against the "Play_Sequence" application
                // resource, but removal below checks by Id. The resource must exist, or ToString
                // on the null lookup throws.
                if (options.Where(t => t.Option.Equals(Application.Current.TryFindResource("Play_Sequence").ToString())).Count() >  0)
                {
                    return;
                }

                if (ApplicationSetting.GetApplicationSettingInstance().CurrentCulture == "en-US")
                {
                    options.Add(new PlaybackOption
                    {
                        Option = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "Play_Sequence").First().Value,
                        Id = (int)MacroPlaybackOption.Sequence
                    });
                }
                else
                {
                    options.Add(new PlaybackOption
                    {
                        Option = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "Play_Sequence").First().Value,
                        Id = (int)MacroPlaybackOption.Sequence
                    });
                }
            }

            //< otherwise remove the sequence option
            else
            {
                var sequenceOption = options.Where(p => p.Id == (int)MacroPlaybackOption.Sequence).FirstOrDefault();
                if (sequenceOption != null)
                {
                    // Only the first entry with the Sequence Id is removed. If there are
                    // duplicates, the rest stay in the list.
                    options.Remove(options.Where(p => p.Id == (int)MacroPlaybackOption.Sequence).FirstOrDefault());
                }
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Event implementation to display tooltip on mouse enter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_board_mem_HelpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            on_board_mem_HelpBtnTooltip.IsOpen = true;
            on_board_mem_HelpBtnTooltip.PlacementTarget = on_board_mem_HelpBtn;
            on_board_mem_HelpBtnTooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
        }

        /// <summary>
        /// Event implementation to close tooltip on mouse leave.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_board_mem_HelpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            on_board_mem_HelpBtnTooltip.IsOpen = false;
        }

        /// <summary>
        /// Event implementation to display tooltip on PreviewMouseUp.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_board_mem_HelpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking reopens the tooltip at the same placement as hover does, including after
            // MouseLeave has closed it.
            on_board_mem_HelpBtnTooltip.IsOpen = true;
            on_board_mem_HelpBtnTooltip.PlacementTarget = on_board_mem_HelpBtn;
            on_board_mem_HelpBtnTooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
        }

        /// <summary>
        ///     Event implementation to close pop up onclick of hybrid storage pop up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popUpHybirdStorage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popUpHybirdStorage.Visibility = Visibility.Hidden;
            animationHybridStorage.Visibility = Visibility.Hidden;
            // UpdateSetting runs after the flag is cleared, so it sees the new value.
            ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        /// <summary>
        ///     Event implementation to close pop up onclick of hypershift pop up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popUpIxtelinHypershift_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popUpIxtelinHypershift.Visibility = Visibility.Hidden;
            animationIxtelinHypershift.Visibility = Visibility.Hidden;
            // UpdateSetting runs after the flag is cleared, so it sees the new value.
            ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        /// <summary>
        ///     Event implementation to close pop up onclick of scroll wheel mode pop up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popupScrollWheelMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popupScrollWheelMode.Visibility = Visibility.Hidden;
            animationScrollWheelMode.Visibility = Visibility.Hidden;
            // UpdateSetting runs after the flag is cleared, so it sees the new value.
            ApplicationSetting.GetApplicationSettingInstance().IsScrollWheelModeFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        /// <summary>
        /// Click method of the on board memory pop up close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onBoardMemPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The guard keeps repeated clicks on the panel from clearing and saving the setting
            // again after the popup is gone.
            if (popUpFirstLoad.Visibility == Visibility.Visible)
            {
                // Collapsed also removes the popup from layout. The other hint popups use Hidden,
                // which keeps their space.
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
        }

        /// <summary>
        /// Event implementation to close pop up onclick of first load pop up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popUpFirstLoad_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popUpFirstLoad.Visibility = Visibility.Collapsed;
            animationOnBoard.Visibility = Visibility.Hidden;
            // UpdateSetting runs after the flag is cleared, so it sees the new value.
            ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        /// <summary>
        ///Click method of the Customize Error Tooltip Page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customizeTabErrorIcon_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking reopens the tooltip at the same placement as hover does, including after
            // MouseLeave has closed it.
            customizeTabErrorIconToolTip.IsOpen = true;
            customizeTabErrorIconToolTip.PlacementTarget = customizeTabErrorIcon;
            customizeTabErrorIconToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        }

        /// <summary>
        /// Mouse enter method of the Customize Error Tooltip Page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customizeTabErrorIcon_MouseEnter(object sender, MouseEventArgs e)
        {
            customizeTabErrorIconToolTip.IsOpen = true;
            customizeTabErrorIconToolTip.PlacementTarget = customizeTabErrorIcon;
            customizeTabErrorIconToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        }

        /// <summary>
        /// Mouse leave method of the Customize Error Tooltip Close Page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customizeTabErrorIcon_MouseLeave(object sender, MouseEventArgs e)
        {
            customizeTabErrorIconToolTip.IsOpen = false;
        }

        /// <summary>
        /// Click method for Invalid Custom Profile Expander button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void expanderIconBottom_Click(object sender, RoutedEventArgs e)
        {
            SetComponentsVisibility();
        }

        /// <summary>
        /// Click method for launching the windows character map application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void launchCharacterMap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The executable name is resolved by the system. Any failure to start it is logged
                // here and not rethrown.
                Process.Start("charmap.exe");
            }
            catch (Exception ex)
            {
                // The log line casts CurrentDevice to Device. That cast runs inside the catch, so
                // it must hold here too.
                RzLogger.WriteLogs("Device Name: " + ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + Environment.NewLine
                    + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Function to append repeat scroll mode options
        /// </summary>
        private void AddRepeatScroll(MouseFunctionModel mouseFunction)
        {
            if(ApplicationSetting.GetApplicationSettingInstance().CurrentCulture == "en-US")
            {
                // Each label comes from the dictionary for the current culture, and First throws
                // if a key is missing. Id and Key stay fixed whatever the culture.
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "RepeatScrollUp").First().Value, Id = (int)MacroRecordStart.RepeatScrollUp, Key = "RepeatScrollUp" });
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "RepeatScrollDown").First().Value, Id = (int)MacroRecordStart.RepeatScrollDown, Key = "RepeatScrollDown" });
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "RepeatScrollLeft").First().Value, Id = (int)MacroRecordStart.RepeatScrollLeft, Key = "RepeatScrollLeft" });
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "RepeatScrollRight").First().Value, Id = (int)MacroRecordStart.RepeatScrollRight, Key = "RepeatScrollRight" });
            }
            else
            {
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "RepeatScrollUp").First().Value, Id = (int)MacroRecordStart.RepeatScrollUp, Key = "RepeatScrollUp" });
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "RepeatScrollDown").First().Value, Id = (int)MacroRecordStart.RepeatScrollDown, Key = "RepeatScrollDown" });
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "RepeatScrollLeft").First().Value, Id = (int)MacroRecordStart.RepeatScrollLeft, Key = "RepeatScrollLeft" });
                mouseFunction.Functions.Add(new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "RepeatScrollRight").First().Value, Id = (int)MacroRecordStart.RepeatScrollRight, Key = "RepeatScrollRight" });
            }

            // Each call appends four more entries and does not skip entries already present. The
            // switch insert that follows is guarded against duplicates.
            ShowHideScrollModeSwitch(mouseFunction, true);

        }

        /// <summary>
        /// Function to remove/insert scroll mode switch button
        /// </summary>
        private void ShowHideScrollModeSwitch(MouseFunctionModel mouseFunction, bool show = false)
        {
            int mod_index = mouseFunction.Functions.FindIndex(x => (x.Id == (int)MacroRecord.Mod));
            int inx = mouseFunction.Functions.FindIndex(x => x.Id == (int)MacroRecord.ScrollModeSwitch);

            // The inx < 0 check keeps the switch from being inserted twice. When show is false,
            // only the existing entry is removed.
            if (show && inx < 0)
            {
                if (ApplicationSetting.GetApplicationSettingInstance().CurrentCulture == "en-US")
                {
                    // Functions must already hold the Mod entry. FindIndex returns -1 when Mod is
                    // missing, and Insert(-1, ...) throws ArgumentOutOfRangeException. The switch
                    // goes directly before Mod, so Mod moves down one place.
                    mouseFunction.Functions.Insert(mod_index, new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "ScrollModeSwitch").First().Value, Id = (int)MacroRecord.ScrollModeSwitch, Key = "ScrollModeSwitch" });
                }
                else
                {
                    mouseFunction.Functions.Insert(mod_index, new MouseFunction() { Function = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "ScrollModeSwitch").First().Value, Id = (int)MacroRecord.ScrollModeSwitch, Key = "ScrollModeSwitch" });
                }
            }

            if (!show && inx >= 0)
            {
                mouseFunction.Functions.RemoveAt(inx);
            }
        }

        /// <summary>
        /// Is visible Changed event for the Animated Storyboard.
        /// </summary>
        /// <param name="sender">Animation grid whose storyboard is started or stopped.</param>
        /// <param name="e">Property Event arguments.</param>
        private void animationIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A sender that is not a Grid, or a Grid with no name, leaves the animation untouched.
            var elementName = (sender as Grid)?.Name;
            if (string.IsNullOrEmpty(elementName))
            {
                return;
            }

            // The storyboard is found by naming convention. For example, a grid named
            // animationOnBoard uses the resource animationOnBoardStoryboard. A missing resource
            // gives null and is ignored. A resource that exists but is not a BeginStoryboard
            // throws InvalidCastException.
            var animationStoryboard = (BeginStoryboard)TryFindResource(elementName + "Storyboard");

            if (animationStoryboard == null)
            {
                return;
            }

            // For IsVisibleChanged, NewValue is the new IsVisible bool, so the animation runs only
            // while the grid is shown.
            if ((bool)e.NewValue)
            {
                // The storyboard is begun as controllable (true) so that the Stop call below can
                // halt it. Stop has no effect on a storyboard begun without control.
                animationStoryboard.Storyboard.Begin(sender as FrameworkElement, true);
            }
            else
            {
                animationStoryboard.Storyboard.Stop(sender as FrameworkElement);
            }
        }

        /// <summary>
        /// Macro option click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configureMacros_Click(object sender, RoutedEventArgs e)
        {
            ((TabMenuVM)((TabMenu)Window.GetWindow(this).FindName("MainTabMenu")).DataContext).CurentPlugin = new PluginModel
            {
                Name = System.Windows.Application.Current.TryFindResource(Ixtelin.Synapse3.Common.Constants.IXTELIN_MACRO_MODULE).ToString().ToUpper(),
                PluginCode = Ixtelin.Synapse3.Common.Constants.IXTELIN_MACRO_MODULE,
                Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)PluginNames.Macro).Select(p => p.Key).FirstOrDefault()
            };
        }
        #endregion

        #region Event Handlers/overrides

        /// <summary>
        /// Handle for keydown event of main.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlButtonAssignments_KeyDown(object sender, KeyEventArgs e)
        {
            // While the website box or text box has focus, the key is left unhandled so R can be
            // typed into it.
            if (this.ButtonAssignmentContent?.Content?.GetType() == typeof(LaunchProgram))
            {
                if (((LaunchProgram)this.ButtonAssignmentContent.Content).IsWebsiteBoxFocused())
                {
                    return;
                }

               
            }
            else if (this.ButtonAssignmentContent?.Content?.GetType() == typeof(TextFunction))
            {
                if (((TextFunction)this.ButtonAssignmentContent.Content).IsTextBoxFocused())
                {
                    return;
                }
            }

            // To block the macro assignment function key press to refresh the page
            if (e.Key == Key.R)
            {
                e.Handled = true;
            }
        }

		/// <summary>
		/// Handler for the Main Panel size changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The tab grid gets the panel height less 48 units. A panel shorter than 48 would
			// produce a negative Height, which WPF rejects with an exception.
			TabMainGrid.Height = MainPanel.ActualHeight - 48d;
		}

		/// <summary>
		/// Event Handler on click of Mainstack PreviewMouseLeftButtonDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainStack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler uses the preview (tunnelling) event, so it runs before child controls
            // handle the click. A click anywhere in the stack ends profile-name editing first.
            if (this.custProfile.IsEditProfileInFocus()) this.custProfile.LostProfileEditFocus();
        }
        #endregion

        /// <summary>
        /// Shows the invalid on board memory function message for all actions other than DPI and profile navigation.
        /// </summary>
        /// <param name="selectedProfileAction"></param>
        private void ShowOnBoardMemoryProfileMessage(InterDevice_ProfileNavigationAssignment selectedProfileAction)
        {
            switch (selectedProfileAction)
            {
                case InterDevice_ProfileNavigationAssignment.DPI_UP:
                case InterDevice_ProfileNavigationAssignment.DPI_DOWN:
                case InterDevice_ProfileNavigationAssignment.PROFILE_CYCLE:
                case InterDevice_ProfileNavigationAssignment.PROFILE_UP:
                case InterDevice_ProfileNavigationAssignment.PROFILE_DOWN:
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                    break;
                }
                // Default shares this branch, so any action not listed above shows the message,
                // including enum values added later.
                default:
                case InterDevice_ProfileNavigationAssignment.ONBOARD_MEMORY_PROFILE_ONCLICK:
                case InterDevice_ProfileNavigationAssignment.ONBOARD_MEMORY_PROFILE_ONPRESS:
                case InterDevice_ProfileNavigationAssignment.ONBOARD_MEMORY_PROFILE_ONRELEASE:
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    break;
                }
            }

        }

        /// <summary>
        /// Selects the sensitivity entry in the assignment function list, which switches the panel
        /// to that function.
        /// </summary>
        private void configureSensitivityClutch_Click(object sender, RoutedEventArgs e)
        {
            foreach (AssignmentFunctions item in ButtonAssignmentFunctions.Items)
            {
                // The resource text is compared with the upper-cased function name, so the
                // resource must already be upper case to match. A missing resource gives null, and
                // then nothing is selected.
                if (Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString() == item.FunctionName.ToUpper())
                {
                    ButtonAssignmentFunctions.SelectedItem = item;
                    // The first matching item wins. Later items with the same name are never
                    // selected.
                    break;
                }
            }
        }
    }
}
