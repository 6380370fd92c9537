using UnityEngine;

namespace GetOverIt.Trap
{
    /// <summary>
    /// A trap that moves by itself: Stop freezes the other behaviours on its object (its animator,
    /// its motion script), Play lets them run again.
    /// </summary>
    public class TrapAnimated : MonoBehaviour
    {
        public void Stop()
        {
            SetPlaying(false);
        }

        public void Play()
        {
            SetPlaying(true);
        }

        private void SetPlaying(bool playing)
        {
            foreach (var behaviour in GetComponents<Behaviour>())
            {
                if (behaviour != this) behaviour.enabled = playing;
            }
        }
    }
}
