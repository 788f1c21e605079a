// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.SensitivityModel (a button assigned a sensitivity function, with its sensitivity stage).
using System.Collections.Generic;
using System.Linq;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	/// <summary>
	/// A sensitivity function of the list: its id (a MouseSensitivityType value) and its text.
	/// </summary>
	public class SensitivityTypeItem
	{
		public int TypeId { get; set; }

		public string Type { get; set; }
	}

	/// <summary>
	/// The sensitivity a stage sets: X and Y DPI, together or apart.
	/// </summary>
	public class SensitivityStage
	{
		public bool IsXYSensitivityEnabled { get; set; }

		public int XValue { get; set; } = 400;

		public int YValue { get; set; } = 400;
	}

	public class SensitivityModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// Resource key of each sensitivity function's text, by id: the functions that the plug-in both stores (by their
		/// text) and shows back on the button after a reload (the clutch, its toggle and precision aim are not stored).
		/// </summary>
		private static readonly Dictionary<int, string> typeKeys = new Dictionary<int, string>
		{
			{ MouseSensitivityType.MouseFunction_Increase_Sensitivity, "Increase_Sensitivity" },
			{ MouseSensitivityType.MouseFunction_Decrease_Sensitivity, "Decrease_Sensitivity" },
			{ MouseSensitivityType.MouseFunction_Cycle_Sensitivity, "Cycle_Sensitivity" }
		};

		private List<SensitivityTypeItem> sensitivityTypes;
		private SensitivityTypeItem selectedType;
		private List<SensitivityStage> sensitivityStages = new List<SensitivityStage>();

		/// <summary>
		/// Offers the sensitivity functions (the same on both layers: isDualMode).
		/// </summary>
		public SensitivityModel(bool isDualMode)
		{
			sensitivityTypes = typeKeys
				.Select(t => new SensitivityTypeItem { TypeId = t.Key, Type = Localized.Text(t.Value) })
				.ToList();
			Stage = new SensitivityStage();
		}

		public List<SensitivityTypeItem> SensitivityTypes
		{
			get { return sensitivityTypes; }
			set
			{
				sensitivityTypes = value;
				OnPropertyChanged(nameof(SensitivityTypes));
			}
		}

		public SensitivityTypeItem SelectedType
		{
			get { return selectedType; }
			set
			{
				selectedType = value;
				OnPropertyChanged(nameof(SelectedType));
			}
		}

		/// <summary>
		/// The sensitivity the clutch sets.
		/// </summary>
		public SensitivityStage Stage { get; private set; }

		public List<SensitivityStage> SensitivityStages
		{
			get { return sensitivityStages; }
			set
			{
				sensitivityStages = value;
				OnPropertyChanged(nameof(SensitivityStages));
			}
		}

		/// <summary>
		/// Selects the function of the assignment ("text|...") for a scroll-wheel notch, if it is offered (every function
		/// offered is one step, which a notch can do).
		/// </summary>
		public void SetSensitivityTypesForScroll(string assignment)
		{
			if (!string.IsNullOrEmpty(assignment))
			{
				string type = assignment.Split('|')[0];
				SelectedType = sensitivityTypes.FirstOrDefault(t => string.Equals(t.Type, type, System.StringComparison.CurrentCultureIgnoreCase));
			}
		}

		public bool Compare(IBaseModel other)
		{
			SensitivityModel model = other as SensitivityModel;
			if (model == null)
			{
				return false;
			}
			if ((SelectedType == null) != (model.SelectedType == null))
			{
				return false;
			}
			if (SelectedType != null && (SelectedType.TypeId != model.SelectedType.TypeId || SelectedType.Type != model.SelectedType.Type))
			{
				return false;
			}
			return Stage.IsXYSensitivityEnabled == model.Stage.IsXYSensitivityEnabled
				&& Stage.XValue == model.Stage.XValue
				&& Stage.YValue == model.Stage.YValue;
		}

		public IBaseModel Copy()
		{
			SensitivityModel copy = new SensitivityModel(false);
			copy.sensitivityTypes = sensitivityTypes == null ? null
				: sensitivityTypes.Select(t => new SensitivityTypeItem { TypeId = t.TypeId, Type = t.Type }).ToList();
			if (selectedType != null)
			{
				copy.selectedType = copy.sensitivityTypes == null ? null : copy.sensitivityTypes.FirstOrDefault(t => t.TypeId == selectedType.TypeId);
				if (copy.selectedType == null)
				{
					copy.selectedType = new SensitivityTypeItem { TypeId = selectedType.TypeId, Type = selectedType.Type };
				}
			}
			copy.Stage = CopyOf(Stage);
			copy.sensitivityStages = sensitivityStages == null ? null : sensitivityStages.Select(CopyOf).ToList();
			return copy;
		}

		/// <summary>
		/// Sets the functions' texts again from their resources.
		/// </summary>
		public void UpdateTranslations()
		{
			if (sensitivityTypes == null)
			{
				return;
			}
			foreach (SensitivityTypeItem item in sensitivityTypes.Where(t => typeKeys.ContainsKey(t.TypeId)))
			{
				item.Type = Localized.Text(typeKeys[item.TypeId]);
			}
			if (selectedType != null && typeKeys.ContainsKey(selectedType.TypeId))
			{
				selectedType.Type = Localized.Text(typeKeys[selectedType.TypeId]);
			}
			OnPropertyChanged(nameof(SensitivityTypes));
			OnPropertyChanged(nameof(SelectedType));
		}

		private static SensitivityStage CopyOf(SensitivityStage stage)
		{
			return stage == null ? new SensitivityStage() : new SensitivityStage
			{
				IsXYSensitivityEnabled = stage.IsXYSensitivityEnabled,
				XValue = stage.XValue,
				YValue = stage.YValue
			};
		}
	}
}
