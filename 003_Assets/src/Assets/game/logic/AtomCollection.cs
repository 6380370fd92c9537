/*
 * Keeps one mutable atom per key, built from a caller-supplied getter and setter. The dictionary
 * is created on the first Get, and each key's atom is made once and then cached, so repeated Gets
 * for a key return the same instance.
 */
namespace Assets.game.logic {
    using DraneTro.Async;
    using System;
    using System.Collections.Generic;

    public class AtomCollection<TKey, TValue> {
	    private readonly Func<TKey, TValue> m_pull;
	    private readonly Action<TKey, TValue> m_push;
	    private Dictionary<TKey, IMutableAtom<TValue>> m_dict;

	    public AtomCollection(Func<TKey, TValue> pull, Action<TKey, TValue> push) {
		    m_pull = pull;
		    m_push = push;
	    }

	    public IMutableAtom<TValue> Get(TKey key) {
		    if (m_dict == null) {
			    m_dict = new Dictionary<TKey, IMutableAtom<TValue>>();
		    }
		    IMutableAtom<TValue> res;
		    // Inside the atom, a request carrying a value is passed to the setter and returned as
		    // the new value. A request without one reads through the getter for this key.
		    if (!m_dict.TryGetValue(key, out res)) {
			    m_dict.Add(
					key, 
				    res = Atom.New<TValue>(new AtomPullWithRequest<TValue>(next => {
					    if (next.hasValue) {
						    m_push(key, next.value);
						    return next.value;
					    }
					    return m_pull(key);
				    })));
		    }
			return res;
		}
    }
}
