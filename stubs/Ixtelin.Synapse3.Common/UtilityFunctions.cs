// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.UtilityFunctions (the host's shared helpers, extension methods and app-wide events).
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Forms = System.Windows.Forms;

namespace Ixtelin.Synapse3.Common
{
	using global::Contract.Common;
	using global::Contract.MacroLib;
	using global::Contract.MappingsLib;

	public static class UtilityFunctions
	{
		/// <summary>
		/// Width of the button list panel and of the button action panel.
		/// </summary>
		private const double ButtonPanelWidth = 227;

		private static readonly Dictionary<CallBackType, Func<Action, bool>> pluginCallBacks = new Dictionary<CallBackType, Func<Action, bool>>();

		/// <summary>
		/// Assignment kinds named by the older assignment screens.
		/// </summary>
		public enum AssignmentType
		{
			KeyboardKey
		}

		/// <summary>
		/// The views of a device's button screen.
		/// </summary>
		public enum MambaDeviceView
		{
			TopView
		}

		/// <summary>
		/// Raised by the host when the user picks another language.
		/// </summary>
		public static event Action LanguageChange;

		/// <summary>
		/// Raised by the host when the user picks another theme.
		/// </summary>
		public static event EventHandler ThemeChange;

		/// <summary>
		/// Raised by the host when the sensitivity changed on the device (to animate the DPI display).
		/// </summary>
		public static event EventHandler runAnimationForDpi;

		/// <summary>
		/// Raised by the host when the sensitivity stage changed on the device.
		/// </summary>
		public static event EventHandler runAnimationForDpiStages;

		/// <summary>
		/// Ids of the profiles being written to on-board memory now.
		/// </summary>
		public static List<Guid> OBMProcessingProfilesIds = new List<Guid>();

		/// <summary>
		/// Errors reported while writing profiles to on-board memory.
		/// </summary>
		public static List<string> OBMErrorsInfoList = new List<string>();

		/// <summary>
		/// The host's plug-ins and modules by name, with their number in the host's plug-in list.
		/// </summary>
		public static Dictionary<string, int> pluginListDictionary = new Dictionary<string, int>
		{
			{ "Macro", 0 },
			{ "Devices", 1 },
			{ "Lighting", 2 }
		};

		/// <summary>
		/// The value's text as the host stores it: its description where it has one, else its name (e.g. "LeftClick").
		/// </summary>
		public static string GetStringValue(this Enum value)
		{
			return Description(value) ?? value.ToString();
		}

		/// <summary>
		/// The value's text as the UI shows it: its description where it has one, else its name split into words (e.g. "Left Click").
		/// </summary>
		public static string GetLocalizedValue(this Enum value)
		{
			string description = Description(value);
			if (description != null)
			{
				return description;
			}
			string name = value.ToString().Replace('_', ' ');
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
				{
					text.Append(' ');
				}
				text.Append(name[i]);
			}
			return text.ToString();
		}

		private static string Description(Enum value)
		{
			System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
			DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
			return description == null ? null : description.Description;
		}

		/// <summary>
		/// Finds the element with this name below root (logical and visual tree), or null.
		/// </summary>
		public static T FindElementByName<T>(this DependencyObject root, string name) where T : FrameworkElement
		{
			if (root == null || string.IsNullOrEmpty(name))
			{
				return null;
			}
			HashSet<DependencyObject> seen = new HashSet<DependencyObject>();
			Queue<DependencyObject> queue = new Queue<DependencyObject>();
			queue.Enqueue(root);
			seen.Add(root);
			while (queue.Count > 0)
			{
				DependencyObject current = queue.Dequeue();
				T element = current as T;
				if (element != null && element.Name == name)
				{
					return element;
				}
				foreach (DependencyObject child in Children(current))
				{
					if (seen.Add(child))
					{
						queue.Enqueue(child);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the first visual descendant of type T (depth first), or null.
		/// </summary>
		public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
		{
			if (parent == null || !(parent is Visual || parent is System.Windows.Media.Media3D.Visual3D))
			{
				return null;
			}
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				T found = child as T ?? FindVisualChild<T>(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Opens (isShow) or closes a button panel (the button list or the button action panel) by its width, so that
		/// a closed panel stays laid out; shows the placeholder only while both panels are closed, and moves the product name.
		/// </summary>
		public static void ShowHideButtonMapping(this FrameworkElement panel, bool isShow, bool isButtonListVisible, bool isButtonActionVisible, Rectangle placeholder = null, double width = ButtonPanelWidth)
		{
			if (panel != null)
			{
				panel.Width = isShow ? width : 0;
			}
			if (placeholder != null)
			{
				placeholder.Visibility = isButtonListVisible || isButtonActionVisible ? Visibility.Collapsed : Visibility.Visible;
			}
			UpdateProductNamePosition(isButtonListVisible, isButtonActionVisible);
		}

		/// <summary>
		/// Keeps the product name at the bottom of the main window clear of the open button panels
		/// (the button list on the left, the button action panel on the right).
		/// </summary>
		public static void UpdateProductNamePosition(bool isButtonListVisible, bool isButtonActionVisible)
		{
			Window window = Application.Current == null ? null : Application.Current.MainWindow;
			FrameworkElement cover = window.FindElementByName<FrameworkElement>("bottomProductCover");
			if (cover != null)
			{
				cover.Margin = new Thickness(isButtonListVisible ? ButtonPanelWidth : 0, 0, isButtonActionVisible ? ButtonPanelWidth : 0, 0);
			}
		}

		/// <summary>
		/// The service's description of the host's device.
		/// </summary>
		public static Device ConvertDevice(this DeviceInfo device)
		{
			if (device == null)
			{
				return null;
			}
			return new Device
			{
				Edition_ID = device.Edition_ID,
				Handle = device.Handle,
				Name = device.Name,
				Product_ID = device.Product_ID
			};
		}

		/// <summary>
		/// Adds the device's name to the app resources under "productId_editionId", if it is a connected device.
		/// </summary>
		public static void AddDeviceResources(Device device)
		{
			if (device == null || Application.Current == null)
			{
				return;
			}
			Device connected = ApplicationSetting.GetApplicationSettingInstance().PlugedDevices
				.FirstOrDefault(d => d.Product_ID == device.Product_ID && d.Edition_ID == device.Edition_ID);
			if (connected != null && !string.IsNullOrEmpty(connected.Name))
			{
				Application.Current.Resources[device.Product_ID + "_" + device.Edition_ID] = connected.Name;
			}
		}

		/// <summary>
		/// Records a visit in the user's navigation history. isBackForward is -1 for a new visit (added as the
		/// current place); otherwise the user moved back or forward, and the place already in the history becomes current.
		/// </summary>
		public static void TraceAndUpdateUserNavigationHistory(UserNavigationModel place, int isBackForward)
		{
			if (place == null)
			{
				return;
			}
			UserNavigationHistory history = UserNavigationHistory.GetInstance();
			UserNavigationModel target = place;
			if (isBackForward != -1)
			{
				target = history.UserNavigation.LastOrDefault(p => p.MenuItem == place.MenuItem && p.DeviceName == place.DeviceName
					&& p.SubMenuItemIndex == place.SubMenuItemIndex) ?? place;
			}
			if (!history.UserNavigation.Contains(target))
			{
				history.UserNavigation.Add(target);
				history.IsHistoryUpdate = true;
			}
			foreach (UserNavigationModel visited in history.UserNavigation)
			{
				visited.IsCurrent = visited == target;
			}
		}

		/// <summary>
		/// Saves the app settings. The stand-in keeps them in memory (ApplicationSetting), so there is nothing to write.
		/// </summary>
		public static void UpdateSetting()
		{
		}

		/// <summary>
		/// Registers the current plug-in's call-back for a moment of the host. The host passes the call-back the
		/// action that completes what it was doing; the call-back returns whether the host may go on now.
		/// </summary>
		public static void SetCurrentPluginCallBack(CallBackType type, Func<Action, bool> callBack)
		{
			lock (pluginCallBacks)
			{
				pluginCallBacks[type] = callBack;
			}
		}

		/// <summary>
		/// Removes the current plug-in's call-backs.
		/// </summary>
		public static void RemoveCurrentPluginCallBack()
		{
			lock (pluginCallBacks)
			{
				pluginCallBacks.Clear();
			}
		}

		/// <summary>
		/// Tells the host's macro views that the plug-in loaded its macros. Nothing in the stand-in keeps macro views.
		/// </summary>
		public static void RaiseMacroDataLoadedEvent()
		{
		}

		/// <summary>
		/// Whether the mapping can be stored in the device's on-board memory, i.e. the device can run it without the app:
		/// not a program launch, a text, a Windows 8 charm, an inter-device or a lightpack assignment, no switch to one
		/// profile (a profile navigation is kept), and no macro that plays depending on the app (application focus, macro key screen).
		/// </summary>
		public static bool IsValid(this Mapping mapping)
		{
			if (mapping == null)
			{
				return false;
			}
			switch (mapping.MappingGroup)
			{
				case MappingGroup.Default:
				case MappingGroup.DISABLE:
				case MappingGroup.KEYBOARD:
				case MappingGroup.MOUSE:
				case MappingGroup.MULTIMEDIA:
				case MappingGroup.SENSITIVITY_CONTROL:
				case MappingGroup.WINDOW_SHORTCUTS:
				case MappingGroup.HYPER_SHIFT_MODE:
				case MappingGroup.IsNextProfile:
				case MappingGroup.IsPrevProfile:
					return true;
				case MappingGroup.SWITCH_PROFILE_GROUP:
					return mapping.ProfileGroup == null || mapping.ProfileGroup.ProfileId == Guid.Empty;
				case MappingGroup.MACRO:
					return mapping.MacroGroup == null
						|| (mapping.MacroGroup.MacroPlaybackOption != MacroPlaybackOption.ApplicationFocus
							&& mapping.MacroGroup.MacroPlaybackOption != MacroPlaybackOption.MacroKeyScreen);
				default:
					return false;
			}
		}

		/// <summary>
		/// Whether the macro can be stored in the device's on-board memory: a saved macro (it has an id)
		/// that ends by itself (not an infinite loop).
		/// </summary>
		public static bool IsValid(this Macro macro)
		{
			return macro != null && macro.Guid != Guid.Empty && macro.Type != MacroType.InfiniteLoop;
		}

		/// <summary>
		/// IsValid, and also the sensitivity functions that need the app (on-the-fly sensitivity) are refused.
		/// </summary>
		public static bool IsValidExtension(this Mapping mapping)
		{
			if (!IsValid(mapping))
			{
				return false;
			}
			return mapping.MappingGroup != MappingGroup.SENSITIVITY_CONTROL || mapping.SensitivityGroup == null
				|| mapping.SensitivityGroup.SensitivityAssignment != SensitivityAssignment.OnTheFly;
		}

		/// <summary>
		/// Whether the key is one the system handles itself (Windows keys, print screen, media and volume keys),
		/// which is never recorded as a key assignment.
		/// </summary>
		public static bool CheckSpecialKeyPress(Forms.Keys key)
		{
			switch (key)
			{
				case Forms.Keys.LWin:
				case Forms.Keys.RWin:
				case Forms.Keys.Apps:
				case Forms.Keys.Sleep:
				case Forms.Keys.PrintScreen:
				case Forms.Keys.VolumeMute:
				case Forms.Keys.VolumeDown:
				case Forms.Keys.VolumeUp:
				case Forms.Keys.MediaNextTrack:
				case Forms.Keys.MediaPreviousTrack:
				case Forms.Keys.MediaStop:
				case Forms.Keys.MediaPlayPause:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Whether a key pressed while a key assignment is recorded is kept from the rest of the app
		/// (every key except the special ones).
		/// </summary>
		public static bool IsHandleKeyDown(Forms.KeyEventArgs e)
		{
			return e != null && !CheckSpecialKeyPress(e.KeyCode);
		}

		/// <summary>
		/// Whether a released key ends a recorded key assignment (a key that is not special).
		/// </summary>
		public static bool ValidateKeyUp(Forms.KeyEventArgs e)
		{
			return e != null && !CheckSpecialKeyPress(e.KeyCode);
		}

		private static IEnumerable<DependencyObject> Children(DependencyObject parent)
		{
			foreach (object child in LogicalTreeHelper.GetChildren(parent))
			{
				DependencyObject element = child as DependencyObject;
				if (element != null)
				{
					yield return element;
				}
			}
			if (parent is Visual || parent is System.Windows.Media.Media3D.Visual3D)
			{
				for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
				{
					yield return VisualTreeHelper.GetChild(parent, i);
				}
			}
		}
	}
}
