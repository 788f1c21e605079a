// Stand-in for the Synapse 3 host's navigation in Ixtelin.Synapse3.Common (the user's navigation history and the states of a plug-in's configurator views).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Common
{
	using global::Contract.Common;

	/// <summary>
	/// One visited place: a menu item, its sub-menu item and the view shown there.
	/// </summary>
	public class UserNavigationModel
	{
		/// <summary>
		/// The view shown at this place. A field, because configurator plug-ins fill it through an out parameter;
		/// dynamic, because each plug-in brings its own view type.
		/// </summary>
		public dynamic CurrentViewModel;

		/// <summary>
		/// The device the place belongs to.
		/// </summary>
		public Device DeviceInfo { get; set; }

		public string DeviceName { get; set; }

		/// <summary>
		/// The plug-in view the place was opened from.
		/// </summary>
		public UserControl HomeView { get; set; }

		/// <summary>
		/// Whether this is the place the user is at.
		/// </summary>
		public bool IsCurrent { get; set; }

		public string MenuItem { get; set; }

		public string SubMenuItem { get; set; }

		public int SubMenuItemIndex { get; set; }
	}

	/// <summary>
	/// The places the user visited, oldest first (one history for the whole app).
	/// </summary>
	public class UserNavigationHistory
	{
		private static readonly object SyncRoot = new object();
		private static UserNavigationHistory instance;

		private UserNavigationHistory()
		{
			UserNavigation = new ObservableCollection<UserNavigationModel>();
		}

		public static UserNavigationHistory GetInstance()
		{
			lock (SyncRoot)
			{
				if (instance == null)
				{
					instance = new UserNavigationHistory();
				}
				return instance;
			}
		}

		public ObservableCollection<UserNavigationModel> UserNavigation { get; private set; }

		/// <summary>
		/// Whether the history was updated by the last navigation.
		/// </summary>
		public bool IsHistoryUpdate { get; set; }
	}

	/// <summary>
	/// The configurator views of a plug-in, one per navigational state, and which of them is shown.
	/// </summary>
	public class CommonNavigationalProperties
	{
		private readonly Dictionary<ModelEnums.NavigationalStates, UserNavigationModel> states = new Dictionary<ModelEnums.NavigationalStates, UserNavigationModel>();

		/// <summary>
		/// Returns the place of the state as it was left (a new, empty one on the first visit).
		/// </summary>
		public UserNavigationModel LastVisitedState(ModelEnums.NavigationalStates state)
		{
			UserNavigationModel model;
			if (!states.TryGetValue(state, out model))
			{
				model = new UserNavigationModel();
				states.Add(state, model);
			}
			return model;
		}

		/// <summary>
		/// Makes the state's place the current one (and no other). previousState names the launch request
		/// the view was reached from; it does not change which place is current.
		/// </summary>
		public void GoTo(ModelEnums.NavigationalStates state, ModelEnums.NavigationalStates previousState)
		{
			UserNavigationModel target = LastVisitedState(state);
			foreach (UserNavigationModel model in states.Values)
			{
				model.IsCurrent = model == target;
			}
		}
	}
}
