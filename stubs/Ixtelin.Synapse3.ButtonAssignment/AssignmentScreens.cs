// Stand-in for the Synapse 3 host's button-assignment screens in Ixtelin.Synapse3.ButtonAssignment (DefaultButtonAssignment, KeyboardFunction, MouseFunction, SensitivityType).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ButtonAssignment
{
	/// <summary>
	/// Screen of the Default function (shows a DefaultModel).
	/// </summary>
	public class DefaultButtonAssignment : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the keyboard function: a panel whose "txtKeyCode" text shows the recorded key.
	/// </summary>
	public class KeyboardFunction : UserControl, BtnAssignmentScreenInterface
	{
		private readonly TextBlock keyCode = new TextBlock { Name = "txtKeyCode", Focusable = true };

		/// <summary>
		/// The key text is the key of the KeyboardFunctionModel shown (its DataContext): a recorded key becomes its RebindKeyTo.
		/// </summary>
		public KeyboardFunction()
		{
			keyCode.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("RebindKeyTo") { Mode = System.Windows.Data.BindingMode.TwoWay });
			StackPanel panel = new StackPanel();
			NameScope.SetNameScope(panel, new NameScope());
			panel.Children.Add(keyCode);
			panel.RegisterName(keyCode.Name, keyCode);
			Content = panel;
		}

		/// <summary>
		/// Gives the keyboard focus to the key text, so that the next key pressed is recorded.
		/// </summary>
		public void SetFocus()
		{
			Keyboard.Focus(keyCode);
		}
	}

	/// <summary>
	/// Screen of the mouse functions (shows a MouseFunctionModel).
	/// </summary>
	public class MouseFunction : ListAssignmentScreen
	{
		public MouseFunction()
			: base("Functions", "SelectedFunction", "Function")
		{
		}
	}

	/// <summary>
	/// Screen of the sensitivity functions (shows a SensitivityModel).
	/// </summary>
	public class SensitivityType : ListAssignmentScreen
	{
		private readonly MouseDPIModel mouseDpiModel = new MouseDPIModel();

		public SensitivityType()
			: base("SensitivityTypes", "SelectedType", "Type")
		{
			DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// The sensitivity values (X, Y) the screen edits.
		/// </summary>
		public MouseDPIModel GetMouseDPIModel
		{
			get { return mouseDpiModel; }
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			SensitivityModel model = e.NewValue as SensitivityModel;
			mouseDpiModel.Attach(model == null ? null : model.Stage);
		}
	}
}
