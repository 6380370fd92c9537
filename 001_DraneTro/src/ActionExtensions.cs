/*
 * Extension methods that call a delegate only when it is not null, so optional callbacks can be
 * fired without a separate check.
 */
using System;

namespace DraneTro
{
    public static class ActionExtensions
    {
        public static void TryInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void TryInvoke<T>(this Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }
    }
}
