// Stand-in for the Synapse service itself: what it keeps in memory per device handle, shared by all the service's client stand-ins.
using System;
using System.Collections.Generic;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.SwapMouseButtonsLib;
using Newtonsoft.Json;

namespace Contract.Common
{
	/// <summary>
	/// The service's state. Like the real service, it hands out copies: what a caller gets back is its own
	/// to change, and nothing changes here until it is set again. A device it has not seen yet starts with
	/// one default profile, active, whose mappings (like those of every new profile) are the factory ones:
	/// nothing assigned; a deleted profile goes with its mappings. Changes raise the DeviceEventsClient events.
	/// </summary>
	public static class ServiceStore
	{
		public const string DefaultProfileName = "Default Profile";

		private class DeviceState
		{
			public Device Device;
			public List<Profile> Profiles = new List<Profile>();
			public Guid ActiveProfileId;
			public Dictionary<Guid, List<Mapping>> Mappings = new Dictionary<Guid, List<Mapping>>();
			public SwapMouseButtons SwapMouseButtons = new SwapMouseButtons { RightHandedMouse = true };
		}

		private static readonly object sync = new object();
		private static readonly Dictionary<long, DeviceState> devices = new Dictionary<long, DeviceState>();
		private static readonly List<Macro> macros = new List<Macro>();
		private static readonly List<LightingEffects> lightPacs = new List<LightingEffects>();
		private static Guid activeLightPacId = Guid.Empty;

		private static readonly JsonSerializerSettings copySettings = new JsonSerializerSettings
		{
			NullValueHandling = NullValueHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		/// <summary>
		/// Returns a deep copy of a contract object (null for null).
		/// </summary>
		public static T Copy<T>(T value) where T : class
		{
			if (value == null)
			{
				return null;
			}
			return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, copySettings), copySettings);
		}

		/// <summary>
		/// Copies every value of the source deeply into the target (members that are null in the source keep the target's value).
		/// </summary>
		public static void CopyInto(object source, object target)
		{
			JsonConvert.PopulateObject(JsonConvert.SerializeObject(source, copySettings), target, copySettings);
		}

		#region Mappings

		/// <summary>
		/// Returns the mappings of the device's active profile.
		/// </summary>
		public static Mappings GetMappings(long handle)
		{
			lock (sync)
			{
				DeviceState state = GetState(handle);
				Mappings result = new Mappings();
				result.Device = Copy(state.Device);
				result.Profile = ProfileCopy(state, state.ActiveProfileId);
				foreach (Mapping mapping in MappingsOf(state, state.ActiveProfileId))
				{
					result.MappingList.Add(Copy(mapping));
				}
				return result;
			}
		}

		/// <summary>
		/// Stores the given mappings in the given profile (the device's active profile when none is given):
		/// each one replaces the profile's mapping for the same input and layer, or is added (one that names no
		/// input is not kept; an inter-device switch keeps a lightpac only when its type switches one); the device
		/// then holds them in its on-board memory.
		/// </summary>
		public static void SetMappings(Mappings mappings)
		{
			if (mappings == null)
			{
				throw new ArgumentNullException(nameof(mappings));
			}
			Device device;
			Guid profileId;
			lock (sync)
			{
				DeviceState state = FindState(mappings.Device, mappings.Profile);
				if (state == null)
				{
					throw new ArgumentException("The mappings name no device.", nameof(mappings));
				}
				profileId = mappings.Profile != null && mappings.Profile.ProfileId != Guid.Empty ? mappings.Profile.ProfileId : state.ActiveProfileId;
				List<Mapping> stored = MappingsOf(state, profileId);
				foreach (Mapping mapping in mappings.MappingList)
				{
					if (string.IsNullOrEmpty(mapping.MouseInput) && string.IsNullOrEmpty(mapping.DKMInput))
					{
						continue;
					}
					Mapping copy = Copy(mapping);
					if (copy.MappingGroup == MappingGroup.INTERDEVICE_GROUP && copy.InterDeviceGroup.InterDeviceType != InterDeviceType.INTERDEVICE_PROFILE_SWITCH_WITH_LIGHTPAC)
					{
						copy.InterDeviceGroup.LightpackGuid = Guid.Empty;
					}
					int index = stored.FindIndex(m => IsSameInput(m, copy));
					if (index >= 0)
					{
						stored[index] = copy;
					}
					else
					{
						stored.Add(copy);
					}
				}
				device = Copy(state.Device);
			}
			Ixtelin.Synapse3.Common.DeviceEventsClient.getInstance().RaiseSetMappingsChanged(device, profileId);
			Ixtelin.Synapse3.Common.DeviceEventsClient.getInstance().RaiseLoadingOnboardMemCompleted(device, profileId);
		}

		/// <summary>
		/// The inputs of a mouse as the service names them, with the mouse function each has out of the box.
		/// </summary>
		private static readonly KeyValuePair<string, MouseAssignment>[] factoryInputs =
		{
			new KeyValuePair<string, MouseAssignment>("LeftClick", MouseAssignment.NormalClick),
			new KeyValuePair<string, MouseAssignment>("RightClick", MouseAssignment.RightClick),
			new KeyValuePair<string, MouseAssignment>("MiddleClick", MouseAssignment.MiddleClick),
			new KeyValuePair<string, MouseAssignment>("ThumbButtonBack", MouseAssignment.Back),
			new KeyValuePair<string, MouseAssignment>("ThumbButtonForward", MouseAssignment.Forward),
			new KeyValuePair<string, MouseAssignment>("TiltUp", MouseAssignment.ScrollUp),
			new KeyValuePair<string, MouseAssignment>("TiltDown", MouseAssignment.ScrollDown),
			new KeyValuePair<string, MouseAssignment>("TiltLeft", MouseAssignment.TiltLeft),
			new KeyValuePair<string, MouseAssignment>("TiltRight", MouseAssignment.TiltRight)
		};

		/// <summary>
		/// The factory mappings of a mouse: each input, on the normal and the Hypershift layer, at its own
		/// function and marked default. Each names its input as mouse and as key input, so it is found by either.
		/// </summary>
		public static List<Mapping> FactoryMappings()
		{
			List<Mapping> mappings = new List<Mapping>();
			foreach (bool isHyperShift in new[] { false, true })
			{
				foreach (KeyValuePair<string, MouseAssignment> input in factoryInputs)
				{
					mappings.Add(new Mapping
					{
						MouseInput = input.Key,
						DKMInput = input.Key,
						IsHyperShift = isHyperShift,
						IsDefault = true,
						MappingGroup = MappingGroup.MOUSE,
						MouseGroup = new MouseGroup { MouseAssignment = input.Value }
					});
				}
			}
			return mappings;
		}

		private static bool IsSameInput(Mapping a, Mapping b)
		{
			return (a.MouseInput ?? string.Empty) == (b.MouseInput ?? string.Empty)
				&& (a.DKMInput ?? string.Empty) == (b.DKMInput ?? string.Empty)
				&& a.IsHyperShift == b.IsHyperShift;
		}

		private static List<Mapping> MappingsOf(DeviceState state, Guid profileId)
		{
			List<Mapping> list;
			if (!state.Mappings.TryGetValue(profileId, out list))
			{
				list = FactoryMappings();
				state.Mappings[profileId] = list;
			}
			return list;
		}

		#endregion

		#region Profiles

		public static List<Profile> GetProfiles(long handle)
		{
			lock (sync)
			{
				DeviceState state = GetState(handle);
				List<Profile> result = new List<Profile>();
				foreach (Profile profile in state.Profiles)
				{
					result.Add(ProfileCopy(state, profile.ProfileId));
				}
				return result;
			}
		}

		public static Profile GetActiveProfile(long handle)
		{
			lock (sync)
			{
				DeviceState state = GetState(handle);
				return ProfileCopy(state, state.ActiveProfileId);
			}
		}

		/// <summary>
		/// Makes the profile the active one of its device: a profile the device does not have yet is added
		/// (with the factory mappings), a known one takes the given name; the device then holds it in its on-board
		/// memory. Returns false when the device is unknown.
		/// </summary>
		public static bool SetProfile(Profile profile)
		{
			if (profile == null)
			{
				return false;
			}
			Device device;
			bool added = false;
			bool renamed = false;
			bool activated;
			lock (sync)
			{
				DeviceState state = FindState(profile.Device, profile);
				if (state == null)
				{
					return false;
				}
				if (profile.ProfileId == Guid.Empty)
				{
					profile.ProfileId = Guid.NewGuid();
				}
				Profile stored = state.Profiles.Find(p => p.ProfileId == profile.ProfileId);
				if (stored == null)
				{
					stored = new Profile { ProfileId = profile.ProfileId, Name = string.IsNullOrEmpty(profile.Name) ? NewProfileName(state) : profile.Name };
					state.Profiles.Add(stored);
					MappingsOf(state, stored.ProfileId);
					added = true;
				}
				else if (!string.IsNullOrEmpty(profile.Name) && profile.Name != stored.Name)
				{
					stored.Name = profile.Name;
					renamed = true;
				}
				activated = state.ActiveProfileId != stored.ProfileId;
				state.ActiveProfileId = stored.ProfileId;
				device = Copy(state.Device);
			}
			Ixtelin.Synapse3.Common.DeviceEventsClient events = Ixtelin.Synapse3.Common.DeviceEventsClient.getInstance();
			if (added)
			{
				events.RaiseAddProfileChanged(device, profile.ProfileId);
			}
			if (renamed)
			{
				events.RaiseRenameProfileChanged(device, profile.ProfileId);
			}
			RaiseProfileSet(events, device, profile.ProfileId, activated);
			return true;
		}

		/// <summary>
		/// Tells that the profile is the device's set one, now held in its on-board memory, and, when it was not
		/// already, that the device's active profile changed.
		/// </summary>
		private static void RaiseProfileSet(Ixtelin.Synapse3.Common.DeviceEventsClient events, Device device, Guid profileId, bool activated)
		{
			events.RaiseSetProfileChanged(device, profileId);
			events.RaiseLoadingOnboardMemCompleted(device, profileId);
			if (activated)
			{
				events.RaiseProfileChanged(device, profileId);
			}
		}

		/// <summary>
		/// Deletes the profile from its device, with its mappings; when it was the active one, the device's first
		/// profile becomes active. The device's only profile is kept. Returns false when nothing was deleted.
		/// </summary>
		public static bool DeleteProfile(Profile profile)
		{
			if (profile == null)
			{
				return false;
			}
			Device device;
			Guid activeId;
			bool activated;
			lock (sync)
			{
				DeviceState state = FindState(profile.Device, profile);
				if (state == null || state.Profiles.Count < 2 || state.Profiles.RemoveAll(p => p.ProfileId == profile.ProfileId) == 0)
				{
					return false;
				}
				state.Mappings.Remove(profile.ProfileId);
				activated = state.ActiveProfileId == profile.ProfileId;
				if (activated)
				{
					state.ActiveProfileId = state.Profiles[0].ProfileId;
				}
				activeId = state.ActiveProfileId;
				device = Copy(state.Device);
			}
			Ixtelin.Synapse3.Common.DeviceEventsClient events = Ixtelin.Synapse3.Common.DeviceEventsClient.getInstance();
			events.RaiseDeleteProfileChanged(device, profile.ProfileId);
			RaiseProfileSet(events, device, activeId, activated);
			return true;
		}

		/// <summary>
		/// A name that no profile of the device has: "Profile N", N counting on from the number of profiles.
		/// </summary>
		private static string NewProfileName(DeviceState state)
		{
			int number = state.Profiles.Count + 1;
			while (state.Profiles.Exists(p => p.Name == "Profile " + number))
			{
				number++;
			}
			return "Profile " + number;
		}

		private static Profile ProfileCopy(DeviceState state, Guid profileId)
		{
			Profile stored = state.Profiles.Find(p => p.ProfileId == profileId);
			if (stored == null)
			{
				return null;
			}
			Profile copy = Copy(stored);
			copy.Device = Copy(state.Device);
			return copy;
		}

		#endregion

		#region Other settings

		public static SwapMouseButtons GetSwapMouseButtons(long handle)
		{
			lock (sync)
			{
				return Copy(GetState(handle).SwapMouseButtons);
			}
		}

		/// <summary>
		/// Returns the lightpac in use, or null when there is none.
		/// </summary>
		public static LightingEffects GetActiveLightPac()
		{
			lock (sync)
			{
				return Copy(lightPacs.Find(l => l.Guid == activeLightPacId));
			}
		}

		/// <summary>
		/// Returns every lightpac (copies).
		/// </summary>
		public static List<LightingEffects> GetLightPacs()
		{
			lock (sync)
			{
				return lightPacs.ConvertAll(l => Copy(l));
			}
		}

		/// <summary>
		/// Returns the macro with this id, or null when there is none.
		/// </summary>
		public static Macro GetMacro(Guid id)
		{
			lock (sync)
			{
				return Copy(macros.Find(m => m.Guid == id));
			}
		}

		/// <summary>
		/// Returns every macro with only its id and name filled in.
		/// </summary>
		public static List<Macro> GetMacroNamesAndIds()
		{
			lock (sync)
			{
				return macros.ConvertAll(m => new Macro { Guid = m.Guid, Name = m.Name });
			}
		}

		/// <summary>
		/// Keeps a copy of the macro (as the host's macro module saves one it recorded).
		/// </summary>
		public static void AddMacro(Macro macro)
		{
			lock (sync)
			{
				macros.Add(Copy(macro));
			}
		}

		/// <summary>
		/// Keeps a copy of the lightpac (as the host's lighting module saves one it made).
		/// </summary>
		public static void AddLightPac(LightingEffects lightPac)
		{
			lock (sync)
			{
				lightPacs.Add(Copy(lightPac));
			}
		}

		/// <summary>
		/// Makes the lightpac with this id the one in use.
		/// </summary>
		public static void SetActiveLightPac(Guid id)
		{
			lock (sync)
			{
				activeLightPacId = id;
			}
		}

		#endregion

		#region Devices

		private static DeviceState GetState(long handle)
		{
			DeviceState state;
			if (!devices.TryGetValue(handle, out state))
			{
				state = new DeviceState();
				state.Device = new Device { Handle = handle, Name = string.Empty };
				Profile profile = new Profile { ProfileId = Guid.NewGuid(), Name = DefaultProfileName };
				state.Profiles.Add(profile);
				state.ActiveProfileId = profile.ProfileId;
				state.Mappings[profile.ProfileId] = FactoryMappings();
				devices[handle] = state;
			}
			return state;
		}

		/// <summary>
		/// Finds the device's state from the device given (learning its name and ids), else from the
		/// profile's device, else from the device that has the profile; null when none fits.
		/// </summary>
		private static DeviceState FindState(Device device, Profile profile)
		{
			if (device == null && profile != null)
			{
				device = profile.Device;
			}
			if (device != null)
			{
				DeviceState state = GetState(device.Handle);
				if (!string.IsNullOrEmpty(device.Name))
				{
					state.Device.Name = device.Name;
				}
				if (device.Product_ID != 0 || device.Edition_ID != 0)
				{
					state.Device.Product_ID = device.Product_ID;
					state.Device.Edition_ID = device.Edition_ID;
				}
				return state;
			}
			if (profile != null)
			{
				foreach (DeviceState state in devices.Values)
				{
					if (state.Profiles.Exists(p => p.ProfileId == profile.ProfileId))
					{
						return state;
					}
				}
			}
			return null;
		}

		#endregion
	}
}
