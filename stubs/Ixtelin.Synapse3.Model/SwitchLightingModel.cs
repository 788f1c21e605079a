// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.SwitchLightingModel (a button that switches to a lightpac).
using System;
using System.Collections.Generic;
using System.Linq;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class SwitchLightingModel : ObservableObjectModel, IBaseModel
	{
		private List<LightingEffects> allLightpacs = new List<LightingEffects>();
		private LightingEffects selectedLightpac;

		public List<LightingEffects> AllLightpacs
		{
			get { return allLightpacs; }
			set
			{
				allLightpacs = value;
				OnPropertyChanged(nameof(AllLightpacs));
			}
		}

		public LightingEffects SelectedLightpac
		{
			get { return selectedLightpac; }
			set
			{
				selectedLightpac = value;
				OnPropertyChanged(nameof(SelectedLightpac));
			}
		}

		public bool Compare(IBaseModel other)
		{
			SwitchLightingModel model = other as SwitchLightingModel;
			return model != null
				&& (SelectedLightpac == null ? Guid.Empty : SelectedLightpac.Guid) == (model.SelectedLightpac == null ? Guid.Empty : model.SelectedLightpac.Guid);
		}

		public IBaseModel Copy()
		{
			return new SwitchLightingModel
			{
				allLightpacs = allLightpacs == null ? null : allLightpacs.ToList(),
				selectedLightpac = selectedLightpac
			};
		}

		/// <summary>
		/// Lightpac names are the user's own: nothing to translate.
		/// </summary>
		public void UpdateTranslations()
		{
		}
	}
}
