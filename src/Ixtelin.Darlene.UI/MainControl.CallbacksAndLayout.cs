/*
 * Keeps a tabbed device-settings control in step with a profile manager and builds the control's
 * whole visual tree in code. The profile callbacks take a profile, mappings, lighting or
 * performance data and push it into the ProfileDetails controls, the button assignment list, and
 * the sensitivity, polling, angle-snapping and lighting controls. Most of them queue their UI work
 * on the control's Dispatcher with BeginInvoke, so it runs on the dispatcher thread whatever
 * thread raised the callback. Navigation requests switch the page between the main screen and
 * configurator views through a CommonNavigationalProperties model. BuildLayout, reached through
 * InitializeComponent, creates every layout field, hooks its handlers, composes the tabs and sets
 * the start state; the callbacks dereference those fields, so it must have run first.
 */
using Logger = Ixtelin.Synapse3.Logging.RzLogger;
using Microsoft.Win32;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Messages;
using Ixtelin.Synapse3.Messages.Darlene;
using Ixtelin.Synapse3.MacroModel;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.NewMouseSensitivityControl;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.SensitivityPollingControl;
using Ixtelin.Synapse3.TurboMode;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Ixtelin.Darlene.UI
{
	/// <summary>
	/// Interaction logic for MainControl.xaml
	/// </summary>
	public partial class MainControl: UserControl, CommonNavigationalPropertiesInterface, IMacro
	{
		#region Profile Manager Callbacks

		/// <summary>
		/// Shows the newly active profile in every profile control. The same zero-based index goes
		/// to the details box, the on-board box and the four tab dropdowns, so they all show one
		/// selection.
		/// </summary>
		private void OnActiveProfileChanged(Contract.Common.Profile currentProfile)
		{
			Logger.WriteLine("[MainControl].OnActiveProfileChanged");
			// This try only guards queuing the delegate; an exception thrown inside the queued
			// delegate surfaces on the dispatcher, not in this catch.
			try
			{
				Dispatcher.BeginInvoke((Action)(() =>
				{
					// A null profile changes nothing; the controls keep showing the previous
					// profile.
					if (currentProfile != null)
					{
						// The index comes from profilesList.ItemsSource, the list bound to
						// GetProfileList: the profile whose ProfileGuid equals
						// ProfileTransactions.CurrentProfileCreation, whose ProfileId string is
						// converted to an int, minus 1. For example, ProfileId "3" gives index 2.
						// With no ItemsSource the index is 0. First throws when no guid matches,
						// and the cast throws when ItemsSource is not a List<DarleneProfile>.
						// ProfileId "0" gives -1, which the unchecked uint cast turns into
						// uint.MaxValue.
						uint customProfileSelectedIndex =
							profilesList.ItemsSource != null
								? (uint) (Convert.ToInt32(((List<DarleneProfile>) profilesList.ItemsSource).First(p => p.ProfileGuid == ProfileTransactions.CurrentProfileCreation).ProfileId) - 1)
								: 0;

						// While BusyAnimation.IsBusy is true, the name shown is the fixed text
						// rather than the profile's own name.
						profileDetailsControl.ProfileName = BusyAnimation.IsBusy ? "Unsaved profile" : currentProfile.Name;
						profileDetailsControl.SelectedProfileIndex = (int)customProfileSelectedIndex;
						onBoardProfilesControl.CurrentProfile = currentProfile;
						onBoardProfilesControl.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
						onBoardProfilesControl.Index = customProfileSelectedIndex;

						profileDetailsControl.CurrentProfile = currentProfile;
						profileDetailsControl.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
						// CurrentPage is the Name of the selected tab, so each control learns
						// which tab is open; it is null before any tab is selected.
						profileDetailsControl.CurrentPage = CurrentPage;
						profileDetailsControl.Index = customProfileSelectedIndex;

						profileDropdown.SelectedIndex = (int)customProfileSelectedIndex;

						profileDropdownPerformance.SelectedIndex = (int)customProfileSelectedIndex;
						profileDropdownPerformance.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
						profileDropdownPerformance.CurrentPage = CurrentPage;

						profileDropdownLighting.SelectedIndex = (int)customProfileSelectedIndex;
						profileDropdownLighting.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
						profileDropdownLighting.CurrentPage = CurrentPage;

						profileDropdownPower.SelectedIndex = (int)customProfileSelectedIndex;
						profileDropdownPower.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
						profileDropdownPower.CurrentPage = CurrentPage;
					}
				}));
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Exception: " + ex.Message);
			}
		}
		/// <summary>
		/// Only the details box shows the ghost profile's name. Indexes, images and dropdowns keep
		/// their values.
		/// </summary>
		private void OnActiveGhostProfileNameChanged(string ghostProfile)
		{
			try
			{
				Dispatcher.BeginInvoke((Action)(() =>
				{
					profileDetailsControl.ProfileName = ghostProfile;
				}));
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Exception: " + ex.Message);
			}
		}

		#region Onboard memory

		/// <summary>
		/// The argument is only logged. The colour depends on
		/// DarleneModel.CurrentDeviceOnBoardMemory, read when the queued delegate runs.
		/// </summary>
		private void OnCurrentMemoryUpdated(int currentMemory)
		{
			Logger.WriteLine("[MainControl].OnCurrentMemoryUpdated - currentMemory: " + currentMemory);

			#region OnBoardMemPanel

			// The delegate reaches memoryIcon through this alias of the control.
			MainControl objSender = this;

			// Input priority runs the update after the dispatcher's higher-priority work, such as
			// layout and rendering, already queued.
			objSender.Dispatcher.BeginInvoke
				(DispatcherPriority.Input,
					new Action(() =>
					{
						// A memory value below 10 gives the #909090 brush, and 10 or more gives
						// #00FF00. For example, 9 picks the first and 12 the second. A new brush
						// is made on each update.
						objSender.memoryIcon.Fill = DarleneModel.CurrentDeviceOnBoardMemory < 10 ?
							new SolidColorBrush((Color)ColorConverter.ConvertFromString("#909090")) :
							new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00FF00"));
					}));

			#endregion
		}

		#endregion

		/// <summary>
		/// Runs on the calling thread without the dispatcher. It only ever shows the on-board
		/// memory panel and its icon border, never hides them.
		/// </summary>
		private void OnProfileImportSucceded()
		{
			Logger.WriteLine("[MainControl].OnProfileImportSucceded");

			#region OnProfileImportSucceded (OnBoardMemPanel)
			// A device whose MaxOnboardmemory is 0 or less keeps both elements in whatever state
			// they had, collapsed from BuildLayout's start state unless opened elsewhere.
			if (DarleneModel.MaxOnboardmemory > 0)
			{
				onBoardMemPanel.Visibility = onBoardProfilesIconBorder.Visibility =
					Visibility.Visible;
			}
			#endregion
		}

		/// <summary>
		/// This method will be called by profile manager, once we switch to default profile
		/// </summary>
		private void OnActiveDefaultProfileChanged(Contract.Common.Profile profile)
		{
			// Unlike OnActiveProfileChanged, the index here is the matching DarleneProfile's Index
			// itself, with no ProfileId - 1 step.
			Logger.WriteLine("[MainControl].OnActiveDefaultProfileChanged");

			try
			{
				Dispatcher.BeginInvoke((Action)(() =>
				{
					// First returns the earliest profile in list order whose guid equals either
					// CurrentProfileCreation or the new profile's ID, so the name may come from
					// the profile being created rather than from the argument. When neither
					// matches, First throws inside the queued delegate.
					profileDetailsControl.ProfileName =
						DarleneModel.CurrentDeviceProfiles.First(p => p.ProfileGuid == ProfileTransactions.CurrentProfileCreation || p.ProfileGuid == profile.ID.ToString()).Name;
					profileDetailsControl.CurrentProfile = profile;

					profileDetailsControl.CurrentPage = CurrentPage;

					// When no profile's guid equals profile.ID, the index stays 0, so every
					// control shows the first entry.
					uint profileIndex = 0;

					// The loop stops at the first match, so for duplicate guids the earliest
					// profile's Index wins.
					foreach (DarleneProfile prof in DarleneModel.CurrentDeviceProfiles)
					{
						if (prof.ProfileGuid == profile.ID.ToString())
						{
							profileIndex = prof.Index;
							break;
						}
					}

					// Index and SelectedProfileIndex get the same value, one as uint and one as
					// int.
					profileDetailsControl.Index = profileIndex;
					profileDetailsControl.SelectedProfileIndex = (int) profileIndex;

					onBoardProfilesControl.CurrentProfile = profile;
					onBoardProfilesControl.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
					onBoardProfilesControl.CurrentPage = CurrentPage;
					onBoardProfilesControl.Index = profileIndex;

					profileDropdown.SelectedIndex = (int)profileIndex;

					profileDropdownPerformance.SelectedIndex = (int)profileIndex;
					profileDropdownPerformance.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
					profileDropdownPerformance.CurrentPage = CurrentPage;

					profileDropdownLighting.SelectedIndex = (int)profileIndex;
					profileDropdownLighting.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
					profileDropdownLighting.CurrentPage = CurrentPage;

					profileDropdownPower.SelectedIndex = (int)profileIndex;
					profileDropdownPower.ProfileImageSource = DarleneModel.CurrentDeviceProfileImage;
					profileDropdownPower.CurrentPage = CurrentPage;

					// We need to call this here as after delete all profiles, then create a new profile or switch profile p="default" 
					// Currentlt profile creation is being updated in create new profile flow
					try
					{
						// This runs after all controls are updated, so they show the new index
						// even when the update throws. The inner try is needed because the outer
						// catch cannot see exceptions from the queued delegate.
						ProfileTransactions.UpdateCurrentProfileCreation(profileIndex);
						Logger.WriteLine("[MainControl].OnActiveDefaultProfileChanged - Updated CurrentProfileCreation while switching profile");
					}
					catch (Exception ex)
					{
						Logger.WriteLine("[MainControl].OnActiveDefaultProfileChanged() Exception while calling UpdateCurrentProfileCreation");
						Logger.WriteLine("Exception: " + ex.StackTrace);
					}
				}));
			}
			catch (Exception ex)
			{
				Logger.WriteLine("[MainControl].OnActiveDefaultProfileChanged() Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Maps a button code to its display name. Codes 62 to 65 have no entry. It is the inverse
		/// of ButtonMappingKey: a button added to one must be added to the other with the same code
		/// and name.
		/// </summary>
		public static Dictionary<int, string> ButtonIndexKey = new Dictionary<int, string>
		{
			{51, "Left Click"},
			{52, "Right Click"},
			{53, "Middle Click"},
			{54, "Button 4"},
			{55, "Button 5"},
			{56, "DPI+"},
			{57, "DPI-"},
			{58, "Left Scroll"},
			{59, "Right Scroll"},
			{60, "Scroll Up"},
			{61, "Scroll Down"},
			{66, "Button 6"},
			{67, "Button 7"},
			{68, "Button 8"},
			{69, "Button 9"},
			{70, "Button 10"},
			{71, "Button 11"},
			{72, "Lefthand"},
			{73, "Button 12"},
			{74, "Button 13"},
			{75, "Button 14"},
			{76, "Dpi Cycle"}
		};
		/// <summary>
		/// Maps a display name to its button code. OnActiveProfileMappingsChanged matches button
		/// keys against these names case-insensitively and without spaces, so each name must stay
		/// unique under that comparison.
		/// </summary>
		public static Dictionary<string, int> ButtonMappingKey = new Dictionary<string, int>()
		{
			{ "Left Click", 51},
			{ "Right Click", 52},
			{ "Middle Click", 53},
			{ "Button 4", 54},
			{ "Button 5", 55},
			{ "DPI+", 56},
			{ "DPI-", 57},
			{ "Left Scroll", 58},
			{ "Right Scroll", 59},
			{ "Scroll Up", 60},
			{ "Scroll Down", 61},
			{ "Button 6", 66},
			{ "Button 7", 67},
			{ "Button 8", 68},
			{ "Button 9", 69},
			{ "Button 10", 70},
			{ "Button 11", 71},
			{ "Lefthand", 72},
			{ "Button 12", 73},
			{ "Button 13", 74},
			{ "Button 14", 75},
			{ "Dpi Cycle", 76},
		};

		/// <summary>
		/// Method will be called by profile manager when we switch buttonlighting to default
		/// </summary>
		private void OnActiveProfileDefaultLightingChanged(Contract.LightingEffectsLib.LightingEffects index, Contract.Common.Profile profile)
		{
			// Runs synchronously on the calling thread. LightingControl and LightingEffects both
			// receive the default effect, so the two lighting views agree.
			Logger.WriteLine("[MainControl].OnActiveProfileDefaultLightingChanged()");
			LightingControl.SetDefaultLightingEffect(index);
			LightingEffects.SetDefaultLightingEffect(index);
		}

		private void OnStationLightChanged(Contract.LightingEffectsLib.LightingEffectsDS metadata)
		{
			Logger.WriteLine("[MainControl].OnStationLightChanged");

			// This callback is queued on the dispatcher, whereas the reset below and the key-light
			// callbacks call the same controls directly on the calling thread.
			Dispatcher.BeginInvoke((Action)(() =>
			{
				LightingControl.SetStationLightingEffect(metadata);
				LightingEffects.SetStationLightingEffect(metadata);
			}));
		}

		/// <summary>
		/// Does the same as OnStationLightChanged, but synchronously.
		/// </summary>
		private void OnStationLightReset(Contract.LightingEffectsLib.LightingEffectsDS metadata)
		{
			Logger.WriteLine("[MainControl].OnStationLightReset");
			LightingControl.SetStationLightingEffect(metadata);
			LightingEffects.SetStationLightingEffect(metadata);
		}

		/// <summary>
		/// Key-light changes and resets are handled identically, both pushing the metadata into
		/// both lighting controls.
		/// </summary>
		private void OnKeyLightChanged(Contract.LightingEffectsLib.LightingEffectsDS metadata)
		{
			Logger.WriteLine("[MainControl].OnKeyLightChanged");
			LightingControl.SetKeyLightingEffect(metadata);
			LightingEffects.SetKeyLightingEffect(metadata);
		}

		private void OnKeyLightReset(Contract.LightingEffectsLib.LightingEffectsDS metadata)
		{
			Logger.WriteLine("[MainControl].OnKeyLightReset");
			LightingControl.SetKeyLightingEffect(metadata);
			LightingEffects.SetKeyLightingEffect(metadata);
		}

		/// <summary>
		/// Holds the layer, Hypershift or normal, that the button list last showed.
		/// OnActiveProfileMappingsChanged sets it, and its parameter of the same name shadows it,
		/// hence this.isHyperShift there.
		/// </summary>
		public bool isHyperShift;

		/// <summary>
		/// MainControl Switch
		/// </summary>
		private void OnActiveProfileMappingsChanged(ObservableCollection<Contract.MappingsLib.Mapping> currentMappings, bool isHyperShift)
		{
			// Rebuilds or refreshes the button assignment list from the mappings of one layer,
			// then restores the previously selected button.
			Logger.WriteLine("[MainControl].OnActiveProfileMappingsChanged");
			Dispatcher.BeginInvoke((Action)(() =>
			{
				// The list is touched only when its source is a collection of ButtonModel and no
				// busy animation runs; otherwise only UpdateButtonModel below runs.
				if (ButtonAssignmentList.ItemsSource is ObservableCollection<ButtonModel> &&  
				    !BusyAnimation.IsBusy)
				{
					this.isHyperShift = isHyperShift;

					// When the list has as many buttons as the layer has mappings, the models are
					// replaced in place; otherwise the whole source is rebuilt. For example, 20
					// shown buttons and 20 mappings with the matching IsHyperShift take the
					// in-place path.
					if ((ButtonAssignmentList.ItemsSource as ObservableCollection<ButtonModel>).Count
						== currentMappings.Where(p => p.IsHyperShift == isHyperShift).Count())
					{
						ObservableCollection<ButtonModel> buttons = (ButtonAssignmentList.ItemsSource as ObservableCollection<ButtonModel>);
						Contract.MappingsLib.Mapping buttonMapping = null;

						for (int i = 0; i < buttons.Count; i++)
						{
							// For each shown button, the name in ButtonMappingKey that equals its
							// ButtonKey, both lowercased with spaces removed, gives the button
							// code. For example, "Button 4" and "button4" both become "button4",
							// which gives 54. The first mapping of the layer with that
							// ButtonMapping code is used. Either First throws when nothing
							// matches.
							buttonMapping =
								currentMappings.First(p => p.IsHyperShift == isHyperShift
								&& (int)p.Button.ButtonMapping == ButtonMappingKey.First(offset => offset.Key.ToLower().Replace(" ", "").Equals(buttons[i].ButtonKey.ToLower()
								.Replace(" ", ""))).Value);

							// A custom-macro mapping is marked and given the default macro name.
							// This changes the mapping object held by currentMappings itself.
							if (buttonMapping.ButtonFunctionalityMap.IsCustommacro())
							{
								buttonMapping.ButtonFunctionalityMap.IsCustomMacro = true;
								buttonMapping.ButtonFunctionalityMap.CustomMacroName = MacroModel.MacroNameMappings["default"];
							}

							// The element is replaced by a new ButtonModel built from the mapping,
							// the device's button_listing image data and the profile image. Find
							// returns null when the device has no image of that type, and reading
							// ImageData then throws.
							buttons[i] =
								buttons[i].ToButtonModel(
								buttonMapping,
								DarleneModel.CurrentDeviceMetadata.DeviceImages.Find(image => image.ImageType.Equals(Contract.ImageType.button_listing)).ImageData,
								DarleneModel.CurrentDeviceProfileImage);
						}

						// The replaced items are new objects, so the last selected button is found
						// again by ButtonKey with spaces removed. This comparison keeps case,
						// unlike the one above, and First throws if lastSelectedButtonModel is
						// null or has no match.
						lastSelectedButtonModel = buttons.First(p => p.ButtonKey.Replace(" ", "").Equals(lastSelectedButtonModel.ButtonKey.Replace(" ", "")));
						objDarleneTopViewControl.SetDisabledState();
						// Resetting to -1 first makes the next assignment a real change even when
						// the index is the same, so selection handlers run again.
						ButtonAssignmentList.SelectedIndex = -1;
						ButtonAssignmentList.SelectedIndex = buttons.IndexOf(lastSelectedButtonModel);
						(ButtonAssignmentList.SelectedItem as ButtonModel).IsSelected = true;
					}
					else
					{
						// A ghost map, when present, takes precedence over the mappings passed in.
						List<ButtonModel> buttons;

						if (DarleneModel.CurrentGhostMap != null)
						{
							buttons =
							DarleneModel.CurrentGhostMap.Where(p => p.IsHyperShift == isHyperShift)
							.Select(p => p.ToButtonModel(DarleneModel.CurrentDeviceMetadata.DeviceImages.Find(image => image.ImageType.Equals(Contract.ImageType.button_listing)).ImageData,
							DarleneModel.CurrentDeviceProfileImage)).ToList();
						}
						else
						{
							buttons =
							currentMappings.Where(p => p.IsHyperShift == isHyperShift)
							.Select(p => p.ToButtonModel(DarleneModel.CurrentDeviceMetadata.DeviceImages.Find(image => image.ImageType.Equals(Contract.ImageType.button_listing)).ImageData,
							DarleneModel.CurrentDeviceProfileImage)).ToList();
						}

						// Macro function models start deselected. Custom-macro buttons are shown
						// as unassigned, with the default macro name in upper case on a DimGray
						// background.
						for (int i = 0; i < buttons.Count; ++i)
						{
							if (buttons[i].FunctionModel != null && buttons[i].FunctionModel.IsMacro())
							{
								buttons[i].FunctionModel.IsSelected = false;
							}
							if (buttons[i].MappingModel.ButtonFunctionalityMap.IsCustommacro())
							{
								buttons[i].MappingModel.ButtonFunctionalityMap.IsCustomMacro = true;
								buttons[i].MappingModel.ButtonFunctionalityMap.CustomMacroName = MacroModel.MacroNameMappings["default"];
								buttons[i].FunctionModel.DisplayText = MacroModel.MacroNameMappings["default"].ToUpper();
								buttons[i].FunctionBackgroundBrush = Brushes.DimGray;
								buttons[i].IsAssigned = false;
							}
						}

						// Assigning a new collection sets a local ItemsSource, which replaces the
						// binding BuildLayout set on this property.
						ButtonAssignmentList.ItemsSource = new ObservableCollection<ButtonModel>(buttons);

						lastSelectedButtonModel = buttons.First(p => p.ButtonKey.Replace(" ", "").Equals(lastSelectedButtonModel.ButtonKey.Replace(" ", "")));
						objDarleneTopViewControl.SetDisabledState();
						ButtonAssignmentList.SelectedIndex = -1;
						ButtonAssignmentList.SelectedIndex = buttons.IndexOf(lastSelectedButtonModel);
						(ButtonAssignmentList.SelectedItem as ButtonModel).IsSelected = true;
					}
				}

				// Runs on every call, including when the list update above was skipped.
				ButtonGroupHandler.UpdateButtonModel(); // passing this for color change flow alone(irrelevant for mapping change flow)s
			}));
		}

		/// <summary>
		/// This method will be called by profile manager, once we switch to default profile
		/// This will set TOP - Left & Middle rotation to default value, updates to react
		/// </summary>
		private void OnActiveDefaultProfilePerfChanged(Contract.PerfSettingsLib.PerfSettingsDS perfSettings)
		{
			// Queued on the dispatcher. Only the sensitivity control receives the default
			// performance settings here.
			Logger.WriteLine("[MainControl].OnActiveDefaultProfilePerfChanged");
			Dispatcher.BeginInvoke((Action) (() =>
				NewSensitivityControl.SetDefaultPerformanceSettings(perfSettings)
			));
		}

		private void OnSensitivityChanged(Contract.PerfSettingsLib.PerfSettingsDS perfManager)
		{
			Logger.WriteLine("[MainControl].OnSensitivityChanged");
			Dispatcher.BeginInvoke((Action)(() => NewSensitivityControl.SetSensitivityData(perfManager)));
		}

		/// <summary>
		/// Runs on the calling thread. Its callbacks below queue it on the dispatcher, with
		/// isFromCurrentProfile true for the active profile and false for a ghost profile.
		/// </summary>
		internal void ProfileManager_OnActivateSensitivityDPIModels(Contract.PerfSettingsLib.PerfSettingsDS metadata, bool isFromCurrentProfile)
		{
			Logger.WriteLine("[MainControl].ProfileManager_OnActivateSensitivityDPIModels - isFromCurrentProfile = " +
				isFromCurrentProfile);
			// The current DPI comes from the third entry of SensitivityList, so the list needs at
			// least three entries; fewer throw ArgumentOutOfRangeException.
			DarleneModel.CurrentDeviceHwPerformanceCurrentDpi = metadata.SensitivityList[2].Resolutionx;

			NewSensitivityControl.SetSensitivity(metadata, isFromCurrentProfile);

			#region Polling panel control
			//polling
			var pollingResult = new List<KeyValuePair<string, string>>();
			// The polling table is the device constant whose trimmed Type equals "Polling Rate".
			// Each key gets " Hz" appended and keeps its value, so key "1000" with value v becomes
			// ("1000 Hz", v). A device without that constant gives null, and the foreach then
			// throws.
			var postFix = " Hz";
			var pollingTable = DarleneModel.CurrentDeviceMetadata.PerfConstants.FirstOrDefault(p => string.Equals(p.Type.Trim(), "Polling Rate"));
			foreach (var value in pollingTable.ConstantValues)
				pollingResult.Add(new KeyValuePair<string, string>(value.Key + postFix, value.Value));

			// The table is assigned before the index so that the index refers to it. FindIndex
			// gives -1 when no value equals metadata.Polling.
			PollingControl._pollingTable = pollingResult;
			PollingControl.CurrentDeviceHwPerformancePollingRateIndex = pollingResult.FindIndex(current => current.Value == metadata.Polling);

			//angle snap
			if (isFromCurrentProfile && metadata.SensitivityList.Find(p => p.Type == Contract.PerfSettingsLib.SensitivityType.LeftHand) != null)
			{
				// The two buttons are RadioButtons with the same parent panel, so checking one
				// unchecks the other.
				if(metadata.AngleSnapping.Equals(0))
					hypersonicOffButton.IsChecked = true;
				else if(metadata.AngleSnapping.Equals(1))
					hypersonicMidButton.IsChecked = true;
				
			}
			else if (metadata.SensitivityList.Find(p => p.Type == Contract.PerfSettingsLib.SensitivityType.LeftHand) != null)//taking from ghost profile
			{
				if(DarleneModel.CurrentDeviceHwPerformanceAngleSnappingIndex.Equals(0))
					hypersonicOffButton.IsChecked = true;
				else if(DarleneModel.CurrentDeviceHwPerformanceAngleSnappingIndex.Equals(1))
					hypersonicMidButton.IsChecked = true;
				
			}
			#endregion

			#region Turbo Mode Control

			// TurboEnabled is set from the model only when the control's IsEnabled differs from
			// RemapSuppressAutoFireAssignments. For example, IsEnabled true with suppression false
			// updates it, and both true leaves it as it was.
			if (TurboModeControl.IsEnabled != DarleneModel.RemapSuppressAutoFireAssignments)
				TurboModeControl.TurboEnabled = DarleneModel.CurrentDeviceHwPerformanceTurboModeIsSelected;
			
			#endregion
			
		}

		private void OnActiveProfileSensitivityModeChanged(Contract.PerfSettingsLib.PerfSettingsDS perfSettings)
		{
			Logger.WriteLine("[MainControl].OnActiveProfileSensitivityModeChanged");
			Dispatcher.BeginInvoke((Action)(() => ProfileManager_OnActivateSensitivityDPIModels(perfSettings, true)));
		}

		private void OnActiveGhostProfileSensitivityModeChanged(Contract.PerfSettingsLib.PerfSettingsDS perfSettings)
		{
			Logger.WriteLine("[MainControl].OnActiveGhostProfileSensitivityModeChanged");

			Dispatcher.BeginInvoke((Action)(() => ProfileManager_OnActivateSensitivityDPIModels(perfSettings, false)));
		}

		/// <summary>
		/// Runs synchronously. Both calls share one try, so an exception in the first skips the
		/// second and is only logged.
		/// </summary>
		private void OnStationSensitivityReset(Contract.PerfSettingsLib.PerfSettingsDS perfStation)
		{
			Logger.WriteLine("[MainControl].OnStationSensitivityReset");

			try
			{
				NewSensitivityControl.SetDefaultPerformanceSettings(perfStation);
				NewSensitivityControl.InitializeComponent();
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Only the ghost profile name is used: its mapping is loaded by name, and any exception is
		/// logged.
		/// </summary>
		private void OnGhostProfileHypershiftChanged
			(Contract.PerfSettingsLib.PerfSettingsDS metadata,
			 bool isAssignmentsFromDevTypeChange,
			 string ghostProfile)
		{
			Logger.WriteLine("[MainControl].OnGhostProfileHypershiftChanged");
			try
			{
				CfxProfileDeviceTransactions.LoadGhostProfileMapping(ghostProfile);
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Saving happens only when the sensitivity control reports unsaved changes. The inner try
		/// is needed because exceptions inside the queued delegate never reach the outer catch.
		/// </summary>
		private void OnReleaseSenstivityValues()
		{
			Logger.WriteLine("[MainControl].OnReleaseSenstivityValues");
			try
			{
				Dispatcher.BeginInvoke((Action)(() =>
				{
					if (NewSensitivityControl.SensitivityNeedsSaving)
					{
						try
						{
							ProfileTransactions.SavePerfManagerSettings();
						}
						catch (Exception ex)
						{
							Logger.WriteLine("Exception: " + ex.Message);
						}
					}
				}));
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Exception: " + ex.Message);
			}
		}
		#endregion

		private void ReloadDeviceProfile(DarleneProfile profile)
		{
			Logger.WriteLine("[MainControl].ReloadDeviceProfile");
		}

		private void LightingEffects_OnReverseColorsDone(object sender, Contract.LightingEffectsLib.LightingEffects e)
		{
			Logger.WriteLine("[MainControl].LightingEffects_OnReverseColorsDone");
		}

		#region QuickCrossLaunch
		/// <summary>
		/// Static, so one delegate is shared by all instances of the control.
		/// </summary>
		public static Action QuickCrossLaunch;

		#endregion


		#region CalibrationMode
		/// <summary>
		/// Static and shared by all instances. It must be assigned before the calibration button is
		/// clicked, since invoking a null delegate throws NullReferenceException.
		/// </summary>
		public static Action CalibrationModeLaunch;

		private void CalibrationBtn_Click(object sender, RoutedEventArgs e)
		{
			CalibrationModeLaunch();
		}

		#endregion

		#region CONFIGURE BUTTONS

		/// <summary>
		/// Keeps a navigation model for each state. LastVisitedState returns the one kept for a
		/// state, so views created there are reused on the next visit.
		/// </summary>
		CommonNavigationalProperties objNavModel = new CommonNavigationalProperties(); //The navigational model for moving between the views
		
		#region Configurator Launching routines

		/// <summary>
		/// The macro configurator view is created only the first time for its navigation model and
		/// reused afterwards; each call then navigates to it, fades it in and focuses the
		/// configurator screen.
		/// </summary>
		private void LaunchMacroConfigurator()
		{
			UserNavigationModel usrNavMacro = objNavModel.LastVisitedState(ModelEnums.NavigationalStates.MacroConfigState);
			usrNavMacro.HomeView = this;
			//To avoid NULL Pointer, the ButtonAssignment View should have been instantiated
			if (usrNavMacro.CurrentViewModel == null)
			{
				try
				{
					// The plugin is chosen by the device's vendor and product ids as strings.
					// Item1 holds the plugin settings and Item2 the configurator.
					var plugins = PluginLoader.AssignButtons(DarleneModel.CurrentDeviceMetadata.VendorID.ToString(), DarleneModel.CurrentDeviceMetadata.ProductID.ToString());
					var pluginSettings = new List<ConfiguratorPluginSettings>(plugins.Item1);
					IConfiguratorPlugin configurator = plugins.Item2;
					if (pluginSettings != null && configurator != null)
					{
						// The settings list is passed by ref, so the configurator may replace it.
						// InformApp receives the app settings before the device permissions are
						// added to them, while ShowPluginView below receives them with the
						// permissions.
						configurator.LoadSettings(ref pluginSettings);
						configurator.InformApp(DarleneModel.ConfiguratorSettingsFromApp);

						var mmodel = new Ixtelin.Synapse3.MacroModel.MacroModel();
						DarleneModel.CurrentDeviceMetadata.PermissionSet.ToList().ForEach(p => DarleneModel.ConfiguratorSettingsFromApp.Add(p.Key,p.Value));
						configurator.ShowPluginView(out usrNavMacro.CurrentViewModel, DarleneModel.ConfiguratorSettingsFromApp);
						// The new view takes the device's current scroll wheel mode.
						usrNavMacro.CurrentViewModel.ScrollWheelMode = DarleneModel.CurrentDeviceHwPerformanceScrollWheel;
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLine("[Button Configurator][Macro] - Exception: " + ex.Message);
					// On any exception the method leaves before navigating, so the screen stays
					// where it was.
					return;
				}
			}
			// The macro state is entered with LaunchButtonAssignmentConfig given as its previous
			// state.
			objNavModel.GoTo(ModelEnums.NavigationalStates.MacroConfigState, ModelEnums.NavigationalStates.LaunchButtonAssignmentConfig);
			// fadeInAnimation takes the opacity from 0 to 1 over half a second.
			transitionMacroConfigurator.BeginAnimation(OpacityProperty, fadeInAnimation);
			transitionMacroConfigurator.MoveTo(usrNavMacro.CurrentViewModel);

			Keyboard.Focus(buttonConfigScreen);
		}

		private void LaunchLightingConfigurator()
		{
			Logger.WriteLine("[Button Configurator][Lighting] - Lighting Configurator Launched");

			LaunchLightingTab();
		}

		private void LaunchLightingTab()
		{
			// Selecting the lighting tab raises the tab control's SelectionChanged, which
			// BuildLayout hooks to PluginMenu_SelectionChanged, if it was not already selected.
			tbPluginSubMenu.SelectedItem = tabLighting;
		}


		/// <summary>
		/// The button assignment view is likewise created once and kept in the navigation model,
		/// with its settings path, its parent view and a fresh model.
		/// </summary>
		private void LaunchButtonsConfigurator(UserNavigationModel currView)
		{
			//To avoid NULL Pointer, the ButtonAssignment View should have been instantiated
			if (currView.CurrentViewModel == null)
			{
				currView.CurrentViewModel = new ButtonAssignment();
				(currView.CurrentViewModel as ButtonAssignment).CommonSettingPath = "Darlene";
				(currView.CurrentViewModel as ButtonAssignment).HomeView = this; //Give it the reference for the Parentview
				(currView.CurrentViewModel as ButtonAssignment).Model = new ButtonAssignmentBaseModel();
			}

			objNavModel.GoTo(ModelEnums.NavigationalStates.ButtonConfigState, ModelEnums.NavigationalStates.LaunchLightingConfig);
			// Without the transition control or a view, the state still changes but nothing is
			// shown or animated.
			if (transitionButtonConfigurator != null && currView.CurrentViewModel != null)
			{
				transitionButtonConfigurator.BeginAnimation(OpacityProperty, fadeInAnimation);
				transitionButtonConfigurator.MoveTo((currView.CurrentViewModel as ButtonAssignment));
			}
		}
		#endregion

		#region Control Navigation Events
		/// <summary>
		/// Method Name: ReceiverNavigationRequests
		/// Descrition : Method is called when any Darlene UI needs to navigate between views. Some views can provide input to parent view or among itself.
		/// </summary>	
		private void ReceiverNavigationRequests(ModelEnums.NavigationalStates LaunchState, ModelEnums.NavigationalStates PreviousState)
		{
			// States other than these four are ignored. LaunchMainScreen calls the tab click
			// handler with a dummy sender and null event arguments, so that handler must accept a
			// null MouseButtonEventArgs.
			if (LaunchState == ModelEnums.NavigationalStates.LaunchLightingConfig)
				LaunchLightingConfigurator();
			else if (LaunchState == ModelEnums.NavigationalStates.LaunchButtonAssignmentConfig)
				LaunchButtonsConfigurator(objNavModel.LastVisitedState(ModelEnums.NavigationalStates.ButtonConfigState));
			else if (LaunchState == ModelEnums.NavigationalStates.LaunchMacroConfig)
				LaunchMacroConfigurator();
			else if (LaunchState == ModelEnums.NavigationalStates.LaunchMainScreen) //Someone is reqesting to get back to main screen
				TabItem_MouseLeftButtonUp(new object(), null);
		}
		#endregion

		#region ButtonConfigurator Variables

		public ModelEnums.ButtonOptions LastSelectedButtonModel_ButtonOptions { get; set; }

		#endregion
		#endregion

		#region RECEIVE CONTROL EVENTS
		#region Mouse SCREEN
		/// <summary>
		/// Hooked to Loaded of each battery indicator and enables it once loaded. The cast throws
		/// if the handler is attached to any other element type.
		/// </summary>
		private void btnSetEnabled(object sender, EventArgs e)
		{
			((Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator)sender).IsEnabled = true;
		}
		#endregion
		#endregion

		#region Layout elements

		/// <summary>
		/// The layout fields below are created only in BuildLayout and are null until it runs.
		/// </summary>
		internal MainControl MainPanel;
		internal Grid MambaTEGrid;
		internal Ixtelin.Synapse3.CommonResources.Common.RzSubMenuTabControl tbPluginSubMenu;
		internal Ixtelin.Synapse3.CommonResources.Common.RzTabItem tabCustomize;
		internal Label CUSTOMIZE;
		internal Grid TabMainGrid;
		internal System.Windows.Shapes.Rectangle rectDummyButtonList;
		internal Canvas canvas;
		internal StackPanel pnlButtonListing;
		internal ComboBox cmbButtonsFilter;
		internal ComboBoxItem cmbItem_AllButtons;
		internal ComboBoxItem cmbItem_Customized;
		internal ScrollViewer listScroller;
		internal ListBox ButtonAssignmentList;
		internal StackPanel pnlButtonAssignments;
		internal ListBox ButtonAssignmentFunctions;
		internal Button btnCloseActionPanel;
		internal ContentControl ButtonAssignmentContent;
		internal Ixtelin.Synapse3.TurboMode.TurboModeControl TurboModeControl;
		internal TextBlock razerhypershift;
		internal TextBlock ScrollModeText;
		internal Button configureSensitivityClutch;
		internal StackPanel BtnCancelSaveGroup;
		internal Button btnButtonAssignmentCancel;
		internal Button btnSave;
		internal Button configureMacros;
		internal Button configureLightpacs;
		internal Button launchCharacterMap;
		internal TextBlock onthefly;
		internal ContentControl InvalidOBMFunctionMsg;
		internal ContentControl CanSwitchProfiles;
		internal Grid RightPanel;
		internal WrapPanel CustPanel1;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails custProfile;
		internal Border onBoardProfilesIconBorder;
		internal System.Windows.Shapes.Path memoryIcon;
		internal Grid animationHybridStorage;
		internal System.Windows.Shapes.Path pathInner;
		internal EllipseGeometry elips1;
		internal System.Windows.Shapes.Path pathOuter;
		internal EllipseGeometry elips2;
		internal System.Windows.Shapes.Path pathStatic;
		internal EllipseGeometry elips3;
		internal Border popUpHybirdStorage;
		internal CheckBox customizeTabBusyAnimation;
		internal Canvas customizeTabErrorIcon;
		internal ToolTip customizeTabErrorIconToolTip;
		internal Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryCustom;
		internal WrapPanel CustPanel;
		internal ContentControl PluginViewContent;
		internal CheckBox IsTopViewChk;
		internal System.Windows.Controls.Primitives.ToggleButton btnDualModeToggle;
		internal Grid animationIxtelinHypershift;
		internal System.Windows.Shapes.Path pathInner1;
		internal EllipseGeometry elips12;
		internal System.Windows.Shapes.Path pathOuter1;
		internal EllipseGeometry elips22;
		internal System.Windows.Shapes.Path pathStatic1;
		internal EllipseGeometry elips32;
		internal Button helpbtn;
		internal ToolTip helpbtn_toolTip;
		internal Border popUpIxtelinHypershift;
		internal Grid animationScrollWheelMode;
		internal System.Windows.Shapes.Path pathInner3;
		internal EllipseGeometry elips13;
		internal System.Windows.Shapes.Path pathOuter3;
		internal EllipseGeometry elips23;
		internal System.Windows.Shapes.Path pathStatic3;
		internal EllipseGeometry elips33;
		internal Border popupScrollWheelMode;
		internal Ixtelin.Synapse3.ScrollWheelModeControl.ScrollWheelMode ScrollWheelModeControl;
		internal Ixtelin.Synapse3.CommonViews.DualDongle.DonglePairingLaunch DualDongleControl;
		internal Grid onBoardMemPanel;
		internal StackPanel sideBar;
		internal Button on_board_mem_HelpBtn;
		internal ToolTip on_board_mem_HelpBtnTooltip;
		internal ListBox onBoardProfilesList;
		internal TextBlock allProfileTxtBloc1k;
		internal Grid animationOnBoard;
		internal System.Windows.Shapes.Path pathInner2;
		internal EllipseGeometry elips4;
		internal System.Windows.Shapes.Path pathOuter2;
		internal EllipseGeometry elips5;
		internal System.Windows.Shapes.Path pathStatic2;
		internal EllipseGeometry elips6;
		internal Border popUpFirstLoad;
		internal ScrollViewer profilesListScroller;
		internal ListBox profilesList;
		internal StackPanel macPanel;
		internal StackPanel macrosGridHeader;
		internal Button expanderIconBottom;
		internal Button expanderIconTop;
		internal StackPanel macrosListPanel;
		internal ScrollViewer macrosListScroller;
		internal ListBox macrosList;
		internal Border availableMem;
		internal Ixtelin.Synapse3.CommonResources.Common.RzTabItem tabPerformance;
		internal Label PERFORMANCE;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDropdownPerformance;
		internal CheckBox performanceTabBusyAnimation;
		internal Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryPerformance;
		internal Ixtelin.Synapse3.NewMouseSensitivityControl.NewMouseSensitivityControl NewSensitivityControl;
		internal StackPanel PollingPanelControl;
		internal Ixtelin.Synapse3.SensitivityPollingControl.PollingPanel PollingControl;
		internal Ixtelin.Synapse3.CommonResources.Common.RzTabItem tabLighting;
		internal Label LIGHTING;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDropdownLighting;
		internal CheckBox lightingTabBusyAnimation;
		internal Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryLighting;
		internal BrightnessUsercontrol.BrightnessControl BrightnessControl;
		internal Ixtelin.Synapse3.Lighting.LightingControl LightingControl;
		internal Ixtelin.Synapse3.CombinedLightingEffects.CombinedLightingEffects LightingEffects;
		internal Ixtelin.Synapse3.CommonResources.Common.RzTabItem tabCalibration;
		internal Label CALIBRATION;
		internal ScrollViewer calibrationScrollViewer;
		internal Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryCalibration;
		internal ContentControl CalibrationControl;
		internal Ixtelin.Synapse3.CommonResources.Common.RzTabItem tabPower;
		internal Label POWER;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDropdownPower;
		internal CheckBox ppwerTabBusyAnimation;
		internal Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryPower;
		internal Ixtelin.Synapse3.BlinkScrollLightControl.BlinkScrollWheelLightControl BlinkScrollWheelLightControl;
		internal Ixtelin.Synapse3.LowPowerModeEffects.LowPowerModeEffects LowPowerModeEffects;
		internal System.Windows.Controls.Primitives.Popup popProfileNotSaved;
		internal System.Windows.Controls.Primitives.Popup popButtonAssignmentDirtyChanges;
		internal Button btnPopupReturn;
		internal Button btnPopupDontSave;
		internal Button btnPopupSave;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDetailsControl;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails onBoardProfilesControl;
		internal Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDropdown;
		internal System.Windows.Controls.Primitives.ToggleButton hypersonicOffButton;
		internal System.Windows.Controls.Primitives.ToggleButton hypersonicMidButton;
		internal Grid buttonConfigScreen;
		internal Ixtelin.Synapse3.CommonResources.Common.TransitionControl transitionButtonConfigurator;
		internal Ixtelin.Synapse3.CommonResources.Common.TransitionControl transitionMacroConfigurator;
		/// <summary>
		/// The same animation object is started on both transition controls.
		/// </summary>
		private DoubleAnimation fadeInAnimation = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.5));

		/// <summary>
		/// The page the profile controls show: the name of the selected tab.
		/// </summary>
		private string CurrentPage
		{
			// Tab names are those given in AddTab, such as "tabPerformance". The value is null
			// while nothing is selected or the selected item is not a TabItem.
			get { return (tbPluginSubMenu.SelectedItem as TabItem)?.Name; }
		}

		private void InitializeComponent()
		{
			BuildLayout();
		}

		/// <summary>
		/// Works in two phases: it first creates each element and hooks its handlers, then composes
		/// the tree in document order and sets the start state. The composition needs every element
		/// to exist already.
		/// </summary>
		private void BuildLayout()
		{
			// MainPanel is the control itself, so its size changes reach MainPanel_SizeChanged.
			MainPanel = this;
			MainPanel.SizeChanged += MainPanel_SizeChanged;

			// The style for the inner button items: a preview mouse-down handler, and a trigger
			// that disables an item while its IsDisabled is true.
			Style listBoxItemStyle = new Style(typeof(ListBoxItem));
			listBoxItemStyle.Setters.Add(new EventSetter(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(listBox_PreviewMouseDown)));
			DataTrigger disabledButtonTrigger = new DataTrigger { Binding = new System.Windows.Data.Binding("IsDisabled"), Value = true };
			disabledButtonTrigger.Setters.Add(new Setter(IsEnabledProperty, false));
			listBoxItemStyle.Triggers.Add(disabledButtonTrigger);
			// AddTab registers header names with RegisterName, which needs a name scope, so this
			// line must come before the AddTab calls.
			NameScope.SetNameScope(this, new NameScope());

			MambaTEGrid = new Grid();

			tbPluginSubMenu = new Ixtelin.Synapse3.CommonResources.Common.RzSubMenuTabControl();
			tbPluginSubMenu.PreviewMouseLeftButtonDown += PluginMenu_PreviewMouseLeftButtonDown;
			tbPluginSubMenu.SelectionChanged += PluginMenu_SelectionChanged;

			tabCustomize = new Ixtelin.Synapse3.CommonResources.Common.RzTabItem();
			tabCustomize.MouseLeftButtonUp += TabItem_MouseLeftButtonUp;
			CUSTOMIZE = new Label();

			Grid mainStack = new Grid();
			mainStack.PreviewMouseLeftButtonDown += MainStack_PreviewMouseLeftButtonDown;

			TabMainGrid = new Grid();
			rectDummyButtonList = new System.Windows.Shapes.Rectangle();

			canvas = new Canvas();
			// The button list handle and the CLOSE canvas share one handler, which opens or closes
			// the left menu.
			canvas.MouseLeftButtonDown += btnLeftMenuShow_Click;

			pnlButtonListing = new StackPanel();

			Canvas leftMenuCanvas = new Canvas();
			leftMenuCanvas.MouseLeftButtonDown += btnLeftMenuShow_Click;

			cmbButtonsFilter = new ComboBox();
			cmbButtonsFilter.SelectionChanged += cmbButtonsFilter_SelectionChanged;
			cmbItem_AllButtons = new ComboBoxItem();
			cmbItem_Customized = new ComboBoxItem();

			listScroller = new ScrollViewer();
			listScroller.PreviewMouseWheel += listScroller_PreviewMouseWheel;

			ButtonAssignmentList = new ListBox();
			ButtonAssignmentList.ItemContainerStyle = CreateButtonGroupItemStyle();
			ButtonAssignmentList.ItemTemplate = CreateButtonGroupTemplate(listBoxItemStyle);
			// Virtualization is off so that a container is generated for every group, including
			// those off screen.
			VirtualizingPanel.SetIsVirtualizing(ButtonAssignmentList, false);
			ButtonAssignmentList.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("GetDarlene.SelectedProfile.GetSetButtonGroup"));
			ButtonAssignmentList.PreviewMouseDown += ButtonAssignmentList_PreviewMouseDown;

			pnlButtonAssignments = new StackPanel();
			pnlButtonAssignments.KeyDown += pnlButtonAssignments_KeyDown;

			ButtonAssignmentFunctions = new ListBox();
			// The function list shows each item's FunctionName and collapses items whose IsHidden
			// is true.
			ButtonAssignmentFunctions.DisplayMemberPath = "FunctionName";
			Style functionItemStyle = new Style(typeof(ListBoxItem));
			DataTrigger hiddenFunctionTrigger = new DataTrigger { Binding = new System.Windows.Data.Binding("IsHidden"), Value = true };
			hiddenFunctionTrigger.Setters.Add(new Setter(VisibilityProperty, Visibility.Collapsed));
			functionItemStyle.Triggers.Add(hiddenFunctionTrigger);
			ButtonAssignmentFunctions.ItemContainerStyle = functionItemStyle;
			ButtonAssignmentFunctions.SelectionChanged += ButtonAssignmentSubList_SelectionChanged;

			btnCloseActionPanel = new Button();
			btnCloseActionPanel.Click += btnCloseActionPanel_Click;

			ButtonAssignmentContent = new ContentControl();
			// A local null DataContext stops the content control from inheriting the control's
			// data context.
			ButtonAssignmentContent.DataContext = null;
			ButtonAssignmentContent.PreviewMouseDown += ButtonAssignmentContent_PreviewMouseDown;

			TurboModeControl = new Ixtelin.Synapse3.TurboMode.TurboModeControl();
			razerhypershift = new TextBlock();
			ScrollModeText = new TextBlock();

			configureSensitivityClutch = new Button();
			configureSensitivityClutch.Click += configureSensitivityClutch_Click;

			BtnCancelSaveGroup = new StackPanel();

			btnButtonAssignmentCancel = new Button();
			btnButtonAssignmentCancel.Click += btnButtonAssignmentCancel_Click;

			btnSave = new Button();
			btnSave.Click += btnSave_Click;

			configureMacros = new Button();
			configureMacros.Click += configureMacros_Click;

			configureLightpacs = new Button();
			configureLightpacs.Click += configureLightpacs_Click;

			launchCharacterMap = new Button();
			launchCharacterMap.Click += launchCharacterMap_Click;

			onthefly = new TextBlock();
			InvalidOBMFunctionMsg = new ContentControl();
			CanSwitchProfiles = new ContentControl();
			RightPanel = new Grid();
			CustPanel1 = new WrapPanel();
			custProfile = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			onBoardProfilesIconBorder = new Border();
			onBoardProfilesIconBorder.MouseEnter += onBoardProfilesIconBorder_MouseEnter;
			onBoardProfilesIconBorder.MouseLeave += onBoardProfilesIconBorder_MouseLeave;

			StackPanel onBoardProfilesIconPanel = new StackPanel();
			onBoardProfilesIconPanel.MouseLeftButtonDown += onBoardProfilesIconPanel_MouseLeftButtonDown;

			memoryIcon = new System.Windows.Shapes.Path();

			animationHybridStorage = new Grid();
			animationHybridStorage.IsVisibleChanged += animationIsVisibleChanged;
			pathInner = new System.Windows.Shapes.Path();
			elips1 = new EllipseGeometry();
			pathOuter = new System.Windows.Shapes.Path();
			elips2 = new EllipseGeometry();
			pathStatic = new System.Windows.Shapes.Path();
			elips3 = new EllipseGeometry();

			popUpHybirdStorage = new Border();
			popUpHybirdStorage.MouseLeftButtonDown += popUpHybirdStorage_MouseLeftButtonDown;

			customizeTabBusyAnimation = new CheckBox();

			customizeTabErrorIcon = new Canvas();
			customizeTabErrorIcon.PreviewMouseUp += customizeTabErrorIcon_PreviewMouseUp;
			customizeTabErrorIcon.MouseEnter += customizeTabErrorIcon_MouseEnter;
			customizeTabErrorIcon.MouseLeave += customizeTabErrorIcon_MouseLeave;
			customizeTabErrorIconToolTip = new ToolTip();

			BatteryCustom = new Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator();
			BatteryCustom.Loaded += btnSetEnabled;
			CustPanel = new WrapPanel();
			PluginViewContent = new ContentControl();
			IsTopViewChk = new CheckBox();

			btnDualModeToggle = new System.Windows.Controls.Primitives.ToggleButton();
			// The toggle writes its state back to IsDualMode through the TwoWay binding; checking
			// and unchecking go to one handler.
			btnDualModeToggle.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding("GetDarlene.SelectedProfile.IsDualMode") { Mode = System.Windows.Data.BindingMode.TwoWay });
			btnDualModeToggle.Checked += btnDualModeToggle_CheckedChanged;
			btnDualModeToggle.Unchecked += btnDualModeToggle_CheckedChanged;

			animationIxtelinHypershift = new Grid();
			animationIxtelinHypershift.IsVisibleChanged += animationIsVisibleChanged;
			pathInner1 = new System.Windows.Shapes.Path();
			elips12 = new EllipseGeometry();
			pathOuter1 = new System.Windows.Shapes.Path();
			elips22 = new EllipseGeometry();
			pathStatic1 = new System.Windows.Shapes.Path();
			elips32 = new EllipseGeometry();

			helpbtn = new Button();
			helpbtn.MouseEnter += helpbtn_MouseEnter;
			helpbtn.MouseLeave += helpbtn_MouseLeave;
			helpbtn.PreviewMouseUp += helpbtn_PreviewMouseUp;
			helpbtn.Click += helpbtn_Click;
			helpbtn_toolTip = new ToolTip();

			popUpIxtelinHypershift = new Border();
			popUpIxtelinHypershift.MouseLeftButtonDown += popUpIxtelinHypershift_MouseLeftButtonDown;

			animationScrollWheelMode = new Grid();
			animationScrollWheelMode.IsVisibleChanged += animationIsVisibleChanged;
			pathInner3 = new System.Windows.Shapes.Path();
			elips13 = new EllipseGeometry();
			pathOuter3 = new System.Windows.Shapes.Path();
			elips23 = new EllipseGeometry();
			pathStatic3 = new System.Windows.Shapes.Path();
			elips33 = new EllipseGeometry();

			popupScrollWheelMode = new Border();
			popupScrollWheelMode.MouseLeftButtonDown += popupScrollWheelMode_MouseLeftButtonDown;

			ScrollWheelModeControl = new Ixtelin.Synapse3.ScrollWheelModeControl.ScrollWheelMode();
			DualDongleControl = new Ixtelin.Synapse3.CommonViews.DualDongle.DonglePairingLaunch();

			onBoardMemPanel = new Grid();
			onBoardMemPanel.PreviewMouseLeftButtonDown += onBoardMemPanel_MouseLeftButtonDown;

			sideBar = new StackPanel();

			on_board_mem_HelpBtn = new Button();
			on_board_mem_HelpBtn.PreviewMouseUp += on_board_mem_HelpBtn_PreviewMouseUp;
			on_board_mem_HelpBtn.MouseEnter += on_board_mem_HelpBtn_MouseEnter;
			on_board_mem_HelpBtn.MouseLeave += on_board_mem_HelpBtn_MouseLeave;
			on_board_mem_HelpBtnTooltip = new ToolTip();

			Button onBoardMemButton = new Button();
			onBoardMemButton.PreviewMouseLeftButtonDown += onBoardMemButton_PreviewMouseLeftButtonDown;

			onBoardProfilesList = new ListBox();
			onBoardProfilesList.DisplayMemberPath = "Profile.ProfileNameLocal";
			// The list of on-board profiles shows each item's Profile.ProfileNameLocal.
			onBoardProfilesList.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("GetDarlene.DarleneOnBoardMemoryList"));
			onBoardProfilesList.GiveFeedback += onBoardProfilesList_GiveFeedback;
			// A resource keyed "CursorHandClose" that carries the hand cursor on a plain
			// FrameworkElement.
			Resources.Add("CursorHandClose", new FrameworkElement { Cursor = Cursors.Hand });
			allProfileTxtBloc1k = new TextBlock();

			animationOnBoard = new Grid();
			animationOnBoard.IsVisibleChanged += animationIsVisibleChanged;
			pathInner2 = new System.Windows.Shapes.Path();
			elips4 = new EllipseGeometry();
			pathOuter2 = new System.Windows.Shapes.Path();
			elips5 = new EllipseGeometry();
			pathStatic2 = new System.Windows.Shapes.Path();
			elips6 = new EllipseGeometry();

			popUpFirstLoad = new Border();
			popUpFirstLoad.MouseLeftButtonDown += popUpFirstLoad_MouseLeftButtonDown;

			profilesListScroller = new ScrollViewer();
			profilesList = new ListBox();
			profilesList.DisplayMemberPath = "ProfileNameLocal";
			// OnActiveProfileChanged casts this bound source to List<DarleneProfile> when it
			// computes the selected index.
			profilesList.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("GetProfileList"));
			macPanel = new StackPanel();

			macrosGridHeader = new StackPanel();
			macrosGridHeader.MouseLeftButtonDown += macrosGridHeader_MouseLeftButtonDown;

			expanderIconBottom = new Button();
			expanderIconBottom.Click += expanderIconBottom_Click;

			expanderIconTop = new Button();
			// Both expander icons share one click handler.
			expanderIconTop.Click += expanderIconBottom_Click;

			macrosListPanel = new StackPanel();
			macrosListScroller = new ScrollViewer();
			macrosList = new ListBox();
			macrosList.DisplayMemberPath = "Name";
			availableMem = new Border();

			tabPerformance = new Ixtelin.Synapse3.CommonResources.Common.RzTabItem();
			tabPerformance.MouseLeftButtonUp += TabItem_MouseLeftButtonUp;
			PERFORMANCE = new Label();
			profileDropdownPerformance = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			performanceTabBusyAnimation = new CheckBox();
			BatteryPerformance = new Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator();
			BatteryPerformance.Loaded += btnSetEnabled;
			NewSensitivityControl = new Ixtelin.Synapse3.NewMouseSensitivityControl.NewMouseSensitivityControl();
			PollingPanelControl = new StackPanel();
			PollingControl = new Ixtelin.Synapse3.SensitivityPollingControl.PollingPanel();

			tabLighting = new Ixtelin.Synapse3.CommonResources.Common.RzTabItem();
			tabLighting.MouseLeftButtonUp += TabItem_MouseLeftButtonUp;
			LIGHTING = new Label();
			profileDropdownLighting = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			lightingTabBusyAnimation = new CheckBox();
			BatteryLighting = new Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator();
			BatteryLighting.Loaded += btnSetEnabled;
			BrightnessControl = new BrightnessUsercontrol.BrightnessControl();
			LightingControl = new Ixtelin.Synapse3.Lighting.LightingControl();
			LightingEffects = new Ixtelin.Synapse3.CombinedLightingEffects.CombinedLightingEffects();

			tabCalibration = new Ixtelin.Synapse3.CommonResources.Common.RzTabItem();
			tabCalibration.MouseLeftButtonUp += TabItem_MouseLeftButtonUp;
			CALIBRATION = new Label();
			calibrationScrollViewer = new ScrollViewer();

			StackPanel calibrationPanel = new StackPanel();
			calibrationPanel.PreviewMouseWheel += CalibrationPanel_PreviewMouseWheel;

			BatteryCalibration = new Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator();
			BatteryCalibration.Loaded += btnSetEnabled;
			CalibrationControl = new ContentControl();
			Button calibrationButton = new Button();
			calibrationButton.Click += CalibrationBtn_Click;

			tabPower = new Ixtelin.Synapse3.CommonResources.Common.RzTabItem();
			tabPower.MouseLeftButtonUp += TabItem_MouseLeftButtonUp;
			POWER = new Label();
			profileDropdownPower = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			ppwerTabBusyAnimation = new CheckBox();
			BatteryPower = new Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator();
			BatteryPower.Loaded += btnSetEnabled;
			BlinkScrollWheelLightControl = new Ixtelin.Synapse3.BlinkScrollLightControl.BlinkScrollWheelLightControl();
			LowPowerModeEffects = new Ixtelin.Synapse3.LowPowerModeEffects.LowPowerModeEffects();

			popProfileNotSaved = new System.Windows.Controls.Primitives.Popup();
			popButtonAssignmentDirtyChanges = new System.Windows.Controls.Primitives.Popup();

			btnPopupReturn = new Button();
			btnPopupReturn.Click += btnPopupReturn_Click;

			btnPopupDontSave = new Button();
			btnPopupDontSave.Click += btnPopupDontSave_Click;

			btnPopupSave = new Button();
			btnPopupSave.Click += btnPopupSave_Click;

			profileDetailsControl = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			profileDetailsControl.InvokeProfileActions += CustProfile_InvokeProfileActions;
			onBoardProfilesControl = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			onBoardProfilesControl.InvokeProfileActions += CustProfile_InvokeProfileActions;
			profileDropdown = new Ixtelin.Synapse3.ProfileControl.ProfileDetails();
			profileDropdown.InvokeProfileActions += CustProfile_InvokeProfileActions;
			// RadioButtons fill the two ToggleButton fields. Both are added to the performance
			// panel, which gives them their mutual exclusion.
			hypersonicOffButton = new RadioButton();
			hypersonicMidButton = new RadioButton();
			buttonConfigScreen = new Grid();
			transitionButtonConfigurator = new Ixtelin.Synapse3.CommonResources.Common.TransitionControl();
			transitionMacroConfigurator = new Ixtelin.Synapse3.CommonResources.Common.TransitionControl();

			#region Composition (document order)

			// The root grid holds the tab control and the two pop-ups.
			Content = MambaTEGrid;
			AddChildren(MambaTEGrid, tbPluginSubMenu, popProfileNotSaved, popButtonAssignmentDirtyChanges);

			AddTab(tabCustomize, "tabCustomize", CUSTOMIZE, "CUSTOMIZE", mainStack);
			mainStack.Children.Add(TabMainGrid);
			// Columns: the button list, its handle, the page, the button action panel (the side panels open by width); one row, the tab's height
			AddGridCells(TabMainGrid, new GridLength[] { new GridLength(1, GridUnitType.Star) }, new GridLength[] { GridLength.Auto, GridLength.Auto, new GridLength(1, GridUnitType.Star), GridLength.Auto });
			// The action panel scrolls when it is taller than the page; closed (width 0) it shows no scroll bar
			ScrollViewer actionPanelScroller = new ScrollViewer { Content = pnlButtonAssignments };
			// The scroll bar follows the panel's width: width 0 hides it, and any positive width,
			// such as 320, lets it appear as needed.
			System.ComponentModel.DependencyPropertyDescriptor.FromProperty(WidthProperty, typeof(StackPanel)).AddValueChanged(pnlButtonAssignments, (sender, e) =>
				actionPanelScroller.VerticalScrollBarVisibility = pnlButtonAssignments.Width > 0 ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden);
			// Elements without a column setting stay in column 0. RightPanel and
			// buttonConfigScreen share column 2, and buttonConfigScreen, added later, is drawn
			// above it.
			AddChildren(TabMainGrid, rectDummyButtonList, canvas, RightPanel, buttonConfigScreen, pnlButtonListing, actionPanelScroller);
			Grid.SetColumn(canvas, 1);
			Grid.SetColumn(RightPanel, 2);
			Grid.SetColumn(buttonConfigScreen, 2);
			Grid.SetColumn(actionPanelScroller, 3);
			canvas.Children.Add(new TextBlock { Text = "BUTTON LIST" });
			leftMenuCanvas.Children.Add(new TextBlock { Text = "CLOSE" });
			cmbButtonsFilter.Items.Add(cmbItem_AllButtons);
			cmbButtonsFilter.Items.Add(cmbItem_Customized);
			listScroller.Content = ButtonAssignmentList;
			AddChildren(pnlButtonListing, leftMenuCanvas, cmbButtonsFilter, listScroller);
			// The list gets the grid's height less the 24-pixel CLOSE canvas and the filter's
			// actual height, never below 0. For example, 600 - 24 - 22 gives 554. The canvas
			// height is read when the grid resizes, so setting it further down is enough.
			TabMainGrid.SizeChanged += (sender, e) => listScroller.Height = Math.Max(0, e.NewSize.Height - leftMenuCanvas.Height - cmbButtonsFilter.ActualHeight);
			AddChildren(BtnCancelSaveGroup, btnButtonAssignmentCancel, btnSave);
			AddChildren(pnlButtonAssignments, btnCloseActionPanel, ButtonAssignmentFunctions, ButtonAssignmentContent, TurboModeControl, razerhypershift, ScrollModeText,
				configureSensitivityClutch, BtnCancelSaveGroup, configureMacros, configureLightpacs, launchCharacterMap, onthefly, InvalidOBMFunctionMsg, CanSwitchProfiles);
			AddChildren(buttonConfigScreen, transitionButtonConfigurator, transitionMacroConfigurator);

			// Rows: the profile row, the top view, its toggles, the macros panel; the on-board memory panel beside them
			AddGridCells(RightPanel, new GridLength[] { GridLength.Auto, new GridLength(1, GridUnitType.Star), GridLength.Auto, GridLength.Auto }, new GridLength[] { new GridLength(1, GridUnitType.Star), GridLength.Auto });
			// The on-board memory panel takes the second column and spans all four rows, beside
			// the profile row, top view, toggles and macros.
			AddChildren(RightPanel, CustPanel1, PluginViewContent, CustPanel, macPanel, onBoardMemPanel);
			Grid.SetRow(PluginViewContent, 1);
			Grid.SetRow(CustPanel, 2);
			Grid.SetRow(macPanel, 3);
			Grid.SetColumn(onBoardMemPanel, 1);
			Grid.SetRowSpan(onBoardMemPanel, 4);
			// Every profile box goes into the profile row, including the hidden manager boxes.
			AddChildren(CustPanel1, custProfile, profileDetailsControl, profileDropdown, onBoardProfilesIconBorder, animationHybridStorage, popUpHybirdStorage, customizeTabBusyAnimation, customizeTabErrorIcon);
			onBoardProfilesIconBorder.Child = onBoardProfilesIconPanel;
			onBoardProfilesIconPanel.Children.Add(memoryIcon);
			AddAnimation(animationHybridStorage, pathInner, elips1, pathOuter, elips2, pathStatic, elips3);
			customizeTabErrorIcon.ToolTip = customizeTabErrorIconToolTip;
			AddChildren(CustPanel, BatteryCustom, IsTopViewChk, btnDualModeToggle, animationIxtelinHypershift, popUpIxtelinHypershift, helpbtn, ScrollWheelModeControl,
				animationScrollWheelMode, popupScrollWheelMode, DualDongleControl);
			helpbtn.ToolTip = helpbtn_toolTip;
			AddAnimation(animationIxtelinHypershift, pathInner1, elips12, pathOuter1, elips22, pathStatic1, elips32);
			AddAnimation(animationScrollWheelMode, pathInner3, elips13, pathOuter3, elips23, pathStatic3, elips33);
			// The profiles list scrolls in the height the panel has below the side bar
			AddGridCells(onBoardMemPanel, new GridLength[] { GridLength.Auto, new GridLength(1, GridUnitType.Star) }, new GridLength[0]);
			AddChildren(onBoardMemPanel, sideBar, profilesListScroller);
			Grid.SetRow(profilesListScroller, 1);
			on_board_mem_HelpBtn.ToolTip = on_board_mem_HelpBtnTooltip;
			// The on-board box, the list and the animation sit in the side bar above the scrolling
			// profiles list.
			AddChildren(sideBar, on_board_mem_HelpBtn, onBoardMemButton, onBoardProfilesControl, onBoardProfilesList, animationOnBoard, popUpFirstLoad, allProfileTxtBloc1k);
			AddAnimation(animationOnBoard, pathInner2, elips4, pathOuter2, elips5, pathStatic2, elips6);
			profilesListScroller.Content = profilesList;
			AddChildren(macPanel, macrosGridHeader, macrosListPanel, availableMem);
			AddChildren(macrosGridHeader, expanderIconBottom, expanderIconTop);
			macrosListPanel.Children.Add(macrosListScroller);
			macrosListScroller.Content = macrosList;
			// The macros scroller takes the panel's actual height, so it scrolls inside the height
			// the panel is given.
			macrosListScroller.SetBinding(HeightProperty, new System.Windows.Data.Binding("ActualHeight") { Source = macrosListPanel });

			StackPanel performancePanel = new StackPanel();
			// Tabs appear in the order of the AddTab calls: Customize, Performance, Lighting,
			// Calibration, Power.
			AddTab(tabPerformance, "tabPerformance", PERFORMANCE, "PERFORMANCE", performancePanel);
			AddChildren(performancePanel, profileDropdownPerformance, performanceTabBusyAnimation, BatteryPerformance, NewSensitivityControl, PollingPanelControl, hypersonicOffButton, hypersonicMidButton);
			PollingPanelControl.Children.Add(PollingControl);

			StackPanel lightingPanel = new StackPanel();
			AddTab(tabLighting, "tabLighting", LIGHTING, "LIGHTING", lightingPanel);
			AddChildren(lightingPanel, profileDropdownLighting, lightingTabBusyAnimation, BatteryLighting, BrightnessControl, LightingControl, LightingEffects);

			AddTab(tabCalibration, "tabCalibration", CALIBRATION, "CALIBRATION", calibrationScrollViewer);
			calibrationScrollViewer.Content = calibrationPanel;
			AddChildren(calibrationPanel, BatteryCalibration, CalibrationControl, calibrationButton);

			StackPanel powerPanel = new StackPanel();
			AddTab(tabPower, "tabPower", POWER, "POWER", powerPanel);
			AddChildren(powerPanel, profileDropdownPower, ppwerTabBusyAnimation, BatteryPower, BlinkScrollWheelLightControl, LowPowerModeEffects);

			StackPanel popupPanel = new StackPanel();
			// Only the dirty-changes pop-up gets content here: its return, don't-save and save
			// buttons.
			popButtonAssignmentDirtyChanges.Child = popupPanel;
			AddChildren(popupPanel, btnPopupReturn, btnPopupDontSave, btnPopupSave);

			// Start state: panels, pop-ups and hints closed until opened; what is clicked is visible
			foreach (UIElement closed in new UIElement[] { onBoardMemPanel, macrosListPanel, expanderIconBottom, customizeTabErrorIcon,
				popUpHybirdStorage, animationHybridStorage, popUpIxtelinHypershift, animationIxtelinHypershift, popupScrollWheelMode, animationScrollWheelMode, popUpFirstLoad, animationOnBoard,
				razerhypershift, ScrollModeText, onthefly, InvalidOBMFunctionMsg })
				closed.Visibility = Visibility.Collapsed;
			// The side panels close to width 0 and stay laid out (the keyboard screen reads the button list's items)
			pnlButtonListing.Width = pnlButtonAssignments.Width = 0;
			// Clipping keeps a panel's content from drawing outside it, so a panel of width 0
			// shows nothing.
			pnlButtonListing.ClipToBounds = pnlButtonAssignments.ClipToBounds = onBoardMemPanel.ClipToBounds = true;
			btnCloseActionPanel.HorizontalAlignment = HorizontalAlignment.Right;
			BtnCancelSaveGroup.Orientation = Orientation.Horizontal;
			ButtonAssignmentFunctions.MaxHeight = 200;
			cmbItem_AllButtons.Content = "ALL BUTTONS";
			cmbItem_Customized.Content = "CUSTOMIZED";
			// The filter's SelectionChanged is already hooked, so this selection raises
			// cmbButtonsFilter_SelectionChanged while the layout is still being built.
			cmbButtonsFilter.SelectedIndex = 0;
			allProfileTxtBloc1k.Text = "ALL PROFILES";
			// The dark page the tab label colours are made for; its texts are light (the tab items' in AddTab, and those of labels and check boxes here)
			MambaTEGrid.Background = tbPluginSubMenu.Background = Brushes.Black;
			// Styles stored in Resources under a type key apply to every element of exactly that
			// type inside the control that has no style of its own. The ToggleButton for
			// Hypershift is not a RadioButton, so it keeps its default foreground.
			foreach (Type lightText in new Type[] { typeof(Label), typeof(CheckBox), typeof(RadioButton) })
			{
				Style lightTextStyle = new Style(lightText);
				lightTextStyle.Setters.Add(new Setter(ForegroundProperty, Brushes.White));
				Resources.Add(lightText, lightTextStyle);
			}
			// A 16 by 12 rectangle. It stays gray until OnCurrentMemoryUpdated sets its fill.
			memoryIcon.Data = Geometry.Parse("M0,0 H16 V12 H0 Z");
			memoryIcon.Fill = Brushes.Gray;
			canvas.Background = leftMenuCanvas.Background = Brushes.Transparent;
			canvas.Width = 80;
			leftMenuCanvas.Width = 50;
			// The 24-pixel canvas height is also the amount the button list's height subtraction
			// removes.
			canvas.Height = leftMenuCanvas.Height = 24;
			canvas.VerticalAlignment = VerticalAlignment.Top;
			btnSave.Content = "SAVE";
			btnButtonAssignmentCancel.Content = "CANCEL";
			// Chained assignments give several buttons the same text.
			btnCloseActionPanel.Content = onBoardMemButton.Content = "X";
			btnDualModeToggle.Content = "HYPERSHIFT";
			helpbtn.Content = on_board_mem_HelpBtn.Content = "?";
			expanderIconTop.Content = "MACROS";
			expanderIconBottom.Content = "MACROS";
			configureMacros.Content = "CONFIGURE MACROS";
			configureLightpacs.Content = "CONFIGURE LIGHTING";
			configureSensitivityClutch.Content = "CONFIGURE SENSITIVITY CLUTCH";
			launchCharacterMap.Content = "CHARACTER MAP";
			calibrationButton.Content = "CALIBRATE";
			hypersonicOffButton.Content = "ANGLE SNAPPING OFF";
			hypersonicMidButton.Content = "ANGLE SNAPPING ON";
			btnPopupReturn.Content = "RETURN";
			btnPopupDontSave.Content = "DON'T SAVE";
			btnPopupSave.Content = "SAVE";
			// The action panel's messages, light on the dark page and wrapped in the panel's width; the switch message says why its switch cannot be made (its Tag)
			razerhypershift.TextWrapping = ScrollModeText.TextWrapping = onthefly.TextWrapping = TextWrapping.Wrap;
			razerhypershift.Text = "While you hold this button, the other buttons do their Hypershift functions (set them with HYPERSHIFT).";
			ScrollModeText.Text = "Each press of this button switches the scroll wheel to its other scroll mode.";
			onthefly.Text = "On-The-Fly Sensitivity: hold this button and turn the scroll wheel to change the sensitivity.";
			InvalidOBMFunctionMsg.Content = new TextBlock { Text = "This function cannot be kept in the on-board memory: it works only while Ixtelin Synapse is running.", TextWrapping = TextWrapping.Wrap };
			Style switchMessageStyle = new Style(typeof(ContentControl));
			// The content comes from Tag: CannotSwitchEmpty and CannotSwitchNoLightpacs each show
			// their message, and any other Tag shows nothing. The triggers work only while Content
			// has no local value; setting Content directly would override them.
			Trigger noProfileTrigger = new Trigger { Property = TagProperty, Value = CanSwitchProfilesMessage.CannotSwitchEmpty };
			noProfileTrigger.Setters.Add(new Setter(ContentProperty, new TextBlock { Text = "There is no other profile to switch to: add a profile first.", TextWrapping = TextWrapping.Wrap }));
			Trigger noLightpacTrigger = new Trigger { Property = TagProperty, Value = CanSwitchProfilesMessage.CannotSwitchNoLightpacs };
			noLightpacTrigger.Setters.Add(new Setter(ContentProperty, new TextBlock { Text = "There is no lightpac to switch to: make one with CONFIGURE LIGHTING.", TextWrapping = TextWrapping.Wrap }));
			switchMessageStyle.Triggers.Add(noProfileTrigger);
			switchMessageStyle.Triggers.Add(noLightpacTrigger);
			CanSwitchProfiles.Style = switchMessageStyle;
			// The profile manager's boxes stay built and hooked but hidden: custProfile is the profile row's box
			profileDetailsControl.Visibility = profileDropdown.Visibility = Visibility.Collapsed;

			#endregion
		}

		/// <summary>
		/// Names the tab, which CurrentPage reads, and registers the header label under its title.
		/// RegisterName throws for a title already registered, so each title must be unique. The
		/// header's mouse events go to the tab handlers, and the tab is appended to the tab
		/// control, so call order sets tab order.
		/// </summary>
		private void AddTab(TabItem tab, string name, Label header, string title, object content)
		{
			tab.Name = name;
			header.Name = title;
			RegisterName(title, header);
			header.Content = title;
			header.Background = Brushes.Black;
			// The white foreground on the tab reaches its content by inheritance; the header
			// label's text is white through the implicit Label style.
			tab.Foreground = Brushes.White;
			header.MouseEnter += TabItem_MouseEnter;
			header.MouseLeave += TabItem_MouseLeave;
			header.MouseLeftButtonDown += TabItem_MouseLeftButtonDown;
			tab.Header = header;
			tab.Content = content;
			tbPluginSubMenu.Items.Add(tab);
		}

		/// <summary>
		/// A group of the button list is shown only while IsGroupVisible (the All/Customized filter); a hidden
		/// group keeps its place at height 0, so that the list of its buttons stays generated.
		/// </summary>
		private static Style CreateButtonGroupItemStyle()
		{
			Style groupItemStyle = new Style(typeof(ListBoxItem));
			DataTrigger hiddenGroupTrigger = new DataTrigger { Binding = new System.Windows.Data.Binding("IsGroupVisible"), Value = false };
			// The value must be a double, since HeightProperty is a double; an int 0 would make
			// the setter fail when the style is applied.
			hiddenGroupTrigger.Setters.Add(new Setter(HeightProperty, 0.0));
			groupItemStyle.Triggers.Add(hiddenGroupTrigger);
			return groupItemStyle;
		}

		/// <summary>
		/// A group of the button list: its name and the list of its buttons, each with its default function and its assignment.
		/// </summary>
		private static DataTemplate CreateButtonGroupTemplate(Style buttonItemStyle)
		{
			// Each button item shows its default value in semibold above its assignment value in
			// normal weight.
			FrameworkElementFactory buttonText = new FrameworkElementFactory(typeof(StackPanel));
			AddTextFactory(buttonText, "DefaultValue", FontWeights.SemiBold);
			AddTextFactory(buttonText, "AssignmentValue", FontWeights.Normal);

			FrameworkElementFactory buttonList = new FrameworkElementFactory(typeof(ListBox));
			buttonList.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("ButtonList"));
			// The inner lists take the passed style, which routes preview mouse-down to
			// listBox_PreviewMouseDown and disables buttons whose IsDisabled is true.
			buttonList.SetValue(ItemsControl.ItemContainerStyleProperty, buttonItemStyle);
			buttonList.SetValue(ItemsControl.ItemTemplateProperty, new DataTemplate { VisualTree = buttonText });
			// Virtualization is off in each group's list, as in the outer list, so every button's
			// container exists.
			buttonList.SetValue(VirtualizingPanel.IsVirtualizingProperty, false);

			FrameworkElementFactory group = new FrameworkElementFactory(typeof(StackPanel));
			AddTextFactory(group, "GroupName", FontWeights.Bold);
			group.AppendChild(buttonList);
			return new DataTemplate { VisualTree = group };
		}

		/// <summary>
		/// Adds a TextBlock bound to path with the given weight. Children appear in the order of
		/// the calls.
		/// </summary>
		private static void AddTextFactory(FrameworkElementFactory panel, string path, FontWeight weight)
		{
			FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
			text.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding(path));
			text.SetValue(TextBlock.FontWeightProperty, weight);
			panel.AppendChild(text);
		}

		/// <summary>
		/// Appends one row or column per length. An empty array adds none, and a grid without
		/// definitions uses one implicit star-sized row or column.
		/// </summary>
		private static void AddGridCells(Grid grid, GridLength[] rows, GridLength[] columns)
		{
			foreach (GridLength row in rows)
				grid.RowDefinitions.Add(new RowDefinition { Height = row });
			foreach (GridLength column in columns)
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = column });
		}

		/// <summary>
		/// Adds in argument order, which is the stacking order in a panel and the drawing order in
		/// a grid, where later children draw above earlier ones. An element that already has a
		/// parent throws when added.
		/// </summary>
		private static void AddChildren(Panel panel, params UIElement[] children)
		{
			foreach (UIElement child in children)
				panel.Children.Add(child);
		}

		/// <summary>
		/// Gives each path its ellipse geometry and adds them in order, so the still ring draws
		/// above the outer and inner ones.
		/// </summary>
		private static void AddAnimation(Grid grid, System.Windows.Shapes.Path inner, EllipseGeometry innerEllipse, System.Windows.Shapes.Path outer, EllipseGeometry outerEllipse, System.Windows.Shapes.Path still, EllipseGeometry stillEllipse)
		{
			inner.Data = innerEllipse;
			outer.Data = outerEllipse;
			still.Data = stillEllipse;
			AddChildren(grid, inner, outer, still);
		}

		#endregion
	}
}
