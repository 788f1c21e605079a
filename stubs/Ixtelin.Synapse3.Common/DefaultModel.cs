// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.DefaultModel (a button left at its default function).
using System.Windows;

namespace Ixtelin.Synapse3.Common
{
	public class DefaultModel : ObservableObjectModel, IBaseModel
	{
		private string defaultKey = string.Empty;
		private string defaultKeyName = string.Empty;

		/// <summary>
		/// The text of the button's default function.
		/// </summary>
		public string DefaultKey
		{
			get { return defaultKey; }
			set
			{
				defaultKey = value;
				OnPropertyChanged(nameof(DefaultKey));
			}
		}

		public bool Compare(IBaseModel other)
		{
			DefaultModel model = other as DefaultModel;
			return model != null && model.DefaultKey == DefaultKey;
		}

		public IBaseModel Copy()
		{
			return new DefaultModel { defaultKey = defaultKey, defaultKeyName = defaultKeyName };
		}

		/// <summary>
		/// The default text comes from the button's action name: nothing to translate until one is given.
		/// </summary>
		public void UpdateTranslations()
		{
			if (defaultKeyName.Length > 0)
			{
				UpdateTranslations(defaultKeyName);
			}
		}

		/// <summary>
		/// Sets DefaultKey to the text of the button's action name (its resource in the current language, else the name).
		/// </summary>
		public void UpdateTranslations(string buttonActionName)
		{
			defaultKeyName = buttonActionName ?? string.Empty;
			string text = Application.Current == null ? null : Application.Current.TryFindResource(defaultKeyName) as string;
			DefaultKey = string.IsNullOrEmpty(text) ? defaultKeyName : text;
		}
	}
}
