// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.ProfileControl.ProfileDetails (the profile drop-down of a plug-in page: shows and switches the profile).
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixtelin.Synapse3.ProfileControl
{
	public class ProfileDetails : UserControl
	{
		private readonly Image profileImage = new Image();
		private readonly ComboBox cmbProfile = new ComboBox();
		private readonly TextBox txtEditProfile = new TextBox();
		private int selectedIndex = -1;
		private bool isSelecting;

		public ProfileDetails()
		{
			StackPanel panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;
			panel.Children.Add(profileImage);
			panel.Children.Add(cmbProfile);
			panel.Children.Add(txtEditProfile);
			Content = panel;

			cmbProfile.SelectionChanged += CmbProfile_SelectionChanged;
		}

		/// <summary>
		/// Asked before the user switches to another profile in the drop-down; a handler returns true to cancel the switch.
		/// </summary>
		public event Func<bool> InvokeProfileActions;

		/// <summary>
		/// Raised when the profiles changed, so that the page reloads them (the stand-in changes no profiles, so it does not raise it).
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
		/// Index of the selected profile (-1: none). The drop-down shows it when it holds that many profiles.
		/// </summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				selectedIndex = value;
				isSelecting = true;
				cmbProfile.SelectedIndex = value < cmbProfile.Items.Count ? value : -1;
				isSelecting = false;
			}
		}

		public int SelectedProfileIndex
		{
			get { return SelectedIndex; }
			set { SelectedIndex = value; }
		}

		/// <summary>
		/// Selects the profile with this name (adding it to the drop-down if it is not there) and shows its name.
		/// </summary>
		public void SetProfile(string profileName)
		{
			if (!cmbProfile.Items.Contains(profileName))
			{
				cmbProfile.Items.Add(profileName);
			}
			SelectedIndex = cmbProfile.Items.IndexOf(profileName);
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

		private void CmbProfile_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (isSelecting || cmbProfile.SelectedIndex == selectedIndex)
			{
				return;
			}
			if (InvokeProfileActions != null && InvokeProfileActions())
			{
				SelectedIndex = selectedIndex;
				return;
			}
			selectedIndex = cmbProfile.SelectedIndex;
			ProfileName = cmbProfile.SelectedItem as string;
		}
	}
}
