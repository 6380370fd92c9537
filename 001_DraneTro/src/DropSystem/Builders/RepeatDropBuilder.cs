/*
 * Limits one child builder to m_dropCount drops, counted in a context int under m_guid. Nothing
 * resets the count, so once the limit is reached HasDrop stays false while that stored value
 * remains.
 */
using UnityEngine;

namespace DraneTro.DropSystem.Builders
{
    [CreateAssetMenu(fileName = "Repeat", menuName = "DraneTro/Drop System/Repeat Drop", order = 60)]
    public sealed class RepeatDropBuilder : DropBuilder
    {
        [SerializeField] public DropBuilder m_drop;
        /// <summary>
        /// No default, so it must be set per asset; builders using the same key share one count.
        /// </summary>
        [SerializeField] public string m_guid;
        [SerializeField] public int m_dropCount = 1;
        
        public override bool HasDrop(IDropBuilderContext context)
        {
            return GetDropCount(context) < m_dropCount && m_drop.HasDrop(context);
        }

        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);
            var dropCount = GetDropCount(context);
            SetDropCount(context, dropCount + 1);
            return m_drop.Build(context);
        }
        
        private int GetDropCount(IDropBuilderContext context)
        {
            return context.GetInt(m_guid, 0);
        }

        private void SetDropCount(IDropBuilderContext context, int value)
        {
            context.SetInt(m_guid, value);
        }
    }
}
