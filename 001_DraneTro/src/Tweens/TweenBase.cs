using System;
using UnityEngine;

namespace DraneTro.Tweens
{
    /// <summary>
    /// A tween runs from its start until it finishes by itself, is completed (jumps to its end) or is
    /// cancelled (stops where it is). Complete and Cancel do nothing on a tween that is not running.
    /// A finished tween can be started again and plays from the beginning.
    /// </summary>
    public abstract class TweenBase
    {
        public Action externStart;
        public Action externComplete;
        public Action externCancel;

        // Counts the starts, so a tween restarted from one of its own callbacks stops the old run.
        protected int m_run;

        internal GameObject owner { get; set; }

        internal bool isRunning { get; private set; }

        public void Complete()
        {
            if (isRunning)
            {
                Finish();
            }
        }

        public void Cancel()
        {
            if (!isRunning)
            {
                return;
            }
            isRunning = false;
            OnCancel();
            externCancel?.Invoke();
        }

        internal void Start()
        {
            isRunning = true;
            m_run++;
            externStart?.Invoke();
            OnStart();
        }

        /// <summary>
        /// Returns the part of dt left over once the tween has finished, or a negative value while it runs.
        /// </summary>
        internal float Update(float dt)
        {
            var run = m_run;
            var left = OnUpdate(dt);
            if (left >= 0 && isRunning && run == m_run)
            {
                Finish();
            }
            return left;
        }

        /// <summary>
        /// Stops without any callback, as when the object the tween runs on is destroyed.
        /// </summary>
        internal void Stop()
        {
            isRunning = false;
        }

        private void Finish()
        {
            OnComplete();
            isRunning = false;
            externComplete?.Invoke();
        }

        protected abstract void OnStart();

        protected abstract float OnUpdate(float dt);

        protected abstract void OnComplete();

        protected virtual void OnCancel()
        {
        }
    }

    /// <summary>
    /// Feeds the eased progress of its duration to an update callback; also serves as delay and invoke.
    /// </summary>
    internal sealed class TweenAction : TweenBase
    {
        private readonly float m_duration;
        private readonly TweenEase m_ease;
        private readonly Action<float> m_update;
        private readonly Action m_onStart;
        private readonly Action m_onComplete;
        private float m_time;

        public TweenAction(float duration, TweenEase ease, Action<float> update, Action onStart, Action onComplete)
        {
            m_duration = duration;
            m_ease = ease;
            m_update = update;
            m_onStart = onStart;
            m_onComplete = onComplete;
        }

        protected override void OnStart()
        {
            m_time = 0;
            m_onStart?.Invoke();
            Apply(0);
        }

        protected override float OnUpdate(float dt)
        {
            m_time += dt;
            if (m_time >= m_duration)
            {
                return m_time - m_duration;
            }
            Apply(m_time / m_duration);
            return -1;
        }

        protected override void OnComplete()
        {
            Apply(1);
            m_onComplete?.Invoke();
        }

        private void Apply(float progress)
        {
            m_update?.Invoke(m_ease == null ? progress : m_ease(progress));
        }
    }

    /// <summary>
    /// Runs its tweens together and finishes with the last of them.
    /// </summary>
    internal sealed class TweenParallel : TweenBase
    {
        private readonly TweenBase[] m_tweens;

        public TweenParallel(TweenBase[] tweens)
        {
            m_tweens = tweens;
        }

        protected override void OnStart()
        {
            foreach (var tween in m_tweens)
            {
                tween.Start();
            }
        }

        protected override float OnUpdate(float dt)
        {
            var run = m_run;
            var left = dt;
            var finished = true;
            foreach (var tween in m_tweens)
            {
                if (!tween.isRunning)
                {
                    continue;
                }
                var tweenLeft = tween.Update(dt);
                if (run != m_run || !isRunning)
                {
                    return -1;
                }
                if (tweenLeft < 0)
                {
                    finished = false;
                }
                else
                {
                    left = Math.Min(left, tweenLeft);
                }
            }
            return finished ? left : -1;
        }

        protected override void OnComplete()
        {
            foreach (var tween in m_tweens)
            {
                tween.Complete();
            }
        }

        protected override void OnCancel()
        {
            foreach (var tween in m_tweens)
            {
                tween.Cancel();
            }
        }
    }
}
