using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Tweens
{
    public enum TweenStartMode
    {
        /// <summary>
        /// A running tween keeps running; one that is not running starts from the beginning.
        /// </summary>
        ResetIfShown,
        /// <summary>
        /// The tween starts from the beginning even if it is running.
        /// </summary>
        RestartIfAlreadyRunning
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// The tween runs on the frames whether the object is active or not, and stops without any
        /// callback once the object is destroyed.
        /// </summary>
        public static void StartTween(this GameObject go, TweenBase tween, TweenStartMode startMode = TweenStartMode.ResetIfShown)
        {
            if (tween.isRunning && startMode == TweenStartMode.ResetIfShown)
            {
                return;
            }
            TweenRunner.Run(go, tween);
        }
    }

    /// <summary>
    /// One runner, kept across scene loads, advances every started tween each frame.
    /// </summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner s_instance;

        private readonly List<TweenBase> m_tweens = new List<TweenBase>();

        public static void Run(GameObject owner, TweenBase tween)
        {
            if (s_instance == null)
            {
                var go = new GameObject("Tweens");
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<TweenRunner>();
            }
            tween.owner = owner;
            if (!s_instance.m_tweens.Contains(tween))
            {
                s_instance.m_tweens.Add(tween);
            }
            tween.Start();
        }

        private void Update()
        {
            var dt = Time.deltaTime;
            // Tweens started by callbacks during this loop get their first step next frame.
            var count = m_tweens.Count;
            for (var i = 0; i < count; i++)
            {
                var tween = m_tweens[i];
                if (tween.owner == null)
                {
                    tween.Stop();
                }
                else if (tween.isRunning)
                {
                    tween.Update(dt);
                }
            }
            m_tweens.RemoveAll(t => !t.isRunning);
        }

        private void OnDestroy()
        {
            foreach (var tween in m_tweens)
            {
                tween.Stop();
            }
        }
    }
}
