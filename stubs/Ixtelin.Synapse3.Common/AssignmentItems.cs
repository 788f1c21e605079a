// Stand-in for the Synapse 3 host's list items of the assignment screens in Ixtelin.Synapse3.Common (a function of the function list, an inter-device option, a macro playback option).
namespace Ixtelin.Synapse3.Common
{
	/// <summary>
	/// A function of a button's function list (Default, Keyboard Function, Mouse Function...).
	/// </summary>
	public class AssignmentFunctions
	{
		/// <summary>
		/// Language-independent key of the function (e.g. "DEFAULT FUNCTION", "SENSITIVITY").
		/// </summary>
		public string FunctionKey { get; set; }

		/// <summary>
		/// Text of the function as the list shows it.
		/// </summary>
		public string FunctionName { get; set; }

		public bool IsSelected { get; set; }

		/// <summary>
		/// Whether the function is kept in the button's list but not offered (ButtonGroup.HideFunction).
		/// </summary>
		public bool IsHidden { get; set; }
	}

	/// <summary>
	/// The option chosen for an inter-device assignment (its text, e.g. the INTERDEVICE_OPTION_SENSITIVITY resource); two
	/// options with the same text are the same option.
	/// </summary>
	public class InterdeviceOptions
	{
		public string Option { get; set; }

		public override bool Equals(object obj)
		{
			InterdeviceOptions other = obj as InterdeviceOptions;
			return other != null && other.Option == Option;
		}

		public override int GetHashCode()
		{
			return Option == null ? 0 : Option.GetHashCode();
		}
	}

	/// <summary>
	/// A macro playback option: its id (the service's MacroPlaybackOption value) and its text.
	/// </summary>
	public class PlaybackOption
	{
		public int Id { get; set; }

		public string Option { get; set; }
	}
}
