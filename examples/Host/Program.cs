using System;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Darlene.UI;
using Ixtelin.Synapse3.CalibrationControl.Orca5;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Darlene.Host
{
	/// <summary>
	/// Does the host app's part: the app's texts are its resources, a Darlene mouse is the current device, a keyboard
	/// is plugged in beside it, the plug-in is created and started, and its view is shown in the app's main window; the plug-in's calibrate
	/// button opens the app's calibration mode.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application app = new Application();
			foreach (var text in ApplicationSetting.GetApplicationSettingInstance().OthersDictionary)
			{
				app.Resources[text.Key] = text.Value;
			}

			DeviceInfo darlene = new DeviceInfo { Handle = 1, Name = "Ixtelin Darlene" };
			ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Add(darlene);
			ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = darlene;
			//A second device is plugged in, which a Darlene button can act on (INTER-DEVICE)
			ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Add(new DeviceInfo { Handle = 2, Name = "Ixtelin Keyboard", Product_ID = 2 });

			//The user's macros and lightpac, made in the app's macro and lighting modules, are in the service
			using (MacroClient macroClient = new MacroClient())
			using (Contract.LightingEffectsLib.LightingEffectsClient effectsClient = new Contract.LightingEffectsLib.LightingEffectsClient())
			{
				macroClient.Add(new Contract.MacroLib.Macro { Guid = Guid.NewGuid(), Name = "Macro 1" });
				macroClient.Add(new Contract.MacroLib.Macro { Guid = Guid.NewGuid(), Name = "Macro 2" });
				Contract.LightingEffectsLib.LightingEffects lightPac = new Contract.LightingEffectsLib.LightingEffects { Guid = Guid.NewGuid(), Name = "Spectrum Cycling" };
				effectsClient.Add(lightPac);
				effectsClient.SetActiveLightPacSync(lightPac.Guid);
			}

			//The plug-in starts once the app runs: its background loaders report back on the app's thread
			app.Startup += (sender, e) =>
			{
				MainWindow window = new MainWindow { Title = "Ixtelin Synapse 3", Width = 1280, Height = 800, MinWidth = 640, MinHeight = 400 };
				app.MainWindow = window;
				//The plug-in's CALIBRATE button starts the app's calibration mode: the calibration view in a dialog over the main window, until it is closed
				MainControl.CalibrationModeLaunch = () => new Window { Owner = window, Title = "Calibration mode - " + darlene.Name, Content = new Orca5CalibrationView(), Width = 640, Height = 400, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();

				//The app opens the module the plug-in asks for: this host names it in its title
				((Ixtelin.Synapse3.ViewModel.TabMenuVM)window.DynamicTabMenuItem.DataContext).PropertyChanged += (menuSender, menuArgs) =>
					window.Title = "Ixtelin Synapse 3 - " + ((Ixtelin.Synapse3.ViewModel.TabMenuVM)menuSender).CurentPlugin.Name;

				RzDarleneUI plugin = new RzDarleneUI { GetSetPluginModel = new PluginModel { Name = darlene.Name } };
				plugin.OnPluginStart();
				((ContentControl)window.FindName("pluginContent")).Content = plugin.GetUiContent();
				window.Closed += (closedSender, closedArgs) => plugin.OnPluginStop();
				window.Show();
			};
			app.Run();
		}
	}
}
