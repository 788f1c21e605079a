// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.Unity.UnityRegistration (registers the host's shared views in a plug-in's container).
using Ixtelin.Synapse3.CalibrationControl.Orca5;
using Unity;

namespace Ixtelin.Synapse3.Common.Unity
{
	public class UnityRegistration
	{
		private readonly IUnityContainer container;

		public UnityRegistration(IUnityContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// Registers the host's types that plug-ins resolve from their container.
		/// </summary>
		public void RegisterContainer()
		{
			container.RegisterType<Orca5CalibrationView>();
		}
	}
}
