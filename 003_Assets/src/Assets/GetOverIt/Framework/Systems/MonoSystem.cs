using UnityEngine;

namespace Assets.GetOverIt.Framework.Systems
{
    /// <summary>
    /// Base of the scene system serving the components of type T.
    /// </summary>
    public abstract class MonoSystem<T> : MonoBehaviour where T : MonoComponent<T>
    {
    }
}
