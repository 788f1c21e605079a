// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Configurator.Plugins.PluginBase (base class of a device plug-in that the host creates and shows).
using System.Windows.Controls;
using Ixtelin.Synapse3.Common;
using Unity;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
	public abstract class PluginBase
	{
		/// <summary>
		/// Creates the plug-in's container and lets the plug-in register its types in it,
		/// before the derived constructor runs (it resolves what it registered).
		/// </summary>
		protected PluginBase()
		{
			Container = new UnityContainer();
			RegisterContainer();
		}

		/// <summary>
		/// The plug-in's own IoC container.
		/// </summary>
		public IUnityContainer Container { get; private set; }

		/// <summary>
		/// The host's description of this plug-in (set by the host before it asks for the view).
		/// </summary>
		public PluginModel GetSetPluginModel { get; set; }

		/// <summary>
		/// Registers the plug-in's types in Container.
		/// </summary>
		public virtual void RegisterContainer()
		{
		}

		/// <summary>
		/// The view the host shows for the plug-in.
		/// </summary>
		public abstract UserControl GetUiContent();

		/// <summary>
		/// The plug-in's customize view, if it has one.
		/// </summary>
		public virtual ICustomizeView GetCustomizeView()
		{
			return null;
		}

		public virtual void OnPluginStart()
		{
		}

		public virtual void OnPluginStop()
		{
		}

		public virtual void OnPluginStateChanged(bool isMaximized, TabControl objtab)
		{
		}
	}
}
