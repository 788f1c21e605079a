// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Model.LaunchProgramsModel (a button that launches a program or opens a website).
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
	public class LaunchProgramsModel : ObservableObjectModel, IBaseModel
	{
		private string programPath = string.Empty;
		private string fileName = string.Empty;
		private string siteAddress = string.Empty;
		private bool selectedProgram = true;
		private bool selectedWebsite;

		/// <summary>
		/// The program as the screen shows it.
		/// </summary>
		public string ProgramPath
		{
			get { return programPath; }
			set
			{
				programPath = value;
				OnPropertyChanged(nameof(ProgramPath));
			}
		}

		/// <summary>
		/// The path of the program's file (what the service launches).
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set
			{
				fileName = value;
				OnPropertyChanged(nameof(FileName));
			}
		}

		public string SiteAddress
		{
			get { return siteAddress; }
			set
			{
				siteAddress = value;
				OnPropertyChanged(nameof(SiteAddress));
			}
		}

		/// <summary>
		/// Whether the button launches the program (rather than the website).
		/// </summary>
		public bool SelectedProgram
		{
			get { return selectedProgram; }
			set
			{
				selectedProgram = value;
				OnPropertyChanged(nameof(SelectedProgram));
			}
		}

		/// <summary>
		/// Whether the button opens the website.
		/// </summary>
		public bool SelectedWebsite
		{
			get { return selectedWebsite; }
			set
			{
				selectedWebsite = value;
				OnPropertyChanged(nameof(SelectedWebsite));
			}
		}

		public bool Compare(IBaseModel other)
		{
			LaunchProgramsModel model = other as LaunchProgramsModel;
			return model != null
				&& model.SelectedProgram == SelectedProgram
				&& model.SelectedWebsite == SelectedWebsite
				&& (model.ProgramPath ?? string.Empty) == (ProgramPath ?? string.Empty)
				&& (model.FileName ?? string.Empty) == (FileName ?? string.Empty)
				&& (model.SiteAddress ?? string.Empty) == (SiteAddress ?? string.Empty);
		}

		public IBaseModel Copy()
		{
			return new LaunchProgramsModel
			{
				programPath = programPath,
				fileName = fileName,
				siteAddress = siteAddress,
				selectedProgram = selectedProgram,
				selectedWebsite = selectedWebsite
			};
		}

		/// <summary>
		/// A path and an address are no texts of the app: nothing to translate.
		/// </summary>
		public void UpdateTranslations()
		{
		}
	}
}
