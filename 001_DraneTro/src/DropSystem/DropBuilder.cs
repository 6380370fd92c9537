/*
 * Abstract asset base for drop builders: HasDrop says whether Build can yield, and the explicit
 * property exposes the asset name.
 */
using UnityEngine;

namespace DraneTro.DropSystem
{
    public abstract class DropBuilder : ScriptableObject, IDropBuilder
    {
        public abstract bool HasDrop(IDropBuilderContext context);
        public abstract object Build(IDropBuilderContext context);
        string IDropBuilder.name { get { return name; } }
    }

}
