// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.NewMouseSensitivityControl.NewMouseSensitivityControl (the sensitivity (DPI) stages of a mouse's performance page).
using System.Windows.Controls;
using Contract.PerfSettingsLib;

namespace Ixtelin.Synapse3.NewMouseSensitivityControl
{
	public class NewMouseSensitivityControl : UserControl
	{
		private readonly ListBox stagesList = new ListBox();
		private PerfSettingsDS loadedSettings;
		private PerfSettingsDS shownSettings;

		public NewMouseSensitivityControl()
		{
			stagesList.DisplayMemberPath = "Resolutionx";
			Content = stagesList;
		}

		/// <summary>
		/// Whether the settings shown were changed since they were loaded from the profile or the defaults.
		/// </summary>
		public bool SensitivityNeedsSaving
		{
			get { return shownSettings != null && shownSettings != loadedSettings; }
		}

		/// <summary>
		/// Shows the sensitivity stages of the settings held.
		/// </summary>
		public void InitializeComponent()
		{
			stagesList.ItemsSource = shownSettings?.SensitivityList;
		}

		/// <summary>
		/// Loads the device's default settings.
		/// </summary>
		public void SetDefaultPerformanceSettings(PerfSettingsDS perfSettings)
		{
			Load(perfSettings);
		}

		/// <summary>
		/// Loads the settings of the active (or ghost) profile.
		/// </summary>
		public void SetSensitivity(PerfSettingsDS perfSettings, bool isFromCurrentProfile)
		{
			Load(perfSettings);
		}

		/// <summary>
		/// Takes changed sensitivity settings: they need saving.
		/// </summary>
		public void SetSensitivityData(PerfSettingsDS perfSettings)
		{
			shownSettings = perfSettings;
			InitializeComponent();
		}

		private void Load(PerfSettingsDS perfSettings)
		{
			loadedSettings = perfSettings;
			shownSettings = perfSettings;
			InitializeComponent();
		}
	}
}
