/*
 * Partial MainControl logic for the button-assignment panel. ValidateChangeInAssignment compares
 * the model in the shared getSetObjIBaseModel field with a ButtonModel's stored Assignment and
 * AssignmentValue to decide whether a new assignment is requested. MakeDefaultValuesMappingObject
 * resets a Mapping to the default button mapping. The handlers here hide the on-the-fly element,
 * switch the profile's dual mode (collapsing open panels and re-binding the top view), and move
 * focus into the keyboard-function editor. Most paths end by calling AssignmentBinding on
 * objDarleneTopViewControl so the top view shows the current assignments.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Common;
using System.Windows.Input;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.Advanced.ViewModel;
using System.Windows.Controls.Primitives;
using Contract.MappingsLib;
using System.Windows.Threading;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region ValidateChangeInAssignment

        /// <summary>
        /// Validate change in assignment
        /// </summary>
        /// <returns></returns>
        bool ValidateChangeInAssignment(ButtonModel objButton)
        {
            // Stays false unless a branch below finds a difference, so a null button, a null model
            // or a model type not listed returns false.
            bool isRequested = false;

            // The branches match the exact runtime type with GetType() == typeof(...), so a
            // subclass of any listed model falls through to false.
            if (objButton!=null && getSetObjIBaseModel!=null)
            {
                if (getSetObjIBaseModel.GetType() == typeof(DefaultModel))
                {
                    // GetType().ToString() gives the namespace-qualified type name, so the stored
                    // Assignment must hold that full name to match. Example: if Assignment equals
                    // that name and AssignmentValue equals DefaultKey, neither check fires and the
                    // result is false.
                    if (objButton.Assignment != getSetObjIBaseModel.GetType().ToString())
                    {
                        isRequested = true;
                    }
                    if (objButton.AssignmentValue != ((DefaultModel)getSetObjIBaseModel).DefaultKey)
                    {
                        isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(MouseFunctionModel))
                {
                    
                     // Mouse-function models count as a change whatever the button currently
                     // holds.
                     isRequested = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(KeyboardFunctionModel))
                {
                 
                     isRequested = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(InterdeviceModel))
                {
                    // With no profile selected this branch leaves the result false.
                    if (((InterdeviceModel)getSetObjIBaseModel).SelectedProfile != null)
                    {
                        if ( objButton.AssignmentValue != ((InterdeviceModel)getSetObjIBaseModel).SelectedProfile.Name)
                        {
                            isRequested = true;
                        }
                    }
                  
                }
                else if (getSetObjIBaseModel.GetType() == typeof(SensitivityModel))
                {
                    if (objButton.Assignment != getSetObjIBaseModel.GetType().ToString())
                    {
                        isRequested = true;
                    }
                    // Like the DefaultModel branch, either a different type name or a different
                    // selected sensitivity type is enough to report a change.
                    if (objButton.AssignmentValue != ((SensitivityModel)getSetObjIBaseModel).SelectedType.Type)
                    {
                        isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(MacrosConfigrationModel))
                {
                    // Any selected macro counts as a change, even if it matches the button's
                    // current value.
                    if ( ((MacrosConfigrationModel)getSetObjIBaseModel).SelectedMacro != null)
                    {
                        isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(LaunchProgramsModel))
                {
                    // SelectedProgram chooses the value to compare. When it is true the program
                    // path is compared, otherwise the site address.
                    if (objButton.AssignmentValue != (((LaunchProgramsModel)getSetObjIBaseModel).SelectedProgram ? ((LaunchProgramsModel)getSetObjIBaseModel).ProgramPath : ((LaunchProgramsModel)getSetObjIBaseModel).SiteAddress))
                    {
                       isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(SwitchProfileModel))
                {
                    // The selected action is compared in its localized form, because that is the
                    // form the comparison expects AssignmentValue to be in.
                    if (objButton.AssignmentValue != UtilityFunctions.GetLocalizedValue(((SwitchProfileModel)getSetObjIBaseModel).SelectedProfileAction))
                    {
                         isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(SwitchLightingModel))
                {
                    // No selected lighting entry means no change is reported.
                    if (((SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac != null)
                    {
                        if (objButton.AssignmentValue != ((SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac.Name)
                        {
                           
                            isRequested = true;
                        }
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(MultimediaModel))
                {
                   if (objButton.AssignmentValue != ((MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function)
                    {
                        isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(Windows8CharmsModel))
                {
                    if (objButton.AssignmentValue != ((Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name)
                    {
                        isRequested = true;
                    }

                   
                }
                else if (getSetObjIBaseModel.GetType() == typeof(WindowsShortcutsModel))
                {
                    // The match is made on the selected shortcut's Shourtcut value, not on its
                    // display name.
                    if (objButton.AssignmentValue != ((WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut)
                    {
                        isRequested = true;
                    }
                }
                else if (getSetObjIBaseModel.GetType() == typeof(DisableModel))
                {
                    
                  // Disable, text and Hypershift models, like mouse and keyboard, always report a
                  // change.
                  isRequested = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(Ixtelin.Synapse3.Model.TextFunctionModel))
                {
                  isRequested = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(HypershiftModel))
                {
                    isRequested = true;
                }
            }
            return isRequested;
           
        }

        #endregion

        #region MakeDefaultValuesMappingObject
        /// <summary>
        /// Make default values mapping object
        /// </summary>
        /// <param name="objMapping"></param>
        private void MakeDefaultValuesMappingObject(Mapping objMapping)
        {
            // Marks the mapping as a default button mapping and clears each group listed below, so
            // none of those groups holds an earlier specific assignment.
            objMapping.InputType = Contract.MappingsLib.InputType.Button;
            objMapping.IsDefault = true;
            objMapping.KeyGroup = null;
            objMapping.LaunchGroup = null;
            objMapping.MacroGroup = null;
            objMapping.MappingGroup = MappingGroup.Default;
            objMapping.MouseGroup = null;
            objMapping.MultimediaGroup = null;
            objMapping.ProfileGroup = null;
            objMapping.SensitivityGroup = null;
            objMapping.TextBlockGroup = null;
            objMapping.Windows8CharmsGroup = null;
            objMapping.WindowsShortcutGroup =null;
            
        }
        #endregion

        #region UpdateAssignmentBinding
        /// <summary>
        /// Update assignment binding
        /// </summary>
        private void UpdateAssignmentBinding(ButtonModel objButtonModel)
        {   
            // Only the top view's assignment binding is refreshed. The button model passed in is
            // not read here.
            objDarleneTopViewControl.AssignmentBinding();
          
        }
        #endregion

         #region ButtonAssignmentList_PreviewMouseDown
        /// <summary>
        /// Button assignment list preview mouse down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonAssignmentList_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // As a preview (tunneling) handler, this collapses the on-the-fly element before the
            // list itself handles the mouse press.
            onthefly.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region btnDualModeToggle_CheckedChanged
        /// <summary>
        /// show hide hypershif animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDualModeToggle_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Drops the remembered button and removes hooks before the mode switch, so nothing
            // left over from the previous mode carries into the new one.
            lastSelectedButtonModel = null;
            RemoveHooks();
            // A visible Hypershift popup means the first-load introduction is showing. It is
            // hidden along with its animation, and the IsHypershiftFirstLoad flag is cleared and
            // saved.
            if (this.popUpIxtelinHypershift.Visibility == System.Windows.Visibility.Visible)
            {
                this.popUpIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                this.animationIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }         

            // Each flag is set to false before ShowHideButtonMapping is called, so the call
            // receives the new hidden state of both panels.
            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(this.pnlButtonListing, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227d);                
            }

            if (((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible)
            {
                ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(this.pnlButtonAssignments, false, ((DarleneVM)this.DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)this.DataContext).GetDarlene.IsButtonActionVisible, null, 227d);
            }

            // The toggle's checked state becomes the selected profile's dual-mode flag.
            objDarleneVM.GetDarlene.SelectedProfile.IsDualMode = ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked.Value;
            // LoadKeysStatus receives the same boolean as the toggle state.
            if (((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked.Value)
            {
                LoadKeysStatus(true);
            }
            else
            {
                LoadKeysStatus(false);
            }

            // After the mode switch, the top view is re-bound and its z-order reset, and
            // topViewImage is placed on the first button group of the selected profile.
            objDarleneTopViewControl.AssignmentBinding();
            objDarleneTopViewControl.UpdateZIndex(null);
            objDarleneVM.GetDarlene.SelectedProfile.GetSetButtonGroup[0].GroupImage = topViewImage;
        }
        #endregion

        #region ButtonAssignmentContent_PreviewMouseDown
        /// <summary>
        /// Button Assignment Content Preview MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonAssignmentContent_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Focus moves only when both the model and the hosted content are keyboard-function
            // types. Any mouse press inside the content area then places focus in that editor.
            if (getSetObjIBaseModel.GetType() == typeof(KeyboardFunctionModel) && (ButtonAssignmentContent.Content.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction)))
            {
                ((Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction)ButtonAssignmentContent.Content).SetFocus();
            }
        }
        #endregion
        
       
    }
}
