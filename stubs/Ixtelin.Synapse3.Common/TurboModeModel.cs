// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.TurboModeModel (the turbo setting of a button: on or off and its speed).
namespace Ixtelin.Synapse3.Common
{
	public class TurboModeModel : ObservableObjectModel
	{
		private bool isEnabled;
		private int turboSpeed;

		public bool IsEnabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				OnPropertyChanged(nameof(IsEnabled));
			}
		}

		/// <summary>
		/// Presses per second while turbo is on.
		/// </summary>
		public int TurboSpeed
		{
			get { return turboSpeed; }
			set
			{
				turboSpeed = value;
				OnPropertyChanged(nameof(TurboSpeed));
			}
		}
	}
}
