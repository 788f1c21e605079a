/*
 * Drives the control's button-assignment panel. It keeps a working copy of the assignment model
 * being edited and reacts to changes in the sensitivity and macro models. It writes macro triggers
 * back through the mapping client and closes the panel. The GetSetObjIBaseModel setter builds a
 * fresh model of the same concrete type, fills it from the incoming one and binds it to
 * ButtonAssignmentContent; it hooks the macro handler only when the model is a macro
 * configuration. The handlers share state with the close logic: the current model, the focused
 * button in the selected profile and the dual-mode toggle. Closing compares the working model
 * against oldButtonActionBaseModel, then either asks to save or clears that state and hides the
 * panel.
 */
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.SaveRemappedButton;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Contract.MappingsLib;
using Contract.MacroLib;
using Contract.Common;
using System.Timers;
using Timers = System.Timers;

namespace Ixtelin.Darlene.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region event handler

        /// <summary>
        /// Acts only on a change of SelectedType. It reads the current GetSetObjIBaseModel rather
        /// than sender, so that model must be a SensitivityModel when this runs, otherwise the cast
        /// throws InvalidCastException.
        /// </summary>
        private void ObjSensitivityModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        { 
            if (e.PropertyName.Equals("SelectedType")) 
            {
                EnableCancelSaveButton();
                // The warning is cleared first, so it ends up visible only if the new selection
                // fails the validation at the end of this method.
                InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                // The on-the-fly panel is shown only when the selected type's text equals the
                // localized on-the-fly label, so this choice is made by text, not by TypeId.
                if(((SensitivityModel)GetSetObjIBaseModel).SelectedType.Type == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.OnTheFly))
                {
                    onthefly.Visibility = Visibility.Visible;
                }
                else
                {
                     onthefly.Visibility = Visibility.Collapsed;
                }

                // This Mapping is built only to describe the chosen sensitivity assignment so it
                // can be validated; this method does not save it.
                Mapping objMapping = new Mapping();
                objMapping.MappingGroup = MappingGroup.Sensitivity;

                // TypeId picks the assignment: 0 sensitivity, 1 polling rate, 2 combined, 3 DPI
                // staging, 4 preset, 5 on-the-fly. Any other id leaves SensitivityAssignment as
                // the new Mapping set it. Example: TypeId 3 gives Dpistaging.
                if(((SensitivityModel)GetSetObjIBaseModel).SelectedType.TypeId == 0)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Sensitivity;
                }
                else if (((SensitivityModel)GetSetObjIBaseModel).SelectedType.TypeId == 1)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Pollingrate;

                }
                else if (((SensitivityModel)GetSetObjIBaseModel).SelectedType.TypeId == 2)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Combined;

                }
                else if (((SensitivityModel)GetSetObjIBaseModel).SelectedType.TypeId == 3)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Dpistaging;
                }
                else if (((SensitivityModel)GetSetObjIBaseModel).SelectedType.TypeId == 4)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Preset;
                }
                else if (((SensitivityModel)GetSetObjIBaseModel).SelectedType.TypeId == 5)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.OnTheFly;
                }
                

                // If the mapping fails validation, the warning hidden above is shown again.
                if (!UtilityFunctions.IsValidExtension(objMapping))
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            } 
        }


        // Handles the GridViewScrollViewer MouseWheel
        private void listScroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The sender is cast to ScrollViewer, so this handler can only be attached to
            // ScrollViewer instances.
            ScrollViewer scrollViewer = (ScrollViewer)sender;
            // Scrolls by the raw wheel delta. From offset 300, one notch up (Delta +120) moves to
            // 180 and one notch down moves to 420; ScrollViewer keeps the offset within its scroll
            // range.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            // Marking the preview event handled stops the default wheel handling and the bubbling
            // MouseWheel, so only this handler scrolls the view.
            e.Handled = true;
        }

        #endregion

        #region properties

        /// <summary>
        /// Holds the assignment model being edited. The getter returns the backing field. The
        /// setter never stores the passed object itself; it stores a new instance of the same exact
        /// concrete type, filled from that object.
        /// </summary>
        public IBaseModel GetSetObjIBaseModel
        {
            get { return getSetObjIBaseModel; }
            set
            {
                // Matching uses the exact runtime type. A subclass of a listed model matches no
                // branch and leaves the backing field unchanged, and the existing model is then
                // rebound below. A null value throws NullReferenceException from GetType.
                if (value.GetType() == typeof(DefaultModel))
                {
                    // Only DefaultKey is taken from value; every other property of the new
                    // DefaultModel keeps its constructor value.
                    getSetObjIBaseModel = new DefaultModel();
                    ((DefaultModel)getSetObjIBaseModel).DefaultKey = ((DefaultModel)value).DefaultKey;
                }
                else if (value.GetType() == typeof(KeyboardFunctionModel))
                {
                    getSetObjIBaseModel = new KeyboardFunctionModel();
                    ((KeyboardFunctionModel)getSetObjIBaseModel).RebindKeyTo = ((KeyboardFunctionModel)value).RebindKeyTo;
                }
                else if (value.GetType() == typeof(TextFunctionModel))
                {
                    getSetObjIBaseModel = new TextFunctionModel();
                    ((TextFunctionModel)getSetObjIBaseModel).TextValue = ((TextFunctionModel)value).TextValue;
                }
                else if (value.GetType() == typeof(MouseFunctionModel))
                {
                    getSetObjIBaseModel = new MouseFunctionModel();
                    // AddRepeatScroll receives the fresh instance before Functions and
                    // SelectedFunction are assigned, so it sees the model in its constructor
                    // state.
                    this.AddRepeatScroll((MouseFunctionModel)getSetObjIBaseModel);
                    ((MouseFunctionModel)getSetObjIBaseModel).Functions = ((MouseFunctionModel)value).Functions;
                    ((MouseFunctionModel)getSetObjIBaseModel).SelectedFunction = ((MouseFunctionModel)value).SelectedFunction;
                }
                else if (value.GetType() == typeof(SensitivityModel))
                {
                    // The new instance's own Stage object is kept. Only its
                    // IsXYSensitivityEnabled, XValue and YValue are set from value's Stage, after
                    // SelectedType and before SensitivityStages.
                    getSetObjIBaseModel = new SensitivityModel(false);
                    ((SensitivityModel)getSetObjIBaseModel).SensitivityTypes = ((SensitivityModel)value).SensitivityTypes;
                    ((SensitivityModel)getSetObjIBaseModel).SelectedType = ((SensitivityModel)value).SelectedType;
                    ((SensitivityModel)getSetObjIBaseModel).Stage.IsXYSensitivityEnabled = ((SensitivityModel)value).Stage.IsXYSensitivityEnabled;
                    ((SensitivityModel)getSetObjIBaseModel).Stage.XValue = ((SensitivityModel)value).Stage.XValue;
                    ((SensitivityModel)getSetObjIBaseModel).Stage.YValue = ((SensitivityModel)value).Stage.YValue;
                    ((SensitivityModel)getSetObjIBaseModel).SensitivityStages = ((SensitivityModel)value).SensitivityStages;
                }
                else if (value.GetType() == typeof(MacrosConfigrationModel))
                {
                    // The handler is subscribed after all the property assignments, so these
                    // initial assignments never reach MacroModel_PropertyChanged. Each new
                    // instance gets its own subscription.
                    getSetObjIBaseModel = new MacrosConfigrationModel();
                    ((MacrosConfigrationModel)getSetObjIBaseModel).PlaybackOptions = ((MacrosConfigrationModel)value).PlaybackOptions;
                    ((MacrosConfigrationModel)getSetObjIBaseModel).SelectedPlybackOption = ((MacrosConfigrationModel)value).SelectedPlybackOption;
                    ((MacrosConfigrationModel)getSetObjIBaseModel).SelectedMacro = ((MacrosConfigrationModel)value).SelectedMacro;
                    ((MacrosConfigrationModel)getSetObjIBaseModel).AvailableMacros = ((MacrosConfigrationModel)value).AvailableMacros;
                    ((MacrosConfigrationModel)getSetObjIBaseModel).RepeatCount = ((MacrosConfigrationModel)value).RepeatCount;
                    ((MacrosConfigrationModel)getSetObjIBaseModel).PropertyChanged += MacroModel_PropertyChanged;
                }
                else if (value.GetType() == typeof(LaunchProgramsModel))
                {
                    getSetObjIBaseModel = new LaunchProgramsModel();
                    ((LaunchProgramsModel)getSetObjIBaseModel).ProgramPath = ((LaunchProgramsModel)value).ProgramPath;
                    ((LaunchProgramsModel)getSetObjIBaseModel).SiteAddress = ((LaunchProgramsModel)value).SiteAddress;
                }
                else if (value.GetType() == typeof(MultimediaModel))
                {
                    getSetObjIBaseModel = new MultimediaModel();
                    ((MultimediaModel)getSetObjIBaseModel).MultimediaFunctions = ((MultimediaModel)value).MultimediaFunctions;
                    ((MultimediaModel)getSetObjIBaseModel).SelectedFunction = ((MultimediaModel)value).SelectedFunction;
                }
                else if (value.GetType() == typeof(Windows8CharmsModel))
                {
                    getSetObjIBaseModel = new Windows8CharmsModel();
                    ((Windows8CharmsModel)getSetObjIBaseModel).CharmsList = ((Windows8CharmsModel)value).CharmsList;
                    ((Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm = ((Windows8CharmsModel)value).SelectedCharm;

                }
                else if (value.GetType() == typeof(WindowsShortcutsModel))
                {
                    getSetObjIBaseModel = new WindowsShortcutsModel();
                    ((WindowsShortcutsModel)getSetObjIBaseModel).ShortcutsList = ((WindowsShortcutsModel)value).ShortcutsList;
                    ((WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut = ((WindowsShortcutsModel)value).SelectedShortcut;

                }
                else if (value.GetType() == typeof(SwitchProfileModel))
                {
                    getSetObjIBaseModel = new SwitchProfileModel();
                    ((SwitchProfileModel)getSetObjIBaseModel).AllProfiles = ((SwitchProfileModel)value).AllProfiles;
                    ((SwitchProfileModel)getSetObjIBaseModel).SelectedProfile = ((SwitchProfileModel)value).SelectedProfile;
                    ((SwitchProfileModel)getSetObjIBaseModel).SelectedProfileAction = ((SwitchProfileModel)value).SelectedProfileAction;
                    ((SwitchProfileModel)getSetObjIBaseModel).SelectedLightPac = ((SwitchProfileModel)value).SelectedLightPac;
                    ((SwitchProfileModel)getSetObjIBaseModel).SwitchLightpacsProfile = ((SwitchProfileModel)value).SwitchLightpacsProfile;
                }
                else if (value.GetType() == typeof(SwitchLightingModel))
                {
                    getSetObjIBaseModel = new SwitchLightingModel();
                    ((SwitchLightingModel)getSetObjIBaseModel).AllLightpacs = ((SwitchLightingModel)value).AllLightpacs;
                    ((SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac = ((SwitchLightingModel)value).SelectedLightpac;
                }
                else if (value.GetType() == typeof(DisableModel))
                {
                    // Nothing is taken from value for this type or for HypershiftModel below; only
                    // a new instance is created.
                    getSetObjIBaseModel = new DisableModel();
                }
                else if (value.GetType() == typeof(HypershiftModel))
                {
                    getSetObjIBaseModel = new HypershiftModel();
                }

                else if (value.GetType() == typeof(InterdeviceModel))
                {
                    // Every listed property is taken from value, including the nested
                    // ObjSensitivityModel, which is assigned directly rather than rebuilt the way
                    // the top-level model is.
                    getSetObjIBaseModel = new InterdeviceModel(false);
                    ((InterdeviceModel)getSetObjIBaseModel).ConnectedDevices = ((InterdeviceModel)value).ConnectedDevices;
                    ((InterdeviceModel)getSetObjIBaseModel).SelectedDevice = ((InterdeviceModel)value).SelectedDevice;
                    ((InterdeviceModel)getSetObjIBaseModel).IsSelectedDeviceMapped = ((InterdeviceModel)value).IsSelectedDeviceMapped;
                    ((InterdeviceModel)getSetObjIBaseModel).SelectedProfile = ((InterdeviceModel)value).SelectedProfile;
                    ((InterdeviceModel)getSetObjIBaseModel).DeviceProfiles = ((InterdeviceModel)value).DeviceProfiles;
                    ((InterdeviceModel)getSetObjIBaseModel).KeyMappingProfiles = ((InterdeviceModel)value).KeyMappingProfiles;
                    ((InterdeviceModel)getSetObjIBaseModel).SelectedKeyMappingProfile = ((InterdeviceModel)value).SelectedKeyMappingProfile;
                    ((InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel = ((InterdeviceModel)value).ObjSensitivityModel;
                    ((InterdeviceModel)getSetObjIBaseModel).SelectedOption = ((InterdeviceModel)value).SelectedOption;
                    ((InterdeviceModel)getSetObjIBaseModel).ValuesToBeLoaded = ((InterdeviceModel)value).ValuesToBeLoaded;
                    ((InterdeviceModel)getSetObjIBaseModel).SelectedProfileAction = ((InterdeviceModel)value).SelectedProfileAction;
                    ((InterdeviceModel)getSetObjIBaseModel).SelectedLightPac = ((InterdeviceModel)value).SelectedLightPac;
                    ((InterdeviceModel)getSetObjIBaseModel).ShowKeymaps = ((InterdeviceModel)value).ShowKeymaps;
                    ((InterdeviceModel)getSetObjIBaseModel).SwitchLightpacsProfile = ((InterdeviceModel)value).SwitchLightpacsProfile;
                    ((InterdeviceModel)getSetObjIBaseModel).SwitchLightpacsKeymap = ((InterdeviceModel)value).SwitchLightpacsKeymap;
                    ((InterdeviceModel)getSetObjIBaseModel).Options = ((InterdeviceModel)value).Options;
                }

                // The model is bound as the assignment content's DataContext only when that
                // element exists. If the element is null, the model is still kept in the field but
                // not bound.
                if (ButtonAssignmentContent != null)
                {
                    ButtonAssignmentContent.DataContext = GetSetObjIBaseModel;
                }
            }
        }
        
        /// <summary>
        /// Set remap code when new macro assign from button mapping else the selected macro updated from combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MacroModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // NewMacro means a macro was created for the focused button. The device's mappings are
            // reloaded, the matching mapping becomes a trigger for that macro, and the whole list
            // is saved back.
            if (e.PropertyName.Equals("NewMacro"))
            {
                // The mapping list is fetched fresh for the current device handle and replaces
                // whatever objKeyMappingList held before.
                objKeyMappingList = objMappingClient.GetByDeviceHandle(Ixtelin.Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

                ObservableCollection<Ixtelin.Synapse3.Model.ButtonGroup> observableButtonGroups = ((DarleneVM)DataContext).SelectedProfile.GetSetButtonGroup;

                Ixtelin.Synapse3.Model.ButtonModel buttonModel = new Ixtelin.Synapse3.Model.ButtonModel();
                // Walks the selected profile's groups in order and stops at the first focused
                // button. If there are no groups, buttonModel stays the instance created above
                // rather than null.
                foreach (var group in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                {
                    buttonModel = group.ButtonList.Where(obj => obj.IsFocused).FirstOrDefault();
                    if (buttonModel != null)
                    {
                        break;
                    }
                }

                // Spaces are stripped from the button's key before it is compared with each button
                // type's string. The first match picks the hardware key string used to find the
                // mapping; for example, a focused Left button yields the string of AC0004. If
                // nothing matches, ButtonKey keeps its initial value.
                string ButtonKey = string.Empty;
                if (buttonModel != null)
                {
                    if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Left)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0004); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Right)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0005); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Middle)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0006); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollUp)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0007); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollDown)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0008); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ThumbUp)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0009); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ThumbDown)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC000A); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Forward)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC000C); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Left_DPI_UP)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC000F); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Left_DPI_DOWN)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0010); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Right_DPI_UP)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0010); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Right_DPI_DOWN)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC000F); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollRight)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC001E); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Back)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0014); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollLeft)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC001D); }
                    else if (buttonModel.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.Bottom)) { ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.AC0041); }
                }

                // Takes the first mapping whose mouse input or DKM input text equals ButtonKey and
                // whose hypershift flag equals the dual-mode toggle, so the toggle decides whether
                // the normal or the hypershift layer is changed.
                Contract.MappingsLib.Mapping mapping = objKeyMappingList.MappingList.FirstOrDefault(p => (p.MouseInput.ToString().Equals(ButtonKey) || p.DKMInput.ToString().Equals(ButtonKey)) && p.IsHyperShift.Equals(btnDualModeToggle.IsChecked));
                if (mapping != null)
                {
                    // The found mapping becomes a macro trigger for the new macro's Guid. A fresh
                    // MacroGroup with no-repeat playback replaces any earlier group settings.
                    mapping.IsDefault = false;
                    mapping.MappingGroup = MappingGroup.MacroTrigger;
                    mapping.MacroGroup = new Contract.MappingsLib.MacroGroup();
                    mapping.MacroGroup.Id = ((MacrosConfigrationModel)sender).NewMacro.Guid;
                    mapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.NoRepeat;
                    // The mapping was already matched on the toggle state, so when the toggle is
                    // checked the flag is already true at this point.
                    if (Convert.ToBoolean(btnDualModeToggle.IsChecked) == true)
                    {
                        mapping.IsHyperShift = true;
                    }
                }

                // The list is written back even when no mapping matched; in that case it is saved
                // exactly as loaded.
                objMappingClient.Set(objKeyMappingList);
            }
            else if (e.PropertyName.Equals("SelectedMacro"))
            {
                //Macro option repeat or noRepeat
                UpdateMacroPaybackSettings(((MacrosConfigrationModel)sender).SelectedMacro, ((MacrosConfigrationModel)sender).PlaybackOptions);

                // Loop macros get the playback option with Id 4, or null if PlaybackOptions
                // contains none. Every other macro type gets the first option, which requires at
                // least one option in the list.
                if (((MacrosConfigrationModel)sender).SelectedMacro.Type == MacroType.Loop)
                {
                    ((MacrosConfigrationModel)sender).SelectedPlybackOption = ((MacrosConfigrationModel)sender).PlaybackOptions.Where(p => p.Id == 4).FirstOrDefault();
                }
                else
                {
                    ((MacrosConfigrationModel)sender).SelectedPlybackOption = ((MacrosConfigrationModel)sender).PlaybackOptions[0];
                }
            }

        }

        /// <summary>
        /// Closes the action panel. If the working model differs from oldButtonActionBaseModel,
        /// only the save prompt is shown. Otherwise the editing state is cleared, the focused
        /// button is released and the panel is hidden.
        /// </summary>
        private void btnCloseActionPanel_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                this.ShowSaveRemappedWindow();
            }
            else
            {
                // Hooks are removed, and the working model, its snapshot and
                // lastSelectedButtonModel are cleared, before the focused button is handled, so
                // none of them outlives the close.
                RemoveHooks();
                // The backing field is cleared directly, because passing null through the setter
                // would throw in GetType.
                getSetObjIBaseModel = null;
                oldButtonActionBaseModel = null;
                lastSelectedButtonModel = null;

                Ixtelin.Synapse3.Model.ButtonModel buttonModel = null;
                // Finds the first focused button in the selected profile, stopping at the first
                // group that has one; buttonModel stays null when none is focused.
                foreach (var group in objDarleneVM.SelectedProfile.GetSetButtonGroup)
                {
                    buttonModel = group.ButtonList.Where(obj => obj.IsFocused).FirstOrDefault();
                    if (buttonModel != null)
                    {
                        break;
                    }
                }

                if (buttonModel != null)
                {
                    // Missing turbo models are replaced with new TurboModeModel instances, so both
                    // are non-null when UpdateAssignmentBinding receives the button.
                    if (buttonModel.TurboModeKeyboard == null)
                    {
                        buttonModel.TurboModeKeyboard = new TurboModeModel();
                    }

                    if (buttonModel.TurboModeMouse == null)
                    {
                        buttonModel.TurboModeMouse = new TurboModeModel();
                    }

                    // The button is unfocused, the z-order is reset with null, and the button is
                    // rebound, in that order.
                    buttonModel.IsFocused = false;
                    objDarleneTopViewControl.UpdateZIndex(null);
                    UpdateAssignmentBinding(buttonModel);
                }

                // Hides the panel when it is visible or a remap was cancelled. isCancelRemap is
                // reset, so it affects one close only.
                if (((DarleneVM)DataContext).GetDarlene.IsButtonActionVisible || isCancelRemap)
                {
                    isCancelRemap = false;
                    ((DarleneVM)DataContext).GetDarlene.IsButtonActionVisible = false;
                    // IsButtonActionVisible was set to false on the line above, so this call
                    // receives the hidden state together with the current list visibility.
                    UtilityFunctions.ShowHideButtonMapping(this.pnlButtonAssignments, false, ((DarleneVM)DataContext).GetDarlene.IsButtonListVisible, ((DarleneVM)DataContext).GetDarlene.IsButtonActionVisible, null, 227);
                }
            }
        }
        #endregion
    }
}
