/*
 * Keys equal only to themselves by reference; Of<T> returns one shared instance per type T, so
 * keys obtained for the same T compare equal.
 */
using System;

namespace DraneTro.Arch.View
{
	public abstract class GlobalKey : Key, IEquatable<GlobalKey>
	{
		protected GlobalKey()
		{
		}

		public override bool Equals(Key other)
		{
			return Equals(other as GlobalKey);
		}

		public bool Equals(GlobalKey other)
		{
			return object.ReferenceEquals(other, this);
		}

		public static GlobalKey Of<T>()
			where T : IHasKey
		{
			return GlobalKey<T>.Instance;
		}
	}

	internal sealed class GlobalKey<T> : GlobalKey
	{
		public GlobalKey()
		{
		}

		public static readonly GlobalKey<T> Instance = new GlobalKey<T>();
	}
}
