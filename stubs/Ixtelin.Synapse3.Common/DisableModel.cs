// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.DisableModel (a button whose function is disabled).
namespace Ixtelin.Synapse3.Common
{
	public class DisableModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// A disabled button has no values: any other DisableModel is the same assignment.
		/// </summary>
		public bool Compare(IBaseModel other)
		{
			return other is DisableModel;
		}

		public IBaseModel Copy()
		{
			return new DisableModel();
		}

		public void UpdateTranslations()
		{
		}
	}
}
