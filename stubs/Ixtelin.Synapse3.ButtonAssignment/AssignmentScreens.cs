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
	/// Screen of the mouse functions (shows a MouseFunctionModel). The scroll mode switch and the repeat scrolls, which
	/// the plug-in stores as no function, and "Mod", before which it inserts the switch, stay in the list but are not offered.
	/// </summary>
	public class MouseFunction : ListAssignmentScreen
	{
		public MouseFunction()
			: base("Functions", "SelectedFunction", "Function")
		{
			Style itemStyle = new Style(typeof(ListBoxItem));
			foreach (string key in new[] { "Mod", "ScrollModeSwitch", "RepeatScrollUp", "RepeatScrollDown", "RepeatScrollLeft", "RepeatScrollRight" })
			{
				DataTrigger notOffered = new DataTrigger { Binding = new System.Windows.Data.Binding("Key"), Value = key };
				notOffered.Setters.Add(new Setter(VisibilityProperty, Visibility.Collapsed));
				itemStyle.Triggers.Add(notOffered);
			}
			((ListBox)Content).ItemContainerStyle = itemStyle;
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
