// Stand-in for the Synapse 3 host app's main window: the device tab menu, the host's profile box, the plug-in's content host and the other named parts a plug-in looks up in it.
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.ViewModel;

namespace Ixtelin.Synapse3.Common
{
	public class MainWindow : Window
	{
		public MainWindow()
		{
			NameScope.SetNameScope(this, new NameScope());
			DynamicTabMenuItem = new TabMenu { Name = "MainTabMenu", DataContext = new TabMenuVM() };
			DockPanel root = new DockPanel();
			foreach (FrameworkElement part in new FrameworkElement[]
			{
				DynamicTabMenuItem,
				new ComboBox { Name = "cmbProfile", Visibility = Visibility.Collapsed },
				new TextBox { Name = "txtEditProfile", Visibility = Visibility.Collapsed },
				new Border { Name = "profilesOverlayBorder", Visibility = Visibility.Collapsed },
				new Grid { Name = "bottomProductCover" },
				new ContentControl { Name = "pluginContent" }
			})
			{
				DockPanel.SetDock(part, Dock.Top);
				RegisterName(part.Name, part);
				root.Children.Add(part);
			}
			Content = root;
		}

		/// <summary>
		/// The device tab menu of the app (named MainTabMenu).
		/// </summary>
		public TabMenu DynamicTabMenuItem { get; private set; }
	}
}
