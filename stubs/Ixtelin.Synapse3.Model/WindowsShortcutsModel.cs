// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.WindowsShortcutsModel (a button assigned a Windows shortcut).
using System.Collections.Generic;
using System.Linq;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	/// <summary>
	/// A shortcut of the list: its id and its text ("Shourtcut", as the host spells it).
	/// </summary>
	public class WindowsShortcut
	{
		public int Id { get; set; }

		public string Shourtcut { get; set; }
	}

	public class WindowsShortcutsModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// The shortcuts offered, by id (that of the text-editing shortcuts, 1 to 25) and name: those that the plug-in
		/// stores (by their text), shows back on the button after a reload, and checks for the on-board memory.
		/// </summary>
		private static readonly Dictionary<int, string> shortcuts = new Dictionary<int, string>
		{
			{ 3, "Paste" },
			{ 6, "Undo" },
			{ 8, "Cut" }
		};

		private List<WindowsShortcut> shortcutsList;
		private WindowsShortcut selectedShortcut;

		/// <summary>
		/// Offers the shortcuts, the first one chosen.
		/// </summary>
		public WindowsShortcutsModel()
		{
			shortcutsList = shortcuts.OrderBy(s => s.Key)
				.Select(s => new WindowsShortcut { Id = s.Key, Shourtcut = Localized.Text<WindowsShortcutAssignmentType>(s.Value) })
				.ToList();
			selectedShortcut = shortcutsList[0];
		}

		public List<WindowsShortcut> ShortcutsList
		{
			get { return shortcutsList; }
			set
			{
				shortcutsList = value;
				OnPropertyChanged(nameof(ShortcutsList));
			}
		}

		public WindowsShortcut SelectedShortcut
		{
			get { return selectedShortcut; }
			set
			{
				selectedShortcut = value;
				OnPropertyChanged(nameof(SelectedShortcut));
			}
		}

		public bool Compare(IBaseModel other)
		{
			WindowsShortcutsModel model = other as WindowsShortcutsModel;
			if (model == null)
			{
				return false;
			}
			if (SelectedShortcut == null || model.SelectedShortcut == null)
			{
				return SelectedShortcut == model.SelectedShortcut;
			}
			return SelectedShortcut.Id == model.SelectedShortcut.Id && SelectedShortcut.Shourtcut == model.SelectedShortcut.Shourtcut;
		}

		public IBaseModel Copy()
		{
			WindowsShortcutsModel copy = new WindowsShortcutsModel();
			copy.shortcutsList = shortcutsList == null ? null
				: shortcutsList.Select(s => new WindowsShortcut { Id = s.Id, Shourtcut = s.Shourtcut }).ToList();
			copy.selectedShortcut = selectedShortcut == null ? null
				: (copy.shortcutsList == null ? null : copy.shortcutsList.FirstOrDefault(s => s.Id == selectedShortcut.Id && s.Shourtcut == selectedShortcut.Shourtcut))
					?? new WindowsShortcut { Id = selectedShortcut.Id, Shourtcut = selectedShortcut.Shourtcut };
			return copy;
		}

		/// <summary>
		/// Sets the shortcuts' texts again in the current language.
		/// </summary>
		public void UpdateTranslations()
		{
			if (shortcutsList == null)
			{
				return;
			}
			foreach (WindowsShortcut shortcut in shortcutsList.Where(s => shortcuts.ContainsKey(s.Id)))
			{
				shortcut.Shourtcut = Localized.Text<WindowsShortcutAssignmentType>(shortcuts[shortcut.Id]);
			}
			if (selectedShortcut != null && shortcuts.ContainsKey(selectedShortcut.Id))
			{
				selectedShortcut.Shourtcut = Localized.Text<WindowsShortcutAssignmentType>(shortcuts[selectedShortcut.Id]);
			}
			OnPropertyChanged(nameof(ShortcutsList));
			OnPropertyChanged(nameof(SelectedShortcut));
		}
	}
}
