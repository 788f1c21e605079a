// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.HypershiftModel (a button that holds the Hypershift layer).
namespace Ixtelin.Synapse3.Common
{
	public class HypershiftModel : ObservableObjectModel, IBaseModel
	{
		/// <summary>
		/// The Hypershift assignment has no values: any other HypershiftModel is the same assignment.
		/// </summary>
		public bool Compare(IBaseModel other)
		{
			return other is HypershiftModel;
		}

		public IBaseModel Copy()
		{
			return new HypershiftModel();
		}

		public void UpdateTranslations()
		{
		}
	}
}
