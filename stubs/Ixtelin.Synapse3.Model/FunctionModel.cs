// Stand-in for the Synapse 3 host's function shown for a button in the button list (its text, whether it is a macro, whether it is chosen).
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class FunctionModel : ObservableObjectModel
	{
		private readonly MappingGroup group;
		private string displayText = string.Empty;
		private bool isSelected;

		/// <summary>
		/// group: the service's kind of the function.
		/// </summary>
		public FunctionModel(MappingGroup group)
		{
			this.group = group;
		}

		public string DisplayText
		{
			get { return displayText; }
			set
			{
				displayText = value;
				OnPropertyChanged(nameof(DisplayText));
			}
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		/// <summary>
		/// Whether the function runs a macro.
		/// </summary>
		public bool IsMacro()
		{
			return group == MappingGroup.MACRO || group == MappingGroup.MacroTrigger;
		}
	}
}
