// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ProfileControl.ProfileDetails (the profile drop-down of a plug-in page: shows, switches, adds, deletes and renames the profile).
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ProfileControl
{
	/// <summary>
	/// Shows the profiles of the page's view model (its DataContext: GetProfileList, and GetDarlene.SelectedProfile
	/// as the selected one, each shown by its ProfileNameLocal). A switch, add or delete chosen by the user is first
	/// offered to InvokeProfileActions; the name typed in the edit box renames the selected profile on the device.
	/// Adding and deleting go through the service, whose events tell the page.
	/// </summary>
	public class ProfileDetails : UserControl
	{
		private const string ProfileNamePath = "ProfileNameLocal";
		private readonly Image profileImage = new Image();
		private readonly ComboBox cmbProfile = new ComboBox();
		private readonly TextBox txtEditProfile = new TextBox();
		private readonly Button btnAddProfile = new Button { Content = "Add profile" };
		private readonly Button btnDeleteProfile = new Button { Content = "Delete profile" };
		private bool isSelecting;

		public ProfileDetails()
		{
			StackPanel panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;
			panel.Children.Add(profileImage);
			panel.Children.Add(cmbProfile);
			panel.Children.Add(txtEditProfile);
			panel.Children.Add(btnAddProfile);
			panel.Children.Add(btnDeleteProfile);
			Content = panel;

			cmbProfile.DisplayMemberPath = ProfileNamePath;
			cmbProfile.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("GetProfileList"));
			cmbProfile.SetBinding(Selector.SelectedItemProperty, new Binding("GetDarlene.SelectedProfile") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit });
			cmbProfile.SelectionChanged += CmbProfile_SelectionChanged;
			txtEditProfile.KeyDown += TxtEditProfile_KeyDown;
			btnAddProfile.Click += BtnAddProfile_Click;
			btnDeleteProfile.Click += BtnDeleteProfile_Click;
		}

		/// <summary>
		/// Asked before the user switches to another profile in the drop-down, adds or deletes one; a handler returns true to cancel.
		/// </summary>
		public event Func<bool> InvokeProfileActions;

		/// <summary>
		/// Raised when the user renamed a profile, so that the page reloads the profiles.
		/// </summary>
		public event Action ReloadProfiles;

		/// <summary>
		/// The page (tab name) the control sits on.
		/// </summary>
		public string CurrentPage { get; set; }

		public global::Contract.Common.Profile CurrentProfile { get; set; }

		/// <summary>
		/// Index of the profile on the device.
		/// </summary>
		public uint Index { get; set; }

		public ImageSource ProfileImageSource
		{
			get { return profileImage.Source; }
			set { profileImage.Source = value; }
		}

		/// <summary>
		/// The profile name shown in the edit box.
		/// </summary>
		public string ProfileName
		{
			get { return txtEditProfile.Text; }
			set { txtEditProfile.Text = value; }
		}

		/// <summary>
		/// Index of the profile shown as selected (-1: none).
		/// </summary>
		public int SelectedIndex
		{
			get { return cmbProfile.SelectedIndex; }
			set { Show(() => cmbProfile.SelectedIndex = value < cmbProfile.Items.Count ? value : -1); }
		}

		public int SelectedProfileIndex
		{
			get { return SelectedIndex; }
			set { SelectedIndex = value; }
		}

		/// <summary>
		/// Shows the profile with this name as the selected one.
		/// </summary>
		public void SetProfile(string profileName)
		{
			Show(() => cmbProfile.SelectedItem = cmbProfile.Items.Cast<object>().FirstOrDefault(p => NameOf(p) == profileName));
			ProfileName = profileName;
		}

		public bool IsEditProfileInFocus()
		{
			return txtEditProfile.IsKeyboardFocusWithin;
		}

		public bool IsProfileWindowFocused()
		{
			return cmbProfile.IsDropDownOpen || IsKeyboardFocusWithin;
		}

		/// <summary>
		/// Ends the editing of the profile name (takes the keyboard focus off the edit box).
		/// </summary>
		public void LostProfileEditFocus()
		{
			if (IsEditProfileInFocus())
			{
				Keyboard.ClearFocus();
			}
		}

		private void Show(Action select)
		{
			isSelecting = true;
			select();
			isSelecting = false;
		}

		private static string NameOf(object profile)
		{
			return profile.GetType().GetProperty(ProfileNamePath)?.GetValue(profile) as string;
		}

		/// <summary>
		/// A switch is the user's when the drop-down shows another profile than the page's selected one
		/// (the page's own changes come in through the binding and show that one).
		/// </summary>
		private void CmbProfile_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			BindingExpression selected = cmbProfile.GetBindingExpression(Selector.SelectedItemProperty);
			object pageSelected = selected?.ResolvedSource?.GetType().GetProperty(selected.ResolvedSourcePropertyName)?.GetValue(selected.ResolvedSource);
			if (isSelecting || cmbProfile.SelectedItem == null || cmbProfile.SelectedItem == pageSelected)
			{
				return;
			}
			if (InvokeProfileActions != null && InvokeProfileActions())
			{
				Show(() => cmbProfile.SelectedItem = pageSelected);
				return;
			}
			ProfileName = NameOf(cmbProfile.SelectedItem);
			selected?.UpdateSource();
		}

		private global::Contract.Common.Profile SelectedDeviceProfile()
		{
			return cmbProfile.SelectedItem?.GetType().GetProperty("DeviceProfile")?.GetValue(cmbProfile.SelectedItem) as global::Contract.Common.Profile;
		}

		/// <summary>
		/// Adds a profile to the current device: the service names it, gives it the factory mappings and makes it active.
		/// </summary>
		private void BtnAddProfile_Click(object sender, RoutedEventArgs e)
		{
			if (InvokeProfileActions != null && InvokeProfileActions())
			{
				return;
			}
			using (ProfileControllerClient client = new ProfileControllerClient())
			{
				client.Set(new global::Contract.Common.Profile { Device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.ConvertDevice() });
			}
		}

		/// <summary>
		/// Deletes the selected profile from the device (the service keeps a device's only profile and makes another one active).
		/// </summary>
		private void BtnDeleteProfile_Click(object sender, RoutedEventArgs e)
		{
			global::Contract.Common.Profile profile = SelectedDeviceProfile();
			if (profile == null || (InvokeProfileActions != null && InvokeProfileActions()))
			{
				return;
			}
			using (ProfileControllerClient client = new ProfileControllerClient())
			{
				client.Delete(profile);
			}
		}

		private void TxtEditProfile_KeyDown(object sender, KeyEventArgs e)
		{
			global::Contract.Common.Profile profile = SelectedDeviceProfile();
			if (e.Key != Key.Enter || profile == null || string.IsNullOrWhiteSpace(ProfileName) || ProfileName == profile.Name)
			{
				return;
			}
			profile.Name = ProfileName;
			using (ProfileControllerClient client = new ProfileControllerClient())
			{
				client.Set(profile);
			}
			ReloadProfiles?.Invoke();
		}
	}
}
