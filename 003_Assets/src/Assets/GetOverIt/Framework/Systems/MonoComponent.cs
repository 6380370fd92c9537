using UnityEngine;

namespace Assets.GetOverIt.Framework.Systems
{
    /// <summary>
    /// Base of a scene component that its MonoSystem&lt;T&gt; serves.
    /// </summary>
    public abstract class MonoComponent<T> : MonoBehaviour where T : MonoComponent<T>
    {
    }
}
