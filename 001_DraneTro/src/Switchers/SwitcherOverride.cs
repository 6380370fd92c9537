/*
 * Wraps a base switcher with conditional overrides that are checked in the order they were added.
 * From is a shorthand for the constructor that lets T be inferred.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Switchers
{
    public static class SwitcherOverride
    {
        public static SwitcherOverride<T> From<T>(ISwitcher<T> switcher)
        {
            return new SwitcherOverride<T>(switcher);
        }
    }

    /// <summary>
    /// Uses the first override whose condition holds at Switch time, else the base switcher.
    /// </summary>
    public class SwitcherOverride<T> : ISwitcher<T>
    {
        private readonly ISwitcher<T> m_base;
        private readonly List<KeyValuePair<ISwitcher<T>, Func<bool>>> m_overrides = new List<KeyValuePair<ISwitcher<T>, Func<bool>>>();

        public SwitcherOverride(ISwitcher<T> switcher)
        {
            m_base = switcher;
        }

        public void Override(ISwitcher<T> switcher, Func<bool> when)
        {
            m_overrides.Add(new KeyValuePair<ISwitcher<T>, Func<bool>>(switcher, when));
        }

        public T Switch(T[] items)
        {
            // Conditions are evaluated on every Switch and stop at the first true one, so later
            // conditions are not called. With several true conditions, the earliest added wins.
            foreach (var o in m_overrides)
            {
                if (o.Value())
                {
                    return o.Key.Switch(items);
                }
            }
            return m_base.Switch(items);
        }
    }
}
