// Stand-in helper of the Synapse 3 host's models: the text of a resource key, or of an assignment name, in the current language.
using System;
using System.Windows;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	internal static class Localized
	{
		/// <summary>
		/// The resource's text, or the key in words ('_' as spaces) when the app holds no such resource.
		/// </summary>
		public static string Text(string key)
		{
			string text = Application.Current == null ? null : Application.Current.TryFindResource(key) as string;
			return string.IsNullOrEmpty(text) ? key.Replace('_', ' ') : text;
		}

		/// <summary>
		/// The text of the assignment of this name when TEnum has one, else the resource's text.
		/// </summary>
		public static string Text<TEnum>(string key) where TEnum : struct
		{
			TEnum value;
			if (Enum.TryParse(key, out value))
			{
				return ((Enum)(object)value).GetLocalizedValue();
			}
			return Text(key);
		}
	}
}
