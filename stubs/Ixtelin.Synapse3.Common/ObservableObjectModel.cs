// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.ObservableObjectModel (base of the models that notify property changes).
using System.ComponentModel;

namespace Ixtelin.Synapse3.Common
{
	public abstract class ObservableObjectModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged for the named property.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
