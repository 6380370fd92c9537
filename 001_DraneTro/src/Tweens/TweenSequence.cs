using System.Collections.Generic;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Runs its tweens one after another; each starts in the frame the previous one ends, with the
    /// time that one left over.
    /// </summary>
    public sealed class TweenSequence : TweenBase
    {
        private readonly List<TweenBase> m_tweens;
        private int m_index;

        internal TweenSequence(TweenBase[] tweens)
        {
            m_tweens = new List<TweenBase>(tweens);
        }

        public void Add(TweenBase tween)
        {
            m_tweens.Add(tween);
        }

        protected override void OnStart()
        {
            m_index = 0;
            if (m_tweens.Count > 0)
            {
                m_tweens[0].Start();
            }
        }

        protected override float OnUpdate(float dt)
        {
            var run = m_run;
            while (m_index < m_tweens.Count)
            {
                dt = m_tweens[m_index].Update(dt);
                if (dt < 0 || run != m_run || !isRunning)
                {
                    return -1;
                }
                if (++m_index < m_tweens.Count)
                {
                    m_tweens[m_index].Start();
                }
            }
            return dt;
        }

        /// <summary>
        /// The running tween and every one after it are started if need be and completed, in order.
        /// </summary>
        protected override void OnComplete()
        {
            for (; m_index < m_tweens.Count; m_index++)
            {
                var tween = m_tweens[m_index];
                if (!tween.isRunning)
                {
                    tween.Start();
                }
                tween.Complete();
            }
        }

        protected override void OnCancel()
        {
            if (m_index < m_tweens.Count)
            {
                m_tweens[m_index].Cancel();
            }
        }
    }
}
