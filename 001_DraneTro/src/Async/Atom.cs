using System;

namespace DraneTro.Async
{
    /// <summary>
    /// Reading value or Get inside a running reaction or func atom makes it depend on this atom.
    /// </summary>
    public interface IAtom<out T>
    {
        T value { get; }
        T Get();
    }

    public interface IMutableAtom<T> : IAtom<T>
    {
        new T value { get; set; }
    }

    public delegate T AtomPull<T>();

    /// <summary>
    /// A pull that is also told the value being set, if any, and returns the value to keep.
    /// </summary>
    public delegate T AtomPullWithRequest<T>(AtomRequest<T> request);

    public struct AtomRequest<T>
    {
        public readonly bool hasValue;
        public readonly T value;

        public AtomRequest(T value)
        {
            hasValue = true;
            this.value = value;
        }

        public T GetValueOrDefault(T defaultValue)
        {
            return hasValue ? value : defaultValue;
        }
    }

    public static class Atom
    {
        public static ValueAtom<T> Value<T>(T value)
        {
            return new ValueAtom<T>(value);
        }

        /// <summary>
        /// Lazy and memoised: pull runs on the first read and again only after an atom it read
        /// changed.
        /// </summary>
        public static IAtom<T> Func<T>(AtomPull<T> pull)
        {
            return new FuncAtom<T>(pull);
        }

        public static IMutableAtom<T> New<T>(AtomPullWithRequest<T> pull)
        {
            return new RequestAtom<T>(pull);
        }

        public static ReactionAtom Reaction(Action action)
        {
            return new ReactionAtom(action);
        }

        /// <summary>
        /// Reads the func atom kept in mem, making it from pull on the first call.
        /// </summary>
        public static T Of<T>(ref IAtom<T> mem, Func<T> pull)
        {
            if (mem == null) mem = Func(new AtomPull<T>(pull));
            return mem.value;
        }

        /// <summary>
        /// Every atom the read touches counts as changed, so whatever depends on it updates.
        /// </summary>
        public static void ForceUpdate<T>(Func<T> read)
        {
            AtomBase.ForceSources(() => read());
        }
    }
}
