/*
 * Interfaces for something loaded over time: its state flags and error, and in the typed form its
 * value, loading status and a transform into another loaded type.
 */
using System;

namespace DraneTro
{
    public interface ILoadObject
    {
        LoadObjectState state { get; }
        string error { get; }
    }

    public interface ILoadObject<T> : ILoadObject where T : class
    {
        T value { get; }
        bool hasValue { get; }
        bool loading { get; }
        ILoadObject<TDest> Transform<TDest>(Func<ILoadObject<T>, TDest> transform) where TDest : class;
    }
}
