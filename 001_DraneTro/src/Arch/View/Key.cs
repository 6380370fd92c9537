namespace DraneTro.Arch.View
{
    /// <summary>
    /// Identity of a model among its siblings; keys compare by value through Equals(Key), and a
    /// string converts to an ObjectKey.
    /// </summary>
    public abstract class Key
    {
        public abstract bool Equals(Key other);

        public override bool Equals(object obj)
        {
            return Equals(obj as Key);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(Key a, Key b)
        {
            // References are checked first, so a null on either side never reaches Equals.
            if (object.ReferenceEquals(a, b))
                return true;
            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
                return false;
            return a.Equals(b);
        }

        public static bool operator !=(Key a, Key b)
        {
            return !(a == b);
        }

        public static implicit operator Key(string value)
        {
            return new ObjectKey(value);
        }
    }
}
