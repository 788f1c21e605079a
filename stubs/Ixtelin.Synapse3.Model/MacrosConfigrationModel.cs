// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.MacrosConfigrationModel (a button assigned a macro, with its playback option).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Contract.MacroLib;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class MacrosConfigrationModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// The playback options offered (those a saved assignment stores), as the service numbers them and as the screen names them;
		/// the first plays the macro once while the key is down, stored as NoRepeat (as the save path stores an option it does not name).
		/// </summary>
		private static readonly KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>[] playbackOptions =
		{
			new KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>(MacroPlaybackOption.NoRepeat, PlayBackOptionsEnum.KeepDown),
			new KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>(MacroPlaybackOption.RepeatXTimes, PlayBackOptionsEnum.RepeatXTimes),
			new KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>(MacroPlaybackOption.RepeatWhileHold, PlayBackOptionsEnum.RepeatWhileHold),
			new KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>(MacroPlaybackOption.HoldForever, PlayBackOptionsEnum.HoldForever),
			new KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>(MacroPlaybackOption.Toggle, PlayBackOptionsEnum.Toggle),
			new KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum>(MacroPlaybackOption.UntilNextKeyPress, PlayBackOptionsEnum.UntilNextKeyPress)
		};

		private List<Macro> availableMacros = new List<Macro>();
		private Macro selectedMacro;
		private Macro newMacro;
		private ObservableCollection<PlaybackOption> options;
		private PlaybackOption selectedPlybackOption;
		private int repeatCount = 1;

		/// <summary>
		/// Offers the playback options, the first one chosen.
		/// </summary>
		public MacrosConfigrationModel()
		{
			options = new ObservableCollection<PlaybackOption>(
				playbackOptions.Select(o => new PlaybackOption { Id = (int)o.Key, Option = o.Value.GetLocalizedValue() }));
			selectedPlybackOption = new PlaybackOption { Id = options[0].Id, Option = options[0].Option };
		}

		public List<Macro> AvailableMacros
		{
			get { return availableMacros; }
			set
			{
				availableMacros = value;
				OnPropertyChanged(nameof(AvailableMacros));
			}
		}

		public Macro SelectedMacro
		{
			get { return selectedMacro; }
			set
			{
				selectedMacro = value;
				OnPropertyChanged(nameof(SelectedMacro));
			}
		}

		/// <summary>
		/// A macro just recorded for the button.
		/// </summary>
		public Macro NewMacro
		{
			get { return newMacro; }
			set
			{
				newMacro = value;
				OnPropertyChanged(nameof(NewMacro));
			}
		}

		public ObservableCollection<PlaybackOption> PlaybackOptions
		{
			get { return options; }
			set
			{
				options = value;
				OnPropertyChanged(nameof(PlaybackOptions));
			}
		}

		public PlaybackOption SelectedPlybackOption
		{
			get { return selectedPlybackOption; }
			set
			{
				selectedPlybackOption = value;
				OnPropertyChanged(nameof(SelectedPlybackOption));
			}
		}

		/// <summary>
		/// How many times the macro plays (for the repeat-count option).
		/// </summary>
		public int RepeatCount
		{
			get { return repeatCount; }
			set
			{
				repeatCount = value;
				OnPropertyChanged(nameof(RepeatCount));
			}
		}

		public bool Compare(IBaseModel other)
		{
			MacrosConfigrationModel model = other as MacrosConfigrationModel;
			if (model == null || RepeatCount != model.RepeatCount)
			{
				return false;
			}
			if ((SelectedMacro == null ? System.Guid.Empty : SelectedMacro.Guid) != (model.SelectedMacro == null ? System.Guid.Empty : model.SelectedMacro.Guid))
			{
				return false;
			}
			if (SelectedPlybackOption == null || model.SelectedPlybackOption == null)
			{
				return SelectedPlybackOption == model.SelectedPlybackOption;
			}
			return SelectedPlybackOption.Id == model.SelectedPlybackOption.Id && SelectedPlybackOption.Option == model.SelectedPlybackOption.Option;
		}

		public IBaseModel Copy()
		{
			MacrosConfigrationModel copy = new MacrosConfigrationModel
			{
				availableMacros = availableMacros == null ? null : availableMacros.ToList(),
				selectedMacro = selectedMacro,
				newMacro = newMacro,
				repeatCount = repeatCount
			};
			copy.options = options == null ? null
				: new ObservableCollection<PlaybackOption>(options.Select(o => new PlaybackOption { Id = o.Id, Option = o.Option }));
			copy.selectedPlybackOption = selectedPlybackOption == null ? null
				: new PlaybackOption { Id = selectedPlybackOption.Id, Option = selectedPlybackOption.Option };
			return copy;
		}

		/// <summary>
		/// Sets the texts of the playback options again.
		/// </summary>
		public void UpdateTranslations()
		{
			if (options == null)
			{
				return;
			}
			foreach (KeyValuePair<MacroPlaybackOption, PlayBackOptionsEnum> known in playbackOptions)
			{
				foreach (PlaybackOption option in options.Where(o => o.Id == (int)known.Key))
				{
					option.Option = known.Value.GetLocalizedValue();
				}
				if (selectedPlybackOption != null && selectedPlybackOption.Id == (int)known.Key)
				{
					selectedPlybackOption.Option = known.Value.GetLocalizedValue();
				}
			}
			OnPropertyChanged(nameof(PlaybackOptions));
			OnPropertyChanged(nameof(SelectedPlybackOption));
		}
	}
}
