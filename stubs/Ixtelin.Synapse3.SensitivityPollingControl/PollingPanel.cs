// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.SensitivityPollingControl.PollingPanel (the polling rate choice of a mouse's performance page).
using System.Collections.Generic;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.SensitivityPollingControl
{
	public class PollingPanel : UserControl
	{
		private readonly ComboBox pollingRates = new ComboBox();

		/// <summary>
		/// The polling rates of the device: shown text ("1000 Hz") and device value.
		/// </summary>
		public List<KeyValuePair<string, string>> _pollingTable = new List<KeyValuePair<string, string>>();

		public PollingPanel()
		{
			pollingRates.DisplayMemberPath = "Key";
			Content = pollingRates;
		}

		/// <summary>
		/// Index in _pollingTable of the device's current polling rate (-1: unknown).
		/// </summary>
		public int CurrentDeviceHwPerformancePollingRateIndex { get; set; } = -1;

		/// <summary>
		/// Fills the list with _pollingTable and selects the current polling rate.
		/// </summary>
		public void LoadPollingRateList()
		{
			pollingRates.ItemsSource = new List<KeyValuePair<string, string>>(_pollingTable);
			pollingRates.SelectedIndex = CurrentDeviceHwPerformancePollingRateIndex < _pollingTable.Count ? CurrentDeviceHwPerformancePollingRateIndex : -1;
		}
	}
}
