// Stand-in for the Synapse 3 host's button-assignment screens in Ixtelin.Synapse3.Common (DisableControl, HypershiftControl, MultiMedia, SwitchLighting, SwitchProfile, Windows8Charms, WindowsShortCuts, AssignMacro).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Ixtelin.Synapse3.ButtonAssignment;

namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// Screen of the Disable function.
	/// </summary>
	public class DisableControl : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the Hypershift function.
	/// </summary>
	public class HypershiftControl : UserControl, BtnAssignmentScreenInterface
	{
	}

	/// <summary>
	/// Screen of the multimedia functions (shows a MultimediaModel).
	/// </summary>
	public class MultiMedia : ListAssignmentScreen
	{
		public MultiMedia()
			: base("MultimediaFunctions", "SelectedFunction", "Function")
		{
		}
	}

	/// <summary>
	/// Screen of the lightpack switch (shows a SwitchLightingModel).
	/// </summary>
	public class SwitchLighting : ListAssignmentScreen
	{
		public SwitchLighting()
			: base("AllLightpacs", "SelectedLightpac", "Name")
		{
		}
	}

	/// <summary>
	/// Screen of the profile switch (shows a SwitchProfileModel): the profile selected in the list (the first one, until
	/// another is chosen) is the one the button switches to.
	/// </summary>
	public class SwitchProfile : ListAssignmentScreen
	{
		public SwitchProfile()
			: base("AllProfiles", "SelectedProfile", "Name")
		{
			DataContextChanged += (sender, e) =>
			{
				Model.SwitchProfileModel model = e.NewValue as Model.SwitchProfileModel;
				if (model != null && model.SelectedProfile != null && model.SelectedProfileAction == InterDevice_ProfileNavigationAssignment.None)
				{
					model.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.ActiveProfileList;
				}
			};
		}
	}

	/// <summary>
	/// Screen of the Windows 8 charms (shows a Windows8CharmsModel).
	/// </summary>
	public class Windows8Charms : ListAssignmentScreen
	{
		public Windows8Charms()
			: base("CharmsList", "SelectedCharm", "Name")
		{
		}
	}

	/// <summary>
	/// Screen of the Windows shortcuts (shows a WindowsShortcutsModel).
	/// </summary>
	public class WindowsShortCuts : ListAssignmentScreen
	{
		public WindowsShortCuts()
			: base("ShortcutsList", "SelectedShortcut", "Shourtcut")
		{
		}
	}

	/// <summary>
	/// Screen of the macro assignment (shows a MacrosConfigrationModel): the macros, then the playback options, then the repeat count.
	/// </summary>
	public class AssignMacro : ListAssignmentScreen
	{
		public AssignMacro()
			: base("AvailableMacros", "SelectedMacro", "Name")
		{
			ListBox options = new ListBox { DisplayMemberPath = "Option" };
			options.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("PlaybackOptions"));
			options.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedPlybackOption") { Mode = BindingMode.TwoWay, Converter = new ChoiceOnly() });
			TextBox repeatCount = new TextBox();
			repeatCount.SetBinding(TextBox.TextProperty, new Binding("RepeatCount") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
			UIElement macros = (UIElement)Content;
			Content = null;
			StackPanel panel = new StackPanel();
			panel.Children.Add(macros);
			panel.Children.Add(options);
			panel.Children.Add(repeatCount);
			Content = panel;
		}
	}
}
