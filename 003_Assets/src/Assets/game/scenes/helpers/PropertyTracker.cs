/*
 * Polls a getter and reports whether its value differs from the value seen at the previous poll or
 * at construction.
 */
using System;

namespace Assets.game.scenes.helpers
{
  internal class PropertyTracker<T>
  {
    private readonly Func<T> m_func;
    private T m_value;

    public PropertyTracker( Func<T> func )
    {
      m_func  = func;
      // The value is captured at construction, so the first Changed call compares against it.
      m_value = m_func();
    }

    public bool Changed()
    {
      T current = this.m_func();
      bool changed = !PropertyTracker<T>.AreEquals( ref current, ref this.m_value );
      this.m_value = current;
      return changed;
    }

    private static bool AreEquals( ref T a, ref T b )
    {
      if ( a == null ) return b == null;
      return a.Equals( b );
    }
  }
}
