/*
 * Class-only attributes that simply store the value given where they are applied: a prefab name
 * for one, a resolver type for the other.
 */
using System;

namespace DraneTro.Arch.View
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AttachViewAttribute : Attribute
	{
		public string PrefabName { get; private set; }

		public AttachViewAttribute(string prefabName)
		{
			PrefabName = prefabName;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AttachViewResolverAttribute : Attribute
	{
		public Type ResolverType { get; private set; }

		public AttachViewResolverAttribute(Type resolverType)
		{
			ResolverType = resolverType;
		}
	}
}
