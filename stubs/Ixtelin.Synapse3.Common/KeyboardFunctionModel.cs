// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.KeyboardFunctionModel (a button assigned a keyboard key).
namespace Ixtelin.Synapse3.Common
{
	public class KeyboardFunctionModel : ObservableObjectModel, IBaseModel
	{
		private string rebindKeyTo = string.Empty;
		private TurboModeModel turboMode = new TurboModeModel();

		/// <summary>
		/// The text of the key (with its modifiers) the button sends.
		/// </summary>
		public string RebindKeyTo
		{
			get { return rebindKeyTo; }
			set
			{
				rebindKeyTo = value;
				OnPropertyChanged(nameof(RebindKeyTo));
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
			KeyboardFunctionModel model = other as KeyboardFunctionModel;
			if (model == null || (model.RebindKeyTo ?? string.Empty) != (RebindKeyTo ?? string.Empty))
			{
				return false;
			}
			bool turbo = TurboMode != null && TurboMode.IsEnabled;
			bool otherTurbo = model.TurboMode != null && model.TurboMode.IsEnabled;
			return turbo == otherTurbo && (!turbo || TurboMode.TurboSpeed == model.TurboMode.TurboSpeed);
		}

		public IBaseModel Copy()
		{
			KeyboardFunctionModel copy = new KeyboardFunctionModel { rebindKeyTo = rebindKeyTo };
			copy.turboMode = turboMode == null ? null : new TurboModeModel { IsEnabled = turboMode.IsEnabled, TurboSpeed = turboMode.TurboSpeed };
			return copy;
		}

		/// <summary>
		/// The key text is the key's own name: nothing to translate.
		/// </summary>
		public void UpdateTranslations()
		{
		}
	}
}
