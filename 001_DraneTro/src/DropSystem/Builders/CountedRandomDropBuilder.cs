/*
 * Picks one child drop at random, weighted by how many drops each entry has left, and counts each
 * entry's drops in a context int keyed by its guid. HasDrop resets every counter once all entries
 * are used up, if m_autoReset is on, so the cycle repeats. Build picks an entry, increments its
 * counter and builds the child.
 */
using System;
using System.Linq;
using UnityEngine;

namespace DraneTro.DropSystem.Builders
{
    [CreateAssetMenu(fileName = "CountedRandom", menuName = "DraneTro/Drop System/Random Drops (Counted)", order = 41)]
    public sealed class CountedRandomDropBuilder : DropBuilder
    {
        [SerializeField] public LimitedDrop[] m_drops;
        [SerializeField] public bool m_autoReset = true;
        
        public override bool HasDrop(IDropBuilderContext context)
        {
            var hasDrop = m_drops.Any(d => IsDropable(context, d));
            if (!hasDrop && m_autoReset)
                Restart(context);
            // Evaluated again because Restart may have made entries droppable.
            return m_drops.Any(d => IsDropable(context, d));
        }

        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);
            var drops = m_drops.Where(d => IsDropable(context, d))
                .Select(d => new {drop = d, leftDrops = Mathf.Max(0, d.count - GetDropCount(context, d.guid))})
                .ToArray();
            // Example: counts 3 and 1 with the first used once give leftDrops 2 and 1 and a sum of
            // 3, so rnd up to 2 picks the first entry and anything higher picks the second.
            var sum = drops.Sum(d => d.leftDrops);
            var rnd = context.NextRandom(0f, sum);
            var value = 0f;
            // The lambda adds to a running total as FirstOrDefault walks the array in order and
            // stops at the first entry whose total reaches rnd.
            var drop = drops.FirstOrDefault(d =>
            {
                value += d.leftDrops;
                return value >= rnd;
            }).drop;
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
            // An entry whose count is 0 or less is never droppable here, unlike in
            // SequenceDropBuilder.
            return GetDropCount(context, d.guid) < d.count && d.drop.HasDrop(context);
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
            /// <summary>
            /// Counter key in the context; entries that share a guid share one counter.
            /// </summary>
            public string guid = Guid.NewGuid().ToString();
            public int count = 1;
        }
    }
}
