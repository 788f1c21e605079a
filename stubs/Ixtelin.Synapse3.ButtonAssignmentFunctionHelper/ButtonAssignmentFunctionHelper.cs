// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper (checks of a button's assignment while it is edited).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
	public static class ButtonAssignmentFunctionHelper
	{
		/// <summary>
		/// Key of each function that needs a module of the host, with the name of that module in the host's plug-in list.
		/// </summary>
		private static readonly Dictionary<string, string> functionModules = new Dictionary<string, string>
		{
			{ "MACRO", "Macro" },
			{ "SWITCH LIGHTING", "Lighting" }
		};

		/// <summary>
		/// The kinds of assignment that are wholly given by the text the button shows.
		/// </summary>
		private static readonly Type[] textOnlyModels =
		{
			typeof(DefaultModel), typeof(MultimediaModel), typeof(Windows8CharmsModel),
			typeof(WindowsShortcutsModel), typeof(SwitchLightingModel), typeof(TextFunctionModel)
		};

		/// <summary>
		/// Whether the assignment being edited differs from the one the screen started with (both must be there).
		/// </summary>
		public static bool IsButtonAssignmentValueChanged(IBaseModel current, IBaseModel original)
		{
			return current != null && original != null && !current.Compare(original);
		}

		/// <summary>
		/// Whether saving the edited assignment changes the button: another kind of function, another text
		/// of function, or (where the text does not give all of it) other values than the button's own model.
		/// </summary>
		public static bool ValidateChangeInAssignment(ButtonModel button, IBaseModel assignment)
		{
			if (button == null || assignment == null)
			{
				return false;
			}
			if (button.ButtonAssignmentModel == null || button.ButtonAssignmentModel.GetType() != assignment.GetType())
			{
				return true;
			}
			string text = TextOf(assignment);
			if (text != null && !string.Equals(text, button.AssignmentValue, StringComparison.CurrentCultureIgnoreCase))
			{
				return true;
			}
			if (text != null && textOnlyModels.Contains(assignment.GetType()))
			{
				return false;
			}
			return !assignment.Compare(button.ButtonAssignmentModel);
		}

		/// <summary>
		/// Takes out of every button's function list the functions whose module the host has not installed
		/// (the modules installed are the host's plug-in list).
		/// </summary>
		public static void HideFunctionBasedOnModulesInstalled(ObservableCollection<ButtonGroup> groups)
		{
			if (groups == null)
			{
				return;
			}
			List<string> missingKeys = functionModules
				.Where(m => !UtilityFunctions.pluginListDictionary.ContainsKey(m.Value))
				.Select(m => m.Key)
				.ToList();
			foreach (ButtonModel button in groups.SelectMany(g => g.ButtonList))
			{
				foreach (AssignmentFunctions function in button.FunctionList.Where(f => missingKeys.Contains(f.FunctionKey)).ToList())
				{
					button.FunctionList.Remove(function);
				}
			}
		}

		/// <summary>
		/// The text a button shows for the assignment, or null when the model alone does not give it.
		/// </summary>
		private static string TextOf(IBaseModel assignment)
		{
			DefaultModel defaultModel = assignment as DefaultModel;
			if (defaultModel != null)
			{
				return defaultModel.DefaultKey;
			}
			SensitivityModel sensitivity = assignment as SensitivityModel;
			if (sensitivity != null)
			{
				return sensitivity.SelectedType == null ? null : sensitivity.SelectedType.Type;
			}
			MouseFunctionModel mouse = assignment as MouseFunctionModel;
			if (mouse != null)
			{
				return mouse.SelectedFunction == null ? null : mouse.SelectedFunction.Function;
			}
			MultimediaModel multimedia = assignment as MultimediaModel;
			if (multimedia != null)
			{
				return multimedia.SelectedFunction == null ? null : multimedia.SelectedFunction.Function;
			}
			Windows8CharmsModel charms = assignment as Windows8CharmsModel;
			if (charms != null)
			{
				return charms.SelectedCharm == null ? null : charms.SelectedCharm.Name;
			}
			WindowsShortcutsModel shortcuts = assignment as WindowsShortcutsModel;
			if (shortcuts != null)
			{
				return shortcuts.SelectedShortcut == null ? null : shortcuts.SelectedShortcut.Shourtcut;
			}
			SwitchLightingModel lighting = assignment as SwitchLightingModel;
			if (lighting != null)
			{
				return lighting.SelectedLightpac == null ? null : lighting.SelectedLightpac.Name;
			}
			TextFunctionModel text = assignment as TextFunctionModel;
			if (text != null)
			{
				return text.TextValue;
			}
			LaunchProgramsModel launch = assignment as LaunchProgramsModel;
			if (launch != null)
			{
				return launch.SelectedWebsite ? launch.SiteAddress : launch.ProgramPath;
			}
			MacrosConfigrationModel macro = assignment as MacrosConfigrationModel;
			if (macro != null)
			{
				return macro.SelectedMacro == null ? null : macro.SelectedMacro.Name;
			}
			return null;
		}
	}
}
