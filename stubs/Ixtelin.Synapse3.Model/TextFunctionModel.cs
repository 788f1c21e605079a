// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.TextFunctionModel (a button that types a text).
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class TextFunctionModel : ObservableObjectModel, IBaseModel
	{
		private string textValue = string.Empty;

		public string TextValue
		{
			get { return textValue; }
			set
			{
				textValue = value;
				OnPropertyChanged(nameof(TextValue));
			}
		}

		public bool Compare(IBaseModel other)
		{
			TextFunctionModel model = other as TextFunctionModel;
			return model != null && (model.TextValue ?? string.Empty) == (TextValue ?? string.Empty);
		}

		public IBaseModel Copy()
		{
			return new TextFunctionModel { textValue = textValue };
		}

		/// <summary>
		/// The text is the user's own: nothing to translate.
		/// </summary>
		public void UpdateTranslations()
		{
		}
	}
}
