/*
 * Wraps a MainControl panel as a configurator plugin. A constructor resolves the panel from the
 * Unity container, GetUiContent hands it the plugin model, OnPluginStart initializes it and
 * OnPluginStop releases it. The parameterless constructor resolves the "ConfiguratorForDevice"
 * name that RegisterContainer registers.
 */
using Ixtelin.Synapse3.Configurator.Plugins;
using Unity;
using Unity.Resolution;

namespace Ixtelin.Darlene.UI
{
    //Initialize the plugin, register the plugin and change the plugin state while close
    public class RzDarleneUI : PluginBase
    {
        public RzDarleneUI()
        {
            _Panel = Container.Resolve<MainControl>("ConfiguratorForDevice");
        }

        public RzDarleneUI(string forMacro)
        {
            // Instead of the named registration, the given string is passed to MainControl's
            // constructor parameter named forMacro.
            _Panel = Container.Resolve<MainControl>(new ParameterOverride("forMacro", forMacro));
        }

        public override System.Windows.Controls.UserControl GetUiContent()
        {
            // The model is assigned on every call, so the returned panel carries the plugin's
            // current model.
            _Panel.PluginModelObject = GetSetPluginModel;
            return _Panel;
        }

        public override Ixtelin.Synapse3.Common.ICustomizeView GetCustomizeView()
        {
            // After OnPluginStop clears the panel, this returns null.
            if (_Panel != null)
                return _Panel.GetCustomizeView;
            return null;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            // The panel is initialized only after the base start logic has run.
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
            _Panel = null; //cleanup references to heavy objects
            base.OnPluginStop();
        }

        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }

        public override void OnPluginStateChanged(bool isMaximized, System.Windows.Controls.TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }

        public override void RegisterContainer()
        {
            // Shared registrations are applied first. Then MainControl is registered under the
            // name the parameterless constructor resolves, with the container itself as its
            // constructor argument.
            Container.Resolve<Synapse3.Common.Unity.UnityRegistration>().RegisterContainer();
            Container.RegisterType<MainControl>("ConfiguratorForDevice", new Unity.Injection.InjectionConstructor(Container));
        }

        private MainControl _Panel;
    }
}
