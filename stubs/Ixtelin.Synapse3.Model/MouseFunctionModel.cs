// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.MouseFunctionModel (a button assigned a mouse function, with its turbo setting).
using System;
using System.Collections.Generic;
using System.Linq;
using Contract.MacroLib;
using Contract.MouseLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	/// <summary>
	/// A mouse function of the list: its id, its key (its name in the host's texts) and its text.
	/// </summary>
	public class MouseFunction
	{
		public int Id { get; set; }

		public string Key { get; set; }

		public string Function { get; set; }
	}

	public class MouseFunctionModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// The mouse functions offered, by id (the ids the mapping code reads) and key: those that the plug-in both stores
		/// (by their text) and shows back on the button after a reload (middle click, the scrolls and buttons 4/5 are
		/// stored but not shown back), then "Mod", before which the plug-in inserts the scroll mode switch.
		/// </summary>
		private static readonly KeyValuePair<int, string>[] functions =
		{
			new KeyValuePair<int, string>((int)MouseGroupEnum.LEFT_CLICK, MouseAssignmentType.LeftClick.ToString()),
			new KeyValuePair<int, string>(2, MouseAssignmentType.DoubleClick.ToString()),
			new KeyValuePair<int, string>((int)MouseGroupEnum.RIGHT_CLICK, MouseAssignmentType.RightClick.ToString()),
			new KeyValuePair<int, string>((int)MacroRecord.Mod, "Mod")
		};

		private List<MouseFunction> functionList;
		private MouseFunction selectedFunction;
		private TurboModeModel turboMode = new TurboModeModel();

		/// <summary>
		/// Offers the mouse functions, the first one chosen.
		/// </summary>
		public MouseFunctionModel()
		{
			functionList = functions.Select(f => new MouseFunction { Id = f.Key, Key = f.Value, Function = TextOf(f.Value) }).ToList();
			selectedFunction = functionList[0];
		}

		public List<MouseFunction> Functions
		{
			get { return functionList; }
			set
			{
				functionList = value;
				OnPropertyChanged(nameof(Functions));
			}
		}

		public MouseFunction SelectedFunction
		{
			get { return selectedFunction; }
			set
			{
				selectedFunction = value;
				OnPropertyChanged(nameof(SelectedFunction));
			}
		}

		public TurboModeModel TurboMode
		{
			get { return turboMode; }
			set
			{
				turboMode = value;
				OnPropertyChanged(nameof(TurboMode));
			}
		}

		public bool Compare(IBaseModel other)
		{
			MouseFunctionModel model = other as MouseFunctionModel;
			if (model == null)
			{
				return false;
			}
			if (SelectedFunction == null || model.SelectedFunction == null)
			{
				if (SelectedFunction != model.SelectedFunction)
				{
					return false;
				}
			}
			else if (SelectedFunction.Function != model.SelectedFunction.Function)
			{
				return false;
			}
			bool turbo = TurboMode != null && TurboMode.IsEnabled;
			bool otherTurbo = model.TurboMode != null && model.TurboMode.IsEnabled;
			return turbo == otherTurbo && (!turbo || TurboMode.TurboSpeed == model.TurboMode.TurboSpeed);
		}

		public IBaseModel Copy()
		{
			MouseFunctionModel copy = new MouseFunctionModel();
			copy.functionList = functionList == null ? null
				: functionList.Select(f => new MouseFunction { Id = f.Id, Key = f.Key, Function = f.Function }).ToList();
			copy.selectedFunction = selectedFunction == null ? null
				: (copy.functionList == null ? null : copy.functionList.FirstOrDefault(f => f.Id == selectedFunction.Id && f.Function == selectedFunction.Function))
					?? new MouseFunction { Id = selectedFunction.Id, Key = selectedFunction.Key, Function = selectedFunction.Function };
			copy.turboMode = turboMode == null ? null : new TurboModeModel { IsEnabled = turboMode.IsEnabled, TurboSpeed = turboMode.TurboSpeed };
			return copy;
		}

		/// <summary>
		/// Sets the functions' texts again in the current language.
		/// </summary>
		public void UpdateTranslations()
		{
			if (functionList == null)
			{
				return;
			}
			foreach (MouseFunction function in functionList.Where(f => !string.IsNullOrEmpty(f.Key)))
			{
				function.Function = TextOf(function.Key);
			}
			if (selectedFunction != null && !string.IsNullOrEmpty(selectedFunction.Key))
			{
				selectedFunction.Function = TextOf(selectedFunction.Key);
			}
			OnPropertyChanged(nameof(Functions));
			OnPropertyChanged(nameof(SelectedFunction));
		}

		/// <summary>
		/// The text of a function's key: a mouse assignment's text, else the app's text of that key in the current language.
		/// </summary>
		private static string TextOf(string key)
		{
			MouseAssignmentType assignment;
			if (Enum.TryParse(key, out assignment))
			{
				return assignment.GetLocalizedValue();
			}
			ApplicationSetting setting = ApplicationSetting.GetApplicationSettingInstance();
			Dictionary<string, string> texts = setting.CurrentCulture == "en-US" ? setting.EnglishDictionary : setting.OthersDictionary;
			string text;
			return texts != null && texts.TryGetValue(key, out text) ? text : Localized.Text(key);
		}
	}
}
