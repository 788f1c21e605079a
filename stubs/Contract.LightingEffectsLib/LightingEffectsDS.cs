// Stand-in for the Synapse service's Contract.LightingEffectsLib.LightingEffectsDS (the lighting data of a light zone, passed to the lighting views).
namespace Contract.LightingEffectsLib
{
	public class LightingEffectsDS
	{
	}
}
