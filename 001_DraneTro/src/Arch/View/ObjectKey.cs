/*
 * Key that wraps a non-null object and compares by that value, matching on the same reference or
 * on value.Equals; its hash code comes from the value, matching that equality.
 */
using System;

namespace DraneTro.Arch.View
{
	public sealed class ObjectKey : Key, IEquatable<ObjectKey>
	{
		public ObjectKey(object value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			this.value = value;
		}

		public object value { get; private set; }

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override bool Equals(Key other)
		{
			return Equals(other as ObjectKey);
		}

		public bool Equals(ObjectKey other)
		{
			if ((Key)other == null)
				return false;
			if (object.ReferenceEquals(other.value, value))
				return true;

			return value.Equals(other.value);
		}
	}
}
