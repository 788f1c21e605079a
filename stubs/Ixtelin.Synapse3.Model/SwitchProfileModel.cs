// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.SwitchProfileModel (a button that switches the device's profile, maybe with a lightpac).
using System;
using System.Collections.Generic;
using System.Linq;
using Contract.Common;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class SwitchProfileModel : ObservableObjectModel, IBaseModel
	{
		private List<Profile> allProfiles = new List<Profile>();
		private Profile selectedProfile;
		private InterDevice_ProfileNavigationAssignment selectedProfileAction = InterDevice_ProfileNavigationAssignment.None;
		private LightingEffects selectedLightPac;
		private bool switchLightpacsProfile;

		/// <summary>
		/// Takes the lightpacs the lighting service holds.
		/// </summary>
		public SwitchProfileModel()
		{
			LightPacs = ServiceStore.GetLightPacs();
		}

		/// <summary>
		/// The profiles the button can switch to.
		/// </summary>
		public List<Profile> AllProfiles
		{
			get { return allProfiles; }
			set
			{
				allProfiles = value;
				OnPropertyChanged(nameof(AllProfiles));
			}
		}

		public Profile SelectedProfile
		{
			get { return selectedProfile; }
			set
			{
				selectedProfile = value;
				OnPropertyChanged(nameof(SelectedProfile));
			}
		}

		/// <summary>
		/// How the button switches: to the selected profile, or to the next/previous one...
		/// </summary>
		public InterDevice_ProfileNavigationAssignment SelectedProfileAction
		{
			get { return selectedProfileAction; }
			set
			{
				selectedProfileAction = value;
				OnPropertyChanged(nameof(SelectedProfileAction));
			}
		}

		/// <summary>
		/// The lightpacs that can be switched to with the profile.
		/// </summary>
		public List<LightingEffects> LightPacs { get; private set; }

		public LightingEffects SelectedLightPac
		{
			get { return selectedLightPac; }
			set
			{
				selectedLightPac = value;
				OnPropertyChanged(nameof(SelectedLightPac));
			}
		}

		/// <summary>
		/// Whether switching the profile also switches the lightpac.
		/// </summary>
		public bool SwitchLightpacsProfile
		{
			get { return switchLightpacsProfile; }
			set
			{
				switchLightpacsProfile = value;
				OnPropertyChanged(nameof(SwitchLightpacsProfile));
			}
		}

		/// <summary>
		/// Whether the current change comes from loading a saved assignment into the screen (not from the user).
		/// </summary>
		public bool IsCallBackFromEdit { get; set; }

		public bool Compare(IBaseModel other)
		{
			SwitchProfileModel model = other as SwitchProfileModel;
			return model != null
				&& SelectedProfileAction == model.SelectedProfileAction
				&& SwitchLightpacsProfile == model.SwitchLightpacsProfile
				&& (SelectedProfile == null ? Guid.Empty : SelectedProfile.ProfileId) == (model.SelectedProfile == null ? Guid.Empty : model.SelectedProfile.ProfileId)
				&& (SelectedLightPac == null ? Guid.Empty : SelectedLightPac.Guid) == (model.SelectedLightPac == null ? Guid.Empty : model.SelectedLightPac.Guid);
		}

		public IBaseModel Copy()
		{
			return new SwitchProfileModel
			{
				allProfiles = allProfiles == null ? null : allProfiles.ToList(),
				selectedProfile = selectedProfile,
				selectedProfileAction = selectedProfileAction,
				selectedLightPac = selectedLightPac,
				switchLightpacsProfile = switchLightpacsProfile,
				LightPacs = LightPacs == null ? null : LightPacs.ToList(),
				IsCallBackFromEdit = IsCallBackFromEdit
			};
		}

		/// <summary>
		/// Profile and lightpac names are the user's own: nothing to translate.
		/// </summary>
		public void UpdateTranslations()
		{
		}
	}
}
