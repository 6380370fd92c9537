/*
 * Yields child drops in array order: each entry drops until its count is used, then the next entry
 * takes over. If all are used up and m_autoReset is on, every counter resets and the sequence
 * starts over. Example: counts 2 and 1 give first, first, second, then first again after the
 * reset.
 */
using System;
using System.Linq;
using UnityEngine;

namespace DraneTro.DropSystem.Builders
{
    [CreateAssetMenu(fileName = "Sequence", menuName = "DraneTro/Drop System/Sequence Drops", order = 40)]
    public sealed class SequenceDropBuilder : DropBuilder
    {
        [SerializeField] public LimitedDrop[] m_drops;
        [SerializeField] public bool m_autoReset = true;

        public override bool HasDrop(IDropBuilderContext context)
        {
            var hasDrop = m_drops.Any(d => IsDropable(context, d));
            if (!hasDrop && m_autoReset)
                Restart(context);
            return m_drops.Any(d => IsDropable(context, d));
        }

        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);
            // Entries whose child has no drop are skipped without being counted, so a later entry
            // can drop first.
            var drop = m_drops.First(d => IsDropable(context, d));
            var guid = drop.guid;
            var dropCount = GetDropCount(context, guid);
            SetDropCount(context, guid, dropCount + 1);
            return drop.drop.Build(context);
        }

        private void Restart(IDropBuilderContext context)
        {
            foreach (var drop in m_drops) SetDropCount(context, drop.guid, 0);
        }

        private bool IsDropable(IDropBuilderContext context, LimitedDrop d)
        {
            // A count of 0 means unlimited, so such an entry keeps dropping while its child can,
            // and entries after it are reached only when that child has no drop.
            return (d.count == 0 || GetDropCount(context, d.guid) < d.count) && d.drop.HasDrop(context);
        }
        
        private int GetDropCount(IDropBuilderContext context, string guid)
        {
            return context.GetInt(guid, 0);
        }

        private void SetDropCount(IDropBuilderContext context, string guid, int value)
        {
            context.SetInt(guid, value);
        }


        [Serializable]
        public class LimitedDrop
        {
            public DropBuilder drop;
            public string guid = Guid.NewGuid().ToString();
            public int count = 1;
        }
    }
}
