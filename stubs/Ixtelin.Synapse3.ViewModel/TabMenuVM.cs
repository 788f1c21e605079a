// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ViewModel.TabMenuVM (the view model of the host's tab menu: the plug-in it shows).
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ViewModel
{
	public class TabMenuVM : ObservableObjectModel
	{
		private PluginModel curentPlugin;

		/// <summary>
		/// The plug-in or module the menu shows; setting it opens it.
		/// </summary>
		public PluginModel CurentPlugin
		{
			get { return curentPlugin; }
			set
			{
				curentPlugin = value;
				OnPropertyChanged(nameof(CurentPlugin));
			}
		}
	}
}
