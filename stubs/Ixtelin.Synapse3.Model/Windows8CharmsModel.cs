// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.Windows8CharmsModel (a button assigned a Windows 8 charm).
using System.Collections.Generic;
using System.Linq;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	/// <summary>
	/// A charm of the list: its id and its name.
	/// </summary>
	public class Charm
	{
		public int Id { get; set; }

		public string Name { get; set; }
	}

	public class Windows8CharmsModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// The charms offered, by id and resource key of their name: those that every id check of the plug-in knows.
		/// </summary>
		private static readonly Dictionary<int, string> charms = new Dictionary<int, string>
		{
			{ 0, "Search" },
			{ 1, "Share" },
			{ 2, "Start" },
			{ 3, "Devices" },
			{ 4, "Settings" }
		};

		private List<Charm> charmsList;
		private Charm selectedCharm;

		/// <summary>
		/// Offers the charms, the first one chosen.
		/// </summary>
		public Windows8CharmsModel()
		{
			charmsList = charms.OrderBy(c => c.Key).Select(c => new Charm { Id = c.Key, Name = Localized.Text(c.Value) }).ToList();
			selectedCharm = charmsList[0];
		}

		public List<Charm> CharmsList
		{
			get { return charmsList; }
			set
			{
				charmsList = value;
				OnPropertyChanged(nameof(CharmsList));
			}
		}

		public Charm SelectedCharm
		{
			get { return selectedCharm; }
			set
			{
				selectedCharm = value;
				OnPropertyChanged(nameof(SelectedCharm));
			}
		}

		public bool Compare(IBaseModel other)
		{
			Windows8CharmsModel model = other as Windows8CharmsModel;
			if (model == null)
			{
				return false;
			}
			if (SelectedCharm == null || model.SelectedCharm == null)
			{
				return SelectedCharm == model.SelectedCharm;
			}
			return SelectedCharm.Id == model.SelectedCharm.Id && SelectedCharm.Name == model.SelectedCharm.Name;
		}

		public IBaseModel Copy()
		{
			Windows8CharmsModel copy = new Windows8CharmsModel();
			copy.charmsList = charmsList == null ? null : charmsList.Select(c => new Charm { Id = c.Id, Name = c.Name }).ToList();
			copy.selectedCharm = selectedCharm == null ? null
				: (copy.charmsList == null ? null : copy.charmsList.FirstOrDefault(c => c.Id == selectedCharm.Id && c.Name == selectedCharm.Name))
					?? new Charm { Id = selectedCharm.Id, Name = selectedCharm.Name };
			return copy;
		}

		/// <summary>
		/// Sets the charms' names again in the current language.
		/// </summary>
		public void UpdateTranslations()
		{
			if (charmsList == null)
			{
				return;
			}
			foreach (Charm charm in charmsList.Where(c => charms.ContainsKey(c.Id)))
			{
				charm.Name = Localized.Text(charms[charm.Id]);
			}
			if (selectedCharm != null && charms.ContainsKey(selectedCharm.Id))
			{
				selectedCharm.Name = Localized.Text(charms[selectedCharm.Id]);
			}
			OnPropertyChanged(nameof(CharmsList));
			OnPropertyChanged(nameof(SelectedCharm));
		}
	}
}
