// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.ButtonGroup (a group of the device's buttons as the button list shows it).
using System.Collections.ObjectModel;
using System.Linq;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class ButtonGroup : ObservableObjectModel
	{
		/// <summary>
		/// Key of the function that assigns the Hypershift layer (it cannot be assigned on that layer itself).
		/// </summary>
		private const string HypershiftFunctionKey = "IXTELIN HYPERSHIFT";

		private string groupName = string.Empty;
		private string groupImage = string.Empty;
		private bool isGroupVisible = true;
		private ObservableCollection<ButtonModel> buttonList = new ObservableCollection<ButtonModel>();

		public string GroupName
		{
			get { return groupName; }
			set
			{
				groupName = value;
				OnPropertyChanged(nameof(GroupName));
			}
		}

		/// <summary>
		/// Path of the group's picture.
		/// </summary>
		public string GroupImage
		{
			get { return groupImage; }
			set
			{
				groupImage = value;
				OnPropertyChanged(nameof(GroupImage));
			}
		}

		public bool IsGroupVisible
		{
			get { return isGroupVisible; }
			set
			{
				isGroupVisible = value;
				OnPropertyChanged(nameof(IsGroupVisible));
			}
		}

		public ObservableCollection<ButtonModel> ButtonList
		{
			get { return buttonList; }
			set
			{
				buttonList = value ?? new ObservableCollection<ButtonModel>();
				OnPropertyChanged(nameof(ButtonList));
			}
		}

		/// <summary>
		/// Hides the Hypershift function in every button's function list (used while the Hypershift layer is edited): it
		/// is no longer offered, but stays in the list, where the reload finds it on the button that holds the layer.
		/// </summary>
		public static void HideFunction(ObservableCollection<ButtonGroup> groups)
		{
			if (groups == null)
			{
				return;
			}
			foreach (AssignmentFunctions function in groups.SelectMany(g => g.ButtonList).SelectMany(b => b.FunctionList).Where(f => f.FunctionKey == HypershiftFunctionKey))
			{
				function.IsHidden = true;
			}
		}
	}
}
