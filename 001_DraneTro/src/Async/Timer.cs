using System;
using System.Collections;
using DraneTro.Unity;
using UnityEngine;

namespace DraneTro.Async
{
    /// <summary>
    /// Runs an action on the frame loop after a delay of game (scaled) time, or every period;
    /// Dispose stops it.
    /// </summary>
    public sealed class Timer : IDisposable
    {
        private bool m_disposed;

        private Timer()
        {
        }

        /// <summary>
        /// Runs the action on the next frame.
        /// </summary>
        public static Timer Run(Action action)
        {
            return Start(0f, action, false);
        }

        public static Timer Delayed(float seconds, Action action)
        {
            return Start(seconds, action, false);
        }

        public static Timer RunPeriodic(float seconds, Action action)
        {
            return Start(seconds, action, true);
        }

        public void Dispose()
        {
            m_disposed = true;
        }

        private static Timer Start(float seconds, Action action, bool periodic)
        {
            var timer = new Timer();
            Engine.StartCoroutine(timer.Loop(seconds, action, periodic));
            return timer;
        }

        private IEnumerator Loop(float seconds, Action action, bool periodic)
        {
            do
            {
                yield return seconds > 0f ? new WaitForSeconds(seconds) : null;
                if (m_disposed) yield break;
                action();
            }
            while (periodic);
        }
    }
}
