// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.MultimediaModel (a button assigned a multimedia function).
using System.Collections.Generic;
using System.Linq;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	/// <summary>
	/// A multimedia function of the list: its id and its text.
	/// </summary>
	public class MultimediaFunction
	{
		public int Id { get; set; }

		public string Function { get; set; }
	}

	public class MultimediaModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// The multimedia functions offered, by id and name: those that the plug-in both stores (by their text) and shows
		/// back on the button after a reload (next track, web, snapshot and user applications are not shown back).
		/// </summary>
		private static readonly Dictionary<int, string> functions = new Dictionary<int, string>
		{
			{ 0, "Mute" },
			{ 1, "PlayPause" },
			{ 2, "PreviousTrack" },
			{ 4, "Stop" },
			{ 5, "VolumeDown" },
			{ 6, "VolumeUp" }
		};

		private List<MultimediaFunction> multimediaFunctions;
		private MultimediaFunction selectedFunction;

		/// <summary>
		/// Offers the multimedia functions, the first one chosen.
		/// </summary>
		public MultimediaModel()
		{
			multimediaFunctions = functions.OrderBy(f => f.Key)
				.Select(f => new MultimediaFunction { Id = f.Key, Function = Localized.Text<MultimediaAssignmentType>(f.Value) })
				.ToList();
			selectedFunction = multimediaFunctions[0];
		}

		public List<MultimediaFunction> MultimediaFunctions
		{
			get { return multimediaFunctions; }
			set
			{
				multimediaFunctions = value;
				OnPropertyChanged(nameof(MultimediaFunctions));
			}
		}

		public MultimediaFunction SelectedFunction
		{
			get { return selectedFunction; }
			set
			{
				selectedFunction = value;
				OnPropertyChanged(nameof(SelectedFunction));
			}
		}

		public bool Compare(IBaseModel other)
		{
			MultimediaModel model = other as MultimediaModel;
			if (model == null)
			{
				return false;
			}
			if (SelectedFunction == null || model.SelectedFunction == null)
			{
				return SelectedFunction == model.SelectedFunction;
			}
			return SelectedFunction.Id == model.SelectedFunction.Id && SelectedFunction.Function == model.SelectedFunction.Function;
		}

		public IBaseModel Copy()
		{
			MultimediaModel copy = new MultimediaModel();
			copy.multimediaFunctions = multimediaFunctions == null ? null
				: multimediaFunctions.Select(f => new MultimediaFunction { Id = f.Id, Function = f.Function }).ToList();
			copy.selectedFunction = selectedFunction == null ? null
				: (copy.multimediaFunctions == null ? null : copy.multimediaFunctions.FirstOrDefault(f => f.Id == selectedFunction.Id && f.Function == selectedFunction.Function))
					?? new MultimediaFunction { Id = selectedFunction.Id, Function = selectedFunction.Function };
			return copy;
		}

		/// <summary>
		/// Sets the functions' texts again in the current language.
		/// </summary>
		public void UpdateTranslations()
		{
			if (multimediaFunctions == null)
			{
				return;
			}
			foreach (MultimediaFunction function in multimediaFunctions.Where(f => functions.ContainsKey(f.Id)))
			{
				function.Function = Localized.Text<MultimediaAssignmentType>(functions[function.Id]);
			}
			if (selectedFunction != null && functions.ContainsKey(selectedFunction.Id))
			{
				selectedFunction.Function = Localized.Text<MultimediaAssignmentType>(functions[selectedFunction.Id]);
			}
			OnPropertyChanged(nameof(MultimediaFunctions));
			OnPropertyChanged(nameof(SelectedFunction));
		}
	}
}
