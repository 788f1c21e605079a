/*
 * Saves the button assignment the user edited: it finds the focused button in the selected
 * profile, turns its UI key name into a hardware key string, and looks up that key's existing
 * mapping in the cached objKeyMappingList. It then branches on the exact runtime type of
 * getSetObjIBaseModel, one branch per assignment kind, filling both the ButtonModel shown in the
 * UI and a Mapping for the mapping client. The single mapping is sent through
 * objMappingClient.Set, the cached list is reloaded from the device, and in non-dual mode
 * hypershift handling may write the whole list back again. The method reads and resets shared
 * control state, such as the captured key fields, the turbo control's DataContext,
 * oldButtonActionBaseModel and the busy animation, so the assignment editor must be filled before
 * it is called.
 */
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Ixtelin.Darlene.UI
{
  public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
  {
    /// <summary>
    /// Although declared async, the method contains no await, so it runs to the end on the calling
    /// thread and every client call below blocks until it returns. Any exception thrown is stored
    /// in the returned Task rather than raised directly to the caller.
    /// </summary>
    public async Task SaveNewAssignments()
    {
      // This runs before validation, so its effect remains even when the method returns early at
      // the validation check.
      this.DisableCancelSaveButton();
      ButtonModel buttonToSave = null;
      // Takes the first button with IsFocused set, scanning groups in order and stopping at the
      // first group that has one. If no button is focused, buttonToSave stays null and is passed
      // to the validator as it is.
      foreach (ButtonGroup buttonGroup in this.objDarleneVM.SelectedProfile.GetSetButtonGroup)
      {
        buttonToSave = buttonGroup.ButtonList.Where(obj => obj.IsFocused).FirstOrDefault();
        if (buttonToSave != null)
          break;
      }
      // When this returns early, only the cancel/save button has been touched; the busy animation
      // and the processing id are changed only after validation passes.
      if (!ButtonAssignmentFunctionHelper.ValidateChangeInAssignment(buttonToSave, this.getSetObjIBaseModel))
        return;
      // The busy indicator is shown only if the control exists.
      if (this.customizeTabBusyAnimation != null)
        this.customizeTabBusyAnimation.Visibility = Visibility.Visible;
      // Marks this profile as being processed. The id is removed again below only when the built
      // mapping fails UtilityFunctions.IsValid.
      UtilityFunctions.OBMProcessingProfilesIds.Add(this.objDarleneVM.SelectedProfile.DeviceProfile.ProfileId);
      // The translated hardware key is used to find existing mappings here and the hypershift
      // entries at the end. If none of the comparisons below match, it keeps its empty initial
      // value.
      string ButtonKey = string.Empty;
      // When the device is not right-handed, the roles are mirrored: LeftClick goes to the Right
      // hardware key, RightClick to Left, TiltLeft to MouseWheelDown, TiltRight to MouseWheelUp,
      // MouseWheelUp to TiltRight and MouseWheelDown to TiltLeft. In right-handed mode each of
      // these six keeps its own hardware name.
      if (!this.objDarleneVM.GetDarlene.IsRightHanded)
      {
        // Button keys are compared with every space removed, so a display name with spaces still
        // matches a key string without them. For example, a focused button whose key is LeftClick
        // ends up as the Right hardware key here, and as Left in the right-handed chain.
        if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.LeftClick))
          ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Right);
        else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.RightClick))
          ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Left);
        else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.TiltLeft))
          ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.MouseWheelDown);
        else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.TiltRight))
          ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.MouseWheelUp);
        else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.MouseWheelUp))
          ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.TiltRight);
        else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.MouseWheelDown))
          ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.TiltLeft);
      }
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.LeftClick))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Left);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.RightClick))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Right);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.TiltLeft))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.TiltLeft);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.TiltRight))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.TiltRight);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.MouseWheelUp))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.MouseWheelUp);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.MouseWheelDown))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.MouseWheelDown);
      // This chain is separate from the handedness chain and runs in both modes; a match here sets
      // ButtonKey, and otherwise the value from above stays. ScrollShift, PerformanceMode and
      // DPICycleUpScrollTilt are compared with Trim instead of removing spaces, so only leading
      // and trailing spaces are ignored and inner spaces must match the string value exactly.
      if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.MiddleClick))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Middle);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ForwardClick))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.GesturePrimaryForward);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BackClick))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.GesturePrimaryBack);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollWheelDPI))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Wheel);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.SystemButton))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Game);
      else if (buttonToSave.ButtonKey.Trim() == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollShift))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.GameMiddle);
      else if (buttonToSave.ButtonKey.Trim() == UtilityFunctions.GetStringValue(ButtonKeyType.PerformanceMode))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.LED);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.DPIClutch))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.GearShiftUp);
      else if (buttonToSave.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.DPICycleUp))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.GearShiftDown);
      else if (buttonToSave.ButtonKey.Trim() == UtilityFunctions.GetStringValue(ButtonKeyType.DPICycleUpScrollTilt))
        ButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.Scroll_Tilt_Left);
      // This is a deferred LINQ query over the cached list. A mapping matches when either its
      // MouseInput or its DKMInput, rendered with ToString, equals ButtonKey, so mouse and DKM
      // inputs are searched under one key string. The query is evaluated only when Count or
      // FirstOrDefault runs.
      IEnumerable<Contract.MappingsLib.Mapping> buttonMappings = this.objKeyMappingList.MappingList.Where(p => p.MouseInput.ToString().Equals(ButtonKey) || p.DKMInput.ToString().Equals(ButtonKey));
      // In dual mode the hypershift variants of the key are preferred. If the key has none, the
      // unfiltered matches are kept so a mapping is still found. For example, two matches with one
      // flagged IsHyperShift narrow to that one, while two unflagged matches stay two.
      if (this.objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
      {
        IEnumerable<Contract.MappingsLib.Mapping> mappings = buttonMappings.Where(p => p.IsHyperShift);
        if (mappings.Count() > 0)
          buttonMappings = mappings;
      }
      // This is the container sent to the mapping client. It carries the current device, the
      // selected profile and, once built, exactly one mapping.
      Contract.MappingsLib.Mappings MappingsList = new Contract.MappingsLib.Mappings();
      MappingsList.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
      MappingsList.Profile = this.objDarleneVM.GetDarlene.SelectedProfile.DeviceProfile;
      // objMapping is constructed from the first existing match for the key; when nothing matched,
      // FirstOrDefault hands null to the constructor. Branches below read fields such as KeyGroup,
      // LaunchGroup, InterDeviceGroup, TextBlockGroup and DKMInput from it, before replacing them
      // or without replacing them at all.
      Contract.MappingsLib.Mapping objMapping = new Contract.MappingsLib.Mapping(buttonMappings.FirstOrDefault());
      objMapping.IsDefault = false;
      // Cleared for every assignment kind before the branch is chosen.
      buttonToSave.IsInvalidForOBM = false;
      // Branches are chosen by comparing exact runtime types with GetType() == typeof(...), so a
      // subclass of one of these models matches no branch and only the shared steps after the
      // branches run. In the default assignment, the button is shown as unmapped with the model's
      // DefaultKey.
      if (this.getSetObjIBaseModel.GetType() == typeof (DefaultModel))
      {
        buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Default);
        buttonToSave.IsMapped = false;
        buttonToSave.AssignmentValue = ((DefaultModel) this.getSetObjIBaseModel).DefaultKey;
        this.UpdateAssignmentBinding(buttonToSave);
        // Looks for a stored default mapping whose key text from _keyHelper.GetKeyText equals that
        // of the mapping being built. If one is found, objMapping becomes that element of
        // _defaultMappings itself, so later assignments such as IsHyperShift act on the stored
        // entry. If none is found, index is -1 and the mapping built from the current one is saved
        // with IsDefault false.
        int index = this._defaultMappings.MappingList.FindIndex(m => this._keyHelper.GetKeyText(m) == this._keyHelper.GetKeyText(objMapping));
        if (index >= 0)
          objMapping = this._defaultMappings.MappingList[index];
      }
      else
      {
        // An interdevice assignment targets another device, identified by the product and edition
        // ids of the selected device.
        if (this.getSetObjIBaseModel.GetType() == typeof (InterdeviceModel))
        {
          buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Interdevice);
          buttonToSave.IsMapped = true;
          objMapping.IsDefault = false;
          objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.INTERDEVICE_GROUP;
          // InterDeviceGroup is not created in this branch, so the mapping built above must
          // already hold one before PID and EID can be written.
          objMapping.InterDeviceGroup.PID = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedDevice.Device.Product_ID;
          objMapping.InterDeviceGroup.EID = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedDevice.Device.Edition_ID;
          ((InterdeviceModel) this.getSetObjIBaseModel).IsSelectedDeviceMapped = true;
          // The option is chosen by comparing its text with strings from application resources, so
          // these checks follow the loaded resource language. TryFindResource returns null for a
          // missing key, and calling ToString on that result throws NullReferenceException.
          if (((InterdeviceModel) this.getSetObjIBaseModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
          {
            buttonToSave.AssignmentValue = ((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type;
            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_SENSITIVITY;
            objMapping.InterDeviceGroup.SensitivityGroup = new Contract.MappingsLib.SensitivityGroup();
            // Sensitivity types are compared after ToUpper on both sides and Trim on the selected
            // type, so case and surrounding spaces do not matter. An unmatched type leaves
            // SensitivityAssignment as a new SensitivityGroup holds it.
            if (((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SetSensitivity).ToUpper())
            {
              objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.SETSENSITIVITY;
              // Set Sensitivity reads the DPI values from the InterDevice control currently shown
              // in ButtonAssignmentContent, and the cast throws InvalidCastException if another
              // control is shown. Convert.ToUInt32 raises OverflowException for a value that does
              // not fit in UInt32, such as a negative one.
              objMapping.InterDeviceGroup.SensitivityGroup.Independent = ((InterDevice) this.ButtonAssignmentContent.Content).GetMouseDPIModel.IsXYSensitivity;
              objMapping.InterDeviceGroup.SensitivityGroup.X = Convert.ToUInt32(((InterDevice) this.ButtonAssignmentContent.Content).GetMouseDPIModel.X);
              objMapping.InterDeviceGroup.SensitivityGroup.Y = Convert.ToUInt32(((InterDevice) this.ButtonAssignmentContent.Content).GetMouseDPIModel.Y);
            }
            else if (((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.IncreaseSensitivity).ToUpper())
              objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.INCREASESENSITIVITY;
            else if (((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.DecreaseSensitivity).ToUpper())
              objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.DECREASESENSITIVITY;
            else if (((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CycleSensitivityUp).ToUpper())
              objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.CYCLESENSITIVITY_UP;
            else if (((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CycleSensitivityDown).ToUpper())
              objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.CYCLESENSITIVITY_DOWN;
            else if (((InterdeviceModel) this.getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.EnableGameMode).ToUpper())
              objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.GAMINGMODE;
          }
          else if (((InterdeviceModel) this.getSetObjIBaseModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
          {
            // For keymap switching, KeymapGroup starts fresh and InterDeviceGroup.Guid takes the
            // id of the target device's active profile. The Guid is left unchanged when the
            // profile controller returns null.
            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_KEYMAP;
            objMapping.InterDeviceGroup.KeymapGroup = new Contract.MappingsLib.KeymapGroup();
            Contract.Common.Profile activeProfileByDeviceHandle = this.objProfileControllerClient.GetActiveProfileByDeviceHandle(((InterdeviceModel) this.getSetObjIBaseModel).SelectedDevice.Device.Handle);
            if (activeProfileByDeviceHandle != null)
              objMapping.InterDeviceGroup.Guid = activeProfileByDeviceHandle.ProfileId;
            // An action with no matching case leaves the empty KeymapGroup created above.
            switch (((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfileAction)
            {
              case InterDevice_ProfileNavigationAssignment.ActiveKeymapList:
                objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = Contract.MappingsLib.KeymapAssignmentType.Keymap;
                objMapping.InterDeviceGroup.KeymapGroup.Id = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedKeyMappingProfile.Id;
                objMapping.InterDeviceGroup.KeymapGroup.Name = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedKeyMappingProfile.Name;
                // With the lightpac flag, the type becomes KeymapWithLightpac and carries the
                // chosen lightpac's Guid. Without the flag, it stays a plain Keymap switch.
                if (((InterdeviceModel) this.getSetObjIBaseModel).SwitchLightpacsKeymap)
                {
                  objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = Contract.MappingsLib.KeymapAssignmentType.KeymapWithLightpac;
                  objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedLightPac.Guid;
                }
                // The display text is a fixed prefix plus the keymap name; for example, a keymap
                // named Raid shows as "Switch Keymap Raid". The cycle and driver-control cases
                // below set no AssignmentValue.
                buttonToSave.AssignmentValue = "Switch Keymap " + ((InterdeviceModel) this.getSetObjIBaseModel).SelectedKeyMappingProfile.Name;
                break;
              // Each remaining case replaces KeymapGroup with a new one, discarding the group made
              // before the switch, and sets only the assignment type.
              case InterDevice_ProfileNavigationAssignment.FastKeyMapSwitchUp:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_KEYMAP;
                objMapping.InterDeviceGroup.KeymapGroup = new Contract.MappingsLib.KeymapGroup();
                objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = Contract.MappingsLib.KeymapAssignmentType.KeymapCycleUp;
                break;
              case InterDevice_ProfileNavigationAssignment.FastKeyMapSwitchDown:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_KEYMAP;
                objMapping.InterDeviceGroup.KeymapGroup = new Contract.MappingsLib.KeymapGroup();
                objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = Contract.MappingsLib.KeymapAssignmentType.KeymapCycleDown;
                break;
              case InterDevice_ProfileNavigationAssignment.CycleLightpac:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_KEYMAP;
                objMapping.InterDeviceGroup.KeymapGroup = new Contract.MappingsLib.KeymapGroup();
                objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = Contract.MappingsLib.KeymapAssignmentType.LightpacCycle;
                break;
              case InterDevice_ProfileNavigationAssignment.KeymapDriverControls:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_KEYMAP;
                objMapping.InterDeviceGroup.KeymapGroup = new Contract.MappingsLib.KeymapGroup();
                objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = Contract.MappingsLib.KeymapAssignmentType.KeymapDriverControls;
                break;
            }
          }
          else if (((InterdeviceModel) this.getSetObjIBaseModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
          {
            // A normal switch to the selected profile is set before the switch statement, so these
            // values stand for any action that no case handles.
            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_SWITCH_NORMAL;
            objMapping.InterDeviceGroup.Guid = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfile.ProfileId;
            objMapping.InterDeviceGroup.ProfileGroup = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfile;
            switch (((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfileAction)
            {
              case InterDevice_ProfileNavigationAssignment.ActiveProfileList:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_SWITCH_NORMAL;
                objMapping.InterDeviceGroup.Guid = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfile.ProfileId;
                objMapping.InterDeviceGroup.ProfileGroup = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfile;
                // With the lightpac flag, the type becomes
                // INTERDEVICE_PROFILE_SWITCH_WITH_LIGHTPAC and the lightpac Guid is attached to
                // InterDeviceGroup.
                if (((InterdeviceModel) this.getSetObjIBaseModel).SwitchLightpacsProfile)
                {
                  objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_SWITCH_WITH_LIGHTPAC;
                  objMapping.InterDeviceGroup.LightpackGuid = ((InterdeviceModel) this.getSetObjIBaseModel).SelectedLightPac.Guid;
                }
                buttonToSave.AssignmentValue = "Switch Profile " + ((InterdeviceModel) this.getSetObjIBaseModel).SelectedProfile.Name;
                break;
              // The navigation cases change the type to INTERDEVICE_PROFILE_NAVIGAT but leave Guid
              // and ProfileGroup as they were set before the switch.
              case InterDevice_ProfileNavigationAssignment.NextProfile:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_NAVIGAT;
                objMapping.InterDeviceGroup.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.NEXT_PROFILE;
                break;
              case InterDevice_ProfileNavigationAssignment.PreviousProfile:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_NAVIGAT;
                objMapping.InterDeviceGroup.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.PREVIOUS_PROFILE;
                break;
              case InterDevice_ProfileNavigationAssignment.FastProfileSwitchUp:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_NAVIGAT;
                objMapping.InterDeviceGroup.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.FAST_PROFILE_SWITCH_UP;
                break;
              case InterDevice_ProfileNavigationAssignment.FastProfileSwitchDown:
                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.INTERDEVICE_PROFILE_NAVIGAT;
                objMapping.InterDeviceGroup.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.FAST_PROFILE_SWITCH_DOWN;
                break;
            }
          }
        }
        else
        {
          // This branch switches profiles on the same device. The group starts as
          // SWITCH_PROFILE_GROUP, which the navigation cases keep; only ActiveProfileList turns it
          // into a direct switch. No AssignmentValue is set here, so the button's text is left as
          // it was.
          if (this.getSetObjIBaseModel.GetType() == typeof (SwitchProfileModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.SwitchProfile);
            buttonToSave.IsMapped = true;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.SWITCH_PROFILE_GROUP;
            objMapping.IsDefault = false;
            switch (((SwitchProfileModel) this.getSetObjIBaseModel).SelectedProfileAction)
            {
              case InterDevice_ProfileNavigationAssignment.ActiveProfileList:
                objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.SWITCH_TO_NORMAL_PROFILE;
                objMapping.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.ProfileGroup = ((SwitchProfileModel) this.getSetObjIBaseModel).SelectedProfile;
                // With the lightpac flag, the group becomes SWITCH_WITH_LIGHTPAC and the selected
                // lightpac object is attached. Without it, the mapping is a plain switch to the
                // chosen profile.
                if (((SwitchProfileModel) this.getSetObjIBaseModel).SwitchLightpacsProfile)
                {
                  objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.SWITCH_WITH_LIGHTPAC;
                  objMapping.LightpacGroup = ((SwitchProfileModel) this.getSetObjIBaseModel).SelectedLightPac;
                }
                break;
              case InterDevice_ProfileNavigationAssignment.NextProfile:
                objMapping.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.NEXT_PROFILE;
                break;
              case InterDevice_ProfileNavigationAssignment.PreviousProfile:
                objMapping.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.PREVIOUS_PROFILE;
                break;
              case InterDevice_ProfileNavigationAssignment.FastProfileSwitchUp:
                objMapping.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.FAST_PROFILE_SWITCH_UP;
                break;
              case InterDevice_ProfileNavigationAssignment.FastProfileSwitchDown:
                objMapping.ProfileNavigationGroup = new Contract.MappingsLib.ProfileNavigationGroup();
                objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = Contract.MappingsLib.ProfileNavigationAssignment.FAST_PROFILE_SWITCH_DOWN;
                break;
            }
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (SwitchLightingModel))
          {
            // The button shows the lightpac name, and the mapping carries the selected lightpac
            // object under SWITCH_LIGHTPAC.
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.SwitchLighting);
            buttonToSave.IsMapped = true;
            buttonToSave.AssignmentValue = ((SwitchLightingModel) this.getSetObjIBaseModel).SelectedLightpac.Name;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.SWITCH_LIGHTPAC;
            objMapping.IsDefault = false;
            objMapping.LightpacGroup = ((SwitchLightingModel) this.getSetObjIBaseModel).SelectedLightpac;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (TextFunctionModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.TextBlock);
            buttonToSave.IsMapped = true;
            buttonToSave.AssignmentValue = ((TextFunctionModel) this.getSetObjIBaseModel).TextValue;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.TEXT;
            // The text comes from the AssignmentValue just taken from the model. A new Guid is
            // generated on every save, so saving the same text twice yields two different ids.
            objMapping.TextBlockGroup.Text = buttonToSave.AssignmentValue;
            objMapping.TextBlockGroup.Id = Guid.NewGuid();
            objMapping.IsDefault = false;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (KeyboardFunctionModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Keyboard);
            buttonToSave.IsMapped = true;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.KEYBOARD;
            objMapping.IsDefault = false;
            // scanCode, virtualKey, extendedKey and modifier hold the key captured in the editor.
            // When all four are still zero or None, nothing was captured, so they are seeded from
            // the KeyGroup of the mapping being replaced; this keeps the current key when only the
            // turbo settings change. This read must happen before KeyGroup is replaced below.
            if (this.scanCode == 0 && this.virtualKey == 0 && this.extendedKey == Contract.MappingsLib.ExtendedKey.None && this.modifier == Contract.MappingsLib.Modifier.None)
            {
              this.scanCode = objMapping.KeyGroup.KeyAssignment.Scancode;
              this.virtualKey = objMapping.KeyGroup.KeyAssignment.VirtualKey;
              this.extendedKey = objMapping.KeyGroup.KeyAssignment.ExtendedKey;
              this.modifier = objMapping.KeyGroup.KeyAssignment.Modifier;
            }
            // A fresh KeyGroup is built from the four fields, and then _keyboardFunctionCommon
            // adjusts the mapping. The turbo values are written after that call, so the values
            // from the turbo control are the ones the mapping ends up with.
            objMapping.KeyGroup = new Contract.MappingsLib.KeyGroup();
            objMapping.KeyGroup.KeyAssignment = new Contract.MappingsLib.KeyAssignment();
            objMapping.KeyGroup.KeyAssignment.Scancode = this.scanCode;
            objMapping.KeyGroup.KeyAssignment.ExtendedKey = this.extendedKey;
            objMapping.KeyGroup.KeyAssignment.Modifier = this.modifier;
            objMapping.KeyGroup.KeyAssignment.VirtualKey = this.virtualKey;
            this._keyboardFunctionCommon.UpdateKeyboardFunctionMapping(objMapping);
            // TurboModeControl's DataContext must be a TurboModeModel, or this cast throws
            // InvalidCastException.
            objMapping.KeyGroup.TurboMode.IsTurbo = ((TurboModeModel) this.TurboModeControl.DataContext).IsEnabled;
            objMapping.KeyGroup.TurboMode.KeysPerSecond = ((TurboModeModel) this.TurboModeControl.DataContext).TurboSpeed;
            ((KeyboardFunctionModel) this.oldButtonActionBaseModel).RebindKeyTo = ((KeyboardFunctionModel) this.GetSetObjIBaseModel).RebindKeyTo;
            // The turbo state is kept in objLocalKeyboardModel and handed to the current model as
            // a new TurboModeModel, so the model does not share the control's DataContext object.
            this.objLocalKeyboardModel.TurboSpeed = ((TurboModeModel) this.TurboModeControl.DataContext).TurboSpeed;
            this.objLocalKeyboardModel.IsEnabled = ((TurboModeModel) this.TurboModeControl.DataContext).IsEnabled;
            ((KeyboardFunctionModel) this.GetSetObjIBaseModel).TurboMode = new TurboModeModel();
            ((KeyboardFunctionModel) this.GetSetObjIBaseModel).TurboMode.IsEnabled = this.objLocalKeyboardModel.IsEnabled;
            ((KeyboardFunctionModel) this.GetSetObjIBaseModel).TurboMode.TurboSpeed = this.objLocalKeyboardModel.TurboSpeed;
            // Resets the captured key, so the next keyboard save without a new capture falls back
            // to the stored mapping again.
            this.scanCode = 0;
            this.extendedKey = Contract.MappingsLib.ExtendedKey.None;
            this.modifier = Contract.MappingsLib.Modifier.None;
            this.virtualKey = 0;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (MouseFunctionModel))
          {
            // The function name shown on the button is also the text used below to pick the
            // MouseAssignment.
            buttonToSave.AssignmentValue = ((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function;
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Mouse);
            buttonToSave.IsMapped = true;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            // A new MouseGroup is created before the turbo values are written into it, so nothing
            // from the stored mouse group is kept.
            objMapping.MouseGroup = new Contract.MappingsLib.MouseGroup();
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.MOUSE;
            objMapping.MouseGroup.TurboMode.IsTurbo = ((TurboModeModel) this.TurboModeControl.DataContext).IsEnabled;
            objMapping.MouseGroup.TurboMode.KeysPerSecond = ((TurboModeModel) this.TurboModeControl.DataContext).TurboSpeed;
            ((MouseFunctionModel) this.oldButtonActionBaseModel).SelectedFunction.Function = ((MouseFunctionModel) this.GetSetObjIBaseModel).SelectedFunction.Function;
            this.objLocalMouseModel.TurboSpeed = ((TurboModeModel) this.TurboModeControl.DataContext).TurboSpeed;
            this.objLocalMouseModel.IsEnabled = ((TurboModeModel) this.TurboModeControl.DataContext).IsEnabled;
            ((MouseFunctionModel) this.GetSetObjIBaseModel).TurboMode = new TurboModeModel();
            ((MouseFunctionModel) this.GetSetObjIBaseModel).TurboMode.IsEnabled = this.objLocalMouseModel.IsEnabled;
            ((MouseFunctionModel) this.GetSetObjIBaseModel).TurboMode.TurboSpeed = this.objLocalMouseModel.TurboSpeed;
            // Function names are compared with ToUpper on both sides but, unlike the other
            // branches, without Trim. An unmatched name leaves MouseAssignment as a new MouseGroup
            // holds it. ScrollLeft and ScrollRight map to TiltLeft and TiltRight.
            if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Click).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.LeftClick;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.DoubleClick).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.DoubleClick;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton4).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.MouseButton4;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton5).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.MouseButton5;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Middle).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.MouseMiddle;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Right).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.Right;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Forward).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.Forward;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Back).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.Back;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollUp).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollUp;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollDown).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollDown;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollLeft).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.TiltLeft;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollRight).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.TiltRight;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollGearSwitchDown).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollGearSwitchDown;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollGearSwitchUp).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollGearSwitchUp;
            else if (((MouseFunctionModel) this.getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollGearSwitchTiltRight).ToUpper())
              objMapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollGearSwitchTiltRight;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (SensitivityModel))
          {
            // Builds the same sensitivity choices as the interdevice case, but stores them in
            // objMapping.SensitivityGroup under SENSITIVITY_CONTROL.
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Sensitivity);
            buttonToSave.IsMapped = true;
            buttonToSave.AssignmentValue = ((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.SENSITIVITY_CONTROL;
            objMapping.SensitivityGroup = new Contract.MappingsLib.SensitivityGroup();
            if (((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SetSensitivity).ToUpper())
            {
              objMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.SETSENSITIVITY;
              // Here the DPI values come from a SensitivityType control in
              // ButtonAssignmentContent, and the same cast and UInt32 conversion rules apply as in
              // the interdevice case.
              objMapping.SensitivityGroup.Independent = ((SensitivityType) this.ButtonAssignmentContent.Content).GetMouseDPIModel.IsXYSensitivity;
              objMapping.SensitivityGroup.X = Convert.ToUInt32(((SensitivityType) this.ButtonAssignmentContent.Content).GetMouseDPIModel.X);
              objMapping.SensitivityGroup.Y = Convert.ToUInt32(((SensitivityType) this.ButtonAssignmentContent.Content).GetMouseDPIModel.Y);
            }
            else if (((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.IncreaseSensitivity).ToUpper())
              objMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.INCREASESENSITIVITY;
            else if (((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.DecreaseSensitivity).ToUpper())
              objMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.DECREASESENSITIVITY;
            else if (((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CycleSensitivityUp).ToUpper())
              objMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.CYCLESENSITIVITY_UP;
            else if (((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.CycleSensitivityDown).ToUpper())
              objMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.CYCLESENSITIVITY_DOWN;
            else if (((SensitivityModel) this.getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.EnableGameMode).ToUpper())
              objMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.GAMINGMODE;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (MacrosConfigrationModel))
          {
            // A macro assignment updates only the mapping; this branch does not touch Assignment,
            // IsMapped or AssignmentValue on the button.
            MacrosConfigrationModel macrosConfigrationModel = this.getSetObjIBaseModel as MacrosConfigrationModel;
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.MACRO;
            objMapping.MacroGroup = new Contract.MappingsLib.MacroGroup();
            objMapping.MacroGroup.Id = macrosConfigrationModel.SelectedMacro.Guid;
            // RepeatCount is stored whatever the playback option is.
            objMapping.MacroGroup.RepeatCount = macrosConfigrationModel.RepeatCount;
            // Playback options are compared with exact, case-sensitive equality against localized
            // names. An unmatched option leaves MacroPlaybackOption as a new MacroGroup holds it.
            if (macrosConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.RepeatXTimes))
              objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.RepeatXTimes;
            else if (macrosConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.RepeatWhileHold))
              objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.RepeatWhileHold;
            else if (macrosConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.HoldForever))
              objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.HoldForever;
            else if (macrosConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Toggle))
              objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.Toggle;
            else if (macrosConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UntilNextKeyPress))
              objMapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.UntilNextKeyPress;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (LaunchProgramsModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.LaunchProgram);
            buttonToSave.IsMapped = true;
            // AssignmentValue changes only when the chosen source has non-empty text; otherwise
            // the button keeps its previous value. ProgramPath is compared with "", so a null
            // ProgramPath counts as non-empty here.
            if (((LaunchProgramsModel) this.getSetObjIBaseModel).SelectedProgram)
            {
              if (((LaunchProgramsModel) this.getSetObjIBaseModel).ProgramPath != "")
                buttonToSave.AssignmentValue = ((LaunchProgramsModel) this.getSetObjIBaseModel).ProgramPath;
            }
            else if (((LaunchProgramsModel) this.getSetObjIBaseModel).SelectedWebsite && ((LaunchProgramsModel) this.getSetObjIBaseModel).SiteAddress != "")
              buttonToSave.AssignmentValue = ((LaunchProgramsModel) this.getSetObjIBaseModel).SiteAddress;
            this.UpdateAssignmentBinding(buttonToSave);
            // An empty FileName falls back to the stored mapping's LaunchGroup.Path. This must run
            // before LaunchGroup is replaced below, or the stored path would no longer be
            // reachable.
            if (((LaunchProgramsModel) this.getSetObjIBaseModel).FileName == null || ((LaunchProgramsModel) this.getSetObjIBaseModel).FileName == "")
              ((LaunchProgramsModel) this.getSetObjIBaseModel).FileName = objMapping.LaunchGroup.Path;
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.LAUNCH;
            objMapping.LaunchGroup = new Contract.MappingsLib.LaunchGroup();
            // A new launch id is generated on every save.
            objMapping.LaunchGroup.Id = Guid.NewGuid();
            if (((LaunchProgramsModel) this.getSetObjIBaseModel).SelectedProgram)
            {
              // The path written to the mapping is FileName, not ProgramPath; ProgramPath only
              // decides whether it is written. Url is cleared so a program mapping carries no
              // address. If neither program nor website is selected, Path and Url stay as the new
              // LaunchGroup holds them.
              if (((LaunchProgramsModel) this.getSetObjIBaseModel).ProgramPath != "")
                objMapping.LaunchGroup.Path = ((LaunchProgramsModel) this.getSetObjIBaseModel).FileName;
              objMapping.LaunchGroup.Url = string.Empty;
            }
            else if (((LaunchProgramsModel) this.getSetObjIBaseModel).SelectedWebsite)
            {
              if (((LaunchProgramsModel) this.getSetObjIBaseModel).SiteAddress != "")
                objMapping.LaunchGroup.Url = ((LaunchProgramsModel) this.getSetObjIBaseModel).SiteAddress;
              objMapping.LaunchGroup.Path = string.Empty;
            }
            // Called a second time for launch assignments, after the one at the start of the
            // method.
            this.DisableCancelSaveButton();
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (MultimediaModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Multimedia);
            buttonToSave.IsMapped = true;
            buttonToSave.AssignmentValue = ((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.MULTIMEDIA;
            objMapping.MultimediaGroup = new Contract.MappingsLib.MultimediaGroup();
            // Multimedia names are compared after Trim and ToUpper on the selected function and
            // ToUpper on the localized name.
            if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PlayPause).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_PLAY_PAUSE;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Stop).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_STOP;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Mute).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_MUTE;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.VolumeIncrease).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_INCREASE_VOLUME;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.VolumeDecrease).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_DECREASE_VOLUME;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.NextTrack).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_NEXT_TRACK;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PreviousTrack).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_PREVIOUS_TRACK;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Lockscreen).ToUpper())
            {
              // MultimediaGroup was created just above, so the test reads the new group's initial
              // assignment rather than the stored mapping's. A new group already holding
              // MULTIMEDIA_LOCKSCREEN would give MULTIMEDIA_LOCKSCREEN_RELEASE; any other initial
              // value gives MULTIMEDIA_LOCKSCREEN.
              if (objMapping.MultimediaGroup != null)
              {
                if (objMapping.MultimediaGroup.MultimediaAssignment == Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_LOCKSCREEN)
                  objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_LOCKSCREEN_RELEASE;
                else
                  objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_LOCKSCREEN;
              }
            }
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.MyComputer).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_LAUNCH_MYCOMPUTER;
            else if (((MultimediaModel) this.getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Homepage).ToUpper())
              objMapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MULTIMEDIA_LAUNCH_HOME;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (Windows8CharmsModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsCharms);
            buttonToSave.IsMapped = true;
            buttonToSave.AssignmentValue = ((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.WINDOW_8CHARMS;
            objMapping.Windows8CharmsGroup = new Contract.MappingsLib.Windows8CharmsGroup();
            // Charm names are compared with separate if statements rather than else-if, so every
            // comparison runs and the last match decides. Each comparison trims the name but is
            // case-sensitive.
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm1))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm1;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm2))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm2;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm3))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm3;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm4))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm4;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm5))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm5;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm6))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm6;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm7))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm7;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm8))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm8;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm9))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm9;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm10))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm10;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm11))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm11;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm12))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm12;
            if (((Windows8CharmsModel) this.getSetObjIBaseModel).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Charm13))
              objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Charm13;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (WindowsShortcutsModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsShortcuts);
            buttonToSave.IsMapped = true;
            buttonToSave.AssignmentValue = ((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut;
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.WINDOW_SHORTCUTS;
            objMapping.WindowsShortcutGroup = new Contract.MappingsLib.WindowsShortcutGroup();
            // Shortcut names are compared trimmed and upper-cased against the upper-cased
            // localized names.
            if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Cut).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_CUT;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Paste).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_PASTE;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.SelectAll).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_SELECT_ALL;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Save).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_SAVE;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Find).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_FIND;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Print).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_PRINT;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Undo).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_UNDO;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.New).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_NEW;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Preview).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_PRINT_PREVIEW;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Redo).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_REDO;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Maximize).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_MAXIMIZE;
            // This second chain starts with its own if, so it is checked even when the first chain
            // matched, and a match here overrides the earlier result.
            if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.RightClick).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_RIGHT_CLICK;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.LeftClick).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_LEFT_CLICK;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Calculator).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_CALCULATOR;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.WebBrowser).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_WEB_BROWSER;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Mail).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_MAIL;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Messenger).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_MESSENGER;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Mode).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SCREEN_MODE;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CloseWindows).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_CLOSE_WINDOW;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.MinimizeWindow).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_MINIMIZE;
            else if (((WindowsShortcutsModel) this.getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.PreviewPreviousPage).ToUpper())
              objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHORTCUT_PREVIEW_PREVIOUS_PAGE;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (DisableModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Disable);
            buttonToSave.IsMapped = true;
            // The displayed value is the localized Disabled text.
            buttonToSave.AssignmentValue = UtilityFunctions.GetLocalizedValue(DisableAssignmentType.Disabled);
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.DISABLE;
          }
          else if (this.getSetObjIBaseModel.GetType() == typeof (HypershiftModel))
          {
            buttonToSave.Assignment = UtilityFunctions.GetStringValue(AssignmentType.HypershiftMode);
            buttonToSave.IsMapped = true;
            // In non-dual mode, the hypershift handling after the save relies on the
            // HYPER_SHIFT_MODE group set here.
            buttonToSave.AssignmentValue = UtilityFunctions.GetStringValue(HyperShiftAssignmentType.Hypershift);
            this.UpdateAssignmentBinding(buttonToSave);
            objMapping.IsDefault = false;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.HYPER_SHIFT_MODE;
          }
        }
      }
      // The steps shared by every assignment kind start here.
      if (this.popButtonAssignmentDirtyChanges != null)
        this.popButtonAssignmentDirtyChanges.IsOpen = false;
      // For every other model type, oldButtonActionBaseModel receives an ObjectExtensions.Copy of
      // the current model; keyboard and mouse models were updated field by field in their branches
      // instead.
      if (this.getSetObjIBaseModel.GetType() != typeof (KeyboardFunctionModel) && this.getSetObjIBaseModel.GetType() != typeof (MouseFunctionModel))
        this.oldButtonActionBaseModel = ObjectExtensions.Copy(this.getSetObjIBaseModel);
      this.objDarleneTopViewControl.SetDisabledState();
      // IsHyperShift follows the profile's dual mode, whatever the base mapping had, so in dual
      // mode the saved mapping is the hypershift variant.
      if (this.objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
        objMapping.IsHyperShift = true;
      else
        objMapping.IsHyperShift = false;
      // MappingsList now holds this one mapping object, so later changes to objMapping show up
      // when the list is sent again.
      MappingsList.MappingList.Add(objMapping);
      // When the mapping is invalid, the busy animation is hidden and the profile id is removed
      // from OBMProcessingProfilesIds. The method still goes on with the save below.
      if (!UtilityFunctions.IsValid(objMapping))
      {
        if (this.customizeTabBusyAnimation != null)
          this.customizeTabBusyAnimation.Visibility = Visibility.Hidden;
        UtilityFunctions.OBMProcessingProfilesIds.Remove(this.objDarleneVM.SelectedProfile.DeviceProfile.ProfileId);
      }
      // Writes only this mapping, for the device and profile in MappingsList, then reloads the
      // full cached list by the current device handle so the lookups below see the saved state.
      this.objMappingClient.Set(MappingsList);
      this.objKeyMappingList = this.objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
      // In non-dual mode, when the button's ButtonAssignmentModel is a HypershiftModel, the saved
      // hypershift mapping for this key is reset to its default content.
      if (!this.objDarleneVM.GetDarlene.SelectedProfile.IsDualMode && buttonToSave.ButtonAssignmentModel != null && buttonToSave.ButtonAssignmentModel.GetType() == typeof (HypershiftModel))
      {
        // Both queries are deferred and rerun on each FirstOrDefault call. They keep returning the
        // same element because the edits below change no input and do not clear IsHyperShift. At
        // least one saved hypershift mapping for ButtonKey must exist; otherwise FirstOrDefault
        // returns null and the member access throws NullReferenceException.
        IEnumerable<Contract.MappingsLib.Mapping> savedHyperShiftMappings = this.objKeyMappingList.MappingList.Where(p => (p.MouseInput.ToString().Equals(ButtonKey) || p.DKMInput.ToString().Equals(ButtonKey)) && p.IsHyperShift);
        IEnumerable<Contract.MappingsLib.Mapping> defaultHyperShiftMappings = this._defaultMappings.MappingList.Where(p => (p.MouseInput.ToString().Equals(ButtonKey) || p.DKMInput.ToString().Equals(ButtonKey)) && p.IsHyperShift);
        // A Game key on the stored entry, or a Wheel key on the mapping just built, restores the
        // default sensitivity group; any other key restores the default mouse group. Because of
        // the ?. operator, a missing default leaves that group null.
        if (savedHyperShiftMappings.FirstOrDefault().DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.Game) || objMapping.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.Wheel))
        {
          savedHyperShiftMappings.FirstOrDefault().MappingGroup = Contract.MappingsLib.MappingGroup.SENSITIVITY_CONTROL;
          savedHyperShiftMappings.FirstOrDefault().SensitivityGroup = defaultHyperShiftMappings.FirstOrDefault()?.SensitivityGroup;
        }
        else
        {
          savedHyperShiftMappings.FirstOrDefault().MappingGroup = Contract.MappingsLib.MappingGroup.MOUSE;
          savedHyperShiftMappings.FirstOrDefault().MouseGroup = defaultHyperShiftMappings.FirstOrDefault()?.MouseGroup;
        }
        // The entry is flagged as a default hypershift mapping, and the whole reloaded list is
        // written back.
        savedHyperShiftMappings.FirstOrDefault().IsDefault = true;
        savedHyperShiftMappings.FirstOrDefault().IsHyperShift = true;
        this.objMappingClient.Set(this.objKeyMappingList);
      }
      // In non-dual mode, a hypershift mode assignment also needs an entry in the key's hypershift
      // layer.
      if (!this.objDarleneVM.GetDarlene.SelectedProfile.IsDualMode && objMapping.MappingGroup == Contract.MappingsLib.MappingGroup.HYPER_SHIFT_MODE)
      {
        IEnumerable<Contract.MappingsLib.Mapping> hyperShiftMappings = this.objKeyMappingList.MappingList.Where(p => (p.MouseInput.ToString().Equals(ButtonKey) || p.DKMInput.ToString().Equals(ButtonKey)) && p.IsHyperShift);
        // If there is no hypershift entry yet, the same mapping is flagged IsHyperShift and
        // MappingsList is sent a second time as the hypershift variant. Since the list holds this
        // object, it does not need to be added again.
        if (hyperShiftMappings.Count() == 0)
        {
          objMapping.IsHyperShift = true;
          this.objMappingClient.Set(MappingsList);
        }
        else
        {
          // Otherwise, the first existing hypershift entry becomes a non-default HYPER_SHIFT_MODE
          // mapping, and the whole list is written back.
          hyperShiftMappings.FirstOrDefault().IsDefault = false;
          hyperShiftMappings.FirstOrDefault().MappingGroup = Contract.MappingsLib.MappingGroup.HYPER_SHIFT_MODE;
          this.objMappingClient.Set(this.objKeyMappingList);
        }
      }
      // Reloads the list once more so the cache includes any writes made by the hypershift steps.
      this.objKeyMappingList = this.objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
      // LoadKeysStatus receives the profile's dual-mode flag.
      if (this.objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
        this.LoadKeysStatus(true);
      else
        this.LoadKeysStatus(false);
      // Refreshes the button's binding last. For branches that set no binding themselves, such as
      // macro, interdevice and same-device profile switching, this is the only refresh.
      this.UpdateAssignmentBinding(buttonToSave);
    }
  }
}
