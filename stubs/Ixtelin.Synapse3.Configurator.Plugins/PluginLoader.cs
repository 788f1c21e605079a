// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Configurator.Plugins.PluginLoader (finds the configurator plug-in that assigns a device's buttons).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
	public static class PluginLoader
	{
		/// <summary>
		/// Finds a configurator plug-in for the device among the loaded assemblies (null if there is none)
		/// and returns it with its settings list, which starts empty. The stand-in cannot ask a plug-in
		/// which devices it serves, so the first one found serves every device.
		/// </summary>
		public static Tuple<List<ConfiguratorPluginSettings>, IConfiguratorPlugin> AssignButtons(string vendorId, string productId)
		{
			IConfiguratorPlugin plugin = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type pluginType = LoadableTypes(assembly).FirstOrDefault(t => typeof(IConfiguratorPlugin).IsAssignableFrom(t)
					&& t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
				if (pluginType != null)
				{
					plugin = (IConfiguratorPlugin)Activator.CreateInstance(pluginType);
					break;
				}
			}
			return Tuple.Create(new List<ConfiguratorPluginSettings>(), plugin);
		}

		private static IEnumerable<Type> LoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				return ex.Types.Where(t => t != null);
			}
		}
	}
}
