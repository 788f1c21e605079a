// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.InterDevice (the inter-device assignment screen).
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.Common
{
	public class InterDevice : UserControl, BtnAssignmentScreenInterface
	{
		private readonly MouseDPIModel mouseDpiModel = new MouseDPIModel();

		public InterDevice()
		{
			DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// The sensitivity values (X, Y) the screen edits for an inter-device sensitivity assignment.
		/// </summary>
		public MouseDPIModel GetMouseDPIModel
		{
			get { return mouseDpiModel; }
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			InterdeviceModel model = e.NewValue as InterdeviceModel;
			mouseDpiModel.Attach(model == null || model.ObjSensitivityModel == null ? null : model.ObjSensitivityModel.Stage);
		}
	}
}
