// Stand-in for the Synapse 3 host's KeyHelper (the text of the device input that a mapping belongs to).
using System;

namespace Ixtelin.Synapse3.Common
{
	public class KeyHelper : IDisposable
	{
		/// <summary>
		/// Returns the name of the input the mapping is for: its mouse input, else its device key input.
		/// </summary>
		public string GetKeyText(Contract.MappingsLib.Mapping mapping)
		{
			if (mapping == null)
			{
				return string.Empty;
			}
			return string.IsNullOrEmpty(mapping.MouseInput) ? mapping.DKMInput ?? string.Empty : mapping.MouseInput;
		}

		public void Dispose()
		{
		}
	}
}
