// Stand-in for the Synapse 3 host's sensitivity values edited on the sensitivity screens (X and Y DPI, together or apart).
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ButtonAssignment
{
	public class MouseDPIModel : ObservableObjectModel
	{
		private int x = 400;
		private int y = 400;
		private bool isXYSensitivity;
		private SensitivityStage stage;

		public int X
		{
			get { return x; }
			set
			{
				x = value;
				if (stage != null)
				{
					stage.XValue = value;
				}
				OnPropertyChanged(nameof(X));
			}
		}

		public int Y
		{
			get { return y; }
			set
			{
				y = value;
				if (stage != null)
				{
					stage.YValue = value;
				}
				OnPropertyChanged(nameof(Y));
			}
		}

		/// <summary>
		/// Whether X and Y are set apart.
		/// </summary>
		public bool IsXYSensitivity
		{
			get { return isXYSensitivity; }
			set
			{
				isXYSensitivity = value;
				if (stage != null)
				{
					stage.IsXYSensitivityEnabled = value;
				}
				OnPropertyChanged(nameof(IsXYSensitivity));
			}
		}

		/// <summary>
		/// Shows the values of a sensitivity stage and writes the edits back to it (null: keep the values, write nowhere).
		/// </summary>
		public void Attach(SensitivityStage sensitivityStage)
		{
			stage = null;
			if (sensitivityStage != null)
			{
				X = sensitivityStage.XValue;
				Y = sensitivityStage.YValue;
				IsXYSensitivity = sensitivityStage.IsXYSensitivityEnabled;
			}
			stage = sensitivityStage;
		}
	}
}
