// Stand-in for the Synapse service's Contract.MappingsLib.Mapping (what one button does, on the normal or the Hypershift layer).
using System.Windows.Media;
using Contract.Common;
using Contract.LightingEffectsLib;

namespace Contract.MappingsLib
{
	public class Mapping
	{
		public Mapping()
		{
		}

		/// <summary>
		/// Makes a deep copy of the mapping (a new, empty mapping when there is none).
		/// </summary>
		public Mapping(Mapping source)
		{
			if (source != null)
			{
				ServiceStore.CopyInto(source, this);
			}
		}

		/// <summary>
		/// Name of the mouse input the mapping is for (empty when it is a device key input).
		/// </summary>
		public string MouseInput { get; set; } = string.Empty;

		/// <summary>
		/// Name of the device key input the mapping is for (empty when it is a mouse input).
		/// </summary>
		public string DKMInput { get; set; } = string.Empty;

		public InputType InputType { get; set; }

		public MappingButton Button { get; set; } = new MappingButton();

		public bool IsDefault { get; set; }

		public bool IsHyperShift { get; set; }

		public MappingGroup MappingGroup { get; set; }

		public KeyGroup KeyGroup { get; set; } = new KeyGroup();

		public MouseGroup MouseGroup { get; set; } = new MouseGroup();

		public MacroGroup MacroGroup { get; set; } = new MacroGroup();

		public LaunchGroup LaunchGroup { get; set; } = new LaunchGroup();

		public MultimediaGroup MultimediaGroup { get; set; } = new MultimediaGroup();

		public SensitivityGroup SensitivityGroup { get; set; } = new SensitivityGroup();

		public TextBlockGroup TextBlockGroup { get; set; } = new TextBlockGroup();

		public Windows8CharmsGroup Windows8CharmsGroup { get; set; } = new Windows8CharmsGroup();

		public WindowsShortcutGroup WindowsShortcutGroup { get; set; } = new WindowsShortcutGroup();

		public ProfileNavigationGroup ProfileNavigationGroup { get; set; } = new ProfileNavigationGroup();

		public InterDeviceGroup InterDeviceGroup { get; set; } = new InterDeviceGroup();

		public Profile ProfileGroup { get; set; } = new Profile();

		public LightingEffects LightpacGroup { get; set; } = new LightingEffects();

		public ButtonFunctionalityMap ButtonFunctionalityMap { get; set; } = new ButtonFunctionalityMap();

		/// <summary>
		/// Returns a model of the button this mapping belongs to (named after its input), showing the mapping with the given pictures.
		/// </summary>
		public Ixtelin.Synapse3.Model.ButtonModel ToButtonModel(byte[] buttonImage, ImageSource profileImage)
		{
			Ixtelin.Synapse3.Model.ButtonModel button = new Ixtelin.Synapse3.Model.ButtonModel();
			button.ButtonKey = string.IsNullOrEmpty(MouseInput) ? DKMInput ?? string.Empty : MouseInput;
			return button.ToButtonModel(this, buttonImage, profileImage);
		}
	}
}
