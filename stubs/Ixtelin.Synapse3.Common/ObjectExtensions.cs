// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Common.ObjectExtensions (copying of objects).
using System;
using System.Reflection;

namespace Ixtelin.Synapse3.Common
{
	public static class ObjectExtensions
	{
		private static readonly MethodInfo memberwiseClone =
			typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// A copy of the object (none for none): an assignment model copies itself (its own Copy()), any other
		/// object is copied field by field.
		/// </summary>
		public static T Copy<T>(this T original)
		{
			if (original == null)
			{
				return default(T);
			}
			MethodInfo ownCopy = original is IBaseModel ? original.GetType().GetMethod("Copy", Type.EmptyTypes) : null;
			if (ownCopy != null)
			{
				return (T)ownCopy.Invoke(original, null);
			}
			if (original.GetType().IsValueType || original is string)
			{
				return original;
			}
			return (T)memberwiseClone.Invoke(original, null);
		}
	}
}
