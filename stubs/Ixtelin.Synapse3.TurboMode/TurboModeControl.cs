// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.TurboMode.TurboModeControl (turbo on/off and turbo speed of a button assignment; its DataContext is a TurboModeModel).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Ixtelin.Synapse3.TurboMode
{
	public class TurboModeControl : UserControl
	{
		private readonly CheckBox chkEnableTurbo = new CheckBox();
		private readonly TextBox txtTurboSpeed = new TextBox();
		private readonly Slider singleTickSlider = new Slider();

		/// <summary>
		/// Lays out the named parts that pages look up with FindName (chkEnableTurbo, txtTurboSpeed, singleTickSlider)
		/// and binds them to the turbo model in DataContext (IsEnabled, TurboSpeed).
		/// </summary>
		public TurboModeControl()
		{
			NameScope.SetNameScope(this, new NameScope());
			RegisterName("chkEnableTurbo", chkEnableTurbo);
			RegisterName("txtTurboSpeed", txtTurboSpeed);
			RegisterName("singleTickSlider", singleTickSlider);

			chkEnableTurbo.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsEnabled") { Mode = BindingMode.TwoWay });
			txtTurboSpeed.SetBinding(TextBox.TextProperty, new Binding("TurboSpeed") { Mode = BindingMode.TwoWay });
			singleTickSlider.SetBinding(RangeBase.ValueProperty, new Binding("TurboSpeed") { Mode = BindingMode.TwoWay });

			StackPanel panel = new StackPanel();
			panel.Children.Add(chkEnableTurbo);
			panel.Children.Add(txtTurboSpeed);
			panel.Children.Add(singleTickSlider);
			Content = panel;
		}

		/// <summary>
		/// Whether the device's turbo mode is on (the performance setting the page hands on; the check box is the button's own turbo).
		/// </summary>
		public bool TurboEnabled { get; set; }

		/// <summary>
		/// Whether the user is typing in the turbo speed box.
		/// </summary>
		public bool IsTextBoxFocused()
		{
			return txtTurboSpeed.IsKeyboardFocusWithin;
		}
	}
}
