/*
 * Load state objects that combine state flags, a value and an error. LoadObject is a fixed
 * snapshot whose Transform applies the mapping once, at call time. MutableLoadObject keeps each
 * part in atoms and derives hasValue and loading from the state through function atoms. Its
 * Transform returns a TransformedLoadObject, which maps the source's value through a function atom
 * and passes state, error and flags straight through, so it follows later changes to the source.
 */
using DraneTro.Async;
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace DraneTro
{
    public sealed class LoadObject<T> : ILoadObject<T> where T : class
    {
        public LoadObject(LoadObjectState state, T value, string error)
        {
            this.state = state;
            this.value = value;
            this.error = error;
        }
        public LoadObjectState state { get; private set; }
        public T value { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// State is treated as bit flags, so Loading can be set alongside Value and both properties
        /// can be true at once.
        /// </summary>
        public bool hasValue { get { return (state & LoadObjectState.Value) != 0; } }
        public bool loading { get { return (state & LoadObjectState.Loading) != 0; } }

        public ILoadObject<TDest> Transform<TDest>(Func<ILoadObject<T>, TDest> transform) where TDest : class
        {
            if (transform == null) throw new ArgumentNullException("transform");
            // The transform runs only when a value exists; otherwise the result carries the same
            // state and error with a null value.
            var value = hasValue ? transform(this) : null;
            return new LoadObject<TDest>(state, value, error);
        }

        public static ILoadObject<T> Undefined() { return new LoadObject<T>(LoadObjectState.Undefined, null, null); }
        public static ILoadObject<T> Loading() { return new LoadObject<T>(LoadObjectState.Loading, null, null); }
        public static ILoadObject<T> Value(T value) { return new LoadObject<T>(LoadObjectState.Value, value, null); }
        public static ILoadObject<T> Error(string error) { return new LoadObject<T>(LoadObjectState.Error, null, error); }
    }

    public sealed class MutableLoadObject<T> : ILoadObject<T> where T : class
    {
        /// <summary>
        /// Starts Undefined, with a null value and a null error.
        /// </summary>
        private readonly IMutableAtom<LoadObjectState> m_state = Atom.Value(LoadObjectState.Undefined);
        private readonly IAtom<bool> m_hasValue;
        private readonly IAtom<bool> m_loading;
        private readonly IMutableAtom<T> m_value = Atom.Value<T>(null);
        private readonly IMutableAtom<string> m_error = Atom.Value<string>(null);

        public MutableLoadObject()
        {
            // These atoms recompute from the state atom, so they never need a separate update.
            m_hasValue = Atom.Func(() => (m_state.value & LoadObjectState.Value) != 0);
            m_loading = Atom.Func(() => (m_state.value & LoadObjectState.Loading) != 0);
        }
        
        public LoadObjectState state { get { return m_state.value; } }
        public string error { get { return m_error.value; } }
        public T value { get { return m_value.value; } }
        public bool hasValue { get { return m_hasValue.value; } }
        public bool loading { get { return m_loading.value; } }

        public void SetLoading()
        {
            // ORs Loading in and keeps any Value or Error flag already set, so a reload can go on
            // showing the previous value.
            m_state.value |= LoadObjectState.Loading;
        }

        public void SetValue(T value)
        {
            if(value == null) throw new ArgumentNullException("value");
            // Replaces the whole state, which clears Loading, and then drops any earlier error.
            m_state.value = LoadObjectState.Value;
            m_value.value = value;
            m_error.value = null;
        }
        
        public void SetError(string error)
        {
            if(error == null) throw new ArgumentNullException("error");
            m_state.value = LoadObjectState.Error;
            m_error.value = error;
            // An error discards the previous value; null errors are rejected above, so error text
            // is always present in this state.
            m_value.value = null;
        }

        public ILoadObject<TDest> Transform<TDest>(Func<ILoadObject<T>, TDest> transform) where TDest : class
        {
            // There is no null check here; the TransformedLoadObject constructor throws on a null
            // transform.
            return new TransformedLoadObject<T, TDest>(this, transform);
        }
    }

    internal class TransformedLoadObject<TSrc, TDest> : ILoadObject<TDest> where TSrc : class where TDest : class
    {
        private readonly ILoadObject<TSrc> m_source;
        private readonly Func<ILoadObject<TSrc>, TDest> m_transform;
        private readonly IAtom<TDest> m_transformedValue;

        public TransformedLoadObject(ILoadObject<TSrc> source, Func<ILoadObject<TSrc>, TDest> transform)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (transform == null) throw new ArgumentNullException("transform");
            m_source = source;
            m_transform = transform;
            // The transform receives the whole source object, not only its value, and yields null
            // whenever the source has no value.
            m_transformedValue = Atom.Func(() => m_source.hasValue ? m_transform(m_source) : null);
        }
        
        public LoadObjectState state { get { return m_source.state; } }
        public TDest value { get { return m_transformedValue.value; } }
        public string error { get { return m_source.error; } }
        public bool loading { get { return m_source.loading; } }
        public bool hasValue { get { return m_source.hasValue; } }
        
        /// <summary>
        /// Wraps this object, so chained transforms compose and each one follows the one before it.
        /// </summary>
        public ILoadObject<TDest2> Transform<TDest2>(Func<ILoadObject<TDest>, TDest2> transform) where TDest2 : class
        {
            return new TransformedLoadObject<TDest, TDest2>(this, transform);
        }
    }
}
