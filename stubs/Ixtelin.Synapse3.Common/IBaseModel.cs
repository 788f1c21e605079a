// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.IBaseModel (the model behind a button-assignment screen).
namespace Ixtelin.Synapse3.Common
{
	public interface IBaseModel
	{
		/// <summary>
		/// Whether the other model holds the same assignment (same kind and same values).
		/// </summary>
		bool Compare(IBaseModel other);

		/// <summary>
		/// Sets the texts of the model again in the current language.
		/// </summary>
		void UpdateTranslations();
	}
}
