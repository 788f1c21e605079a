// Stand-in for the Synapse service's Contract.Common.Profile (a profile of a device; two profiles with the same id are the same profile).
using System;

namespace Contract.Common
{
	public class Profile
	{
		public Guid ProfileId { get; set; }

		public Guid ID
		{
			get { return ProfileId; }
		}

		public string Name { get; set; }

		public Device Device { get; set; }

		public override bool Equals(object obj)
		{
			Profile other = obj as Profile;
			return other != null && other.ProfileId == ProfileId;
		}

		public override int GetHashCode()
		{
			return ProfileId.GetHashCode();
		}
	}
}
