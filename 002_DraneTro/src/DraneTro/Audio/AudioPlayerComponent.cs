/*
 * Gets the shared player for its serialized id in Awake; subclasses overriding Awake must call
 * base to get it.
 */
using UnityEngine;

namespace DraneTro.Audio
{
    public class AudioPlayerComponent : MonoBehaviour
    {
        [SerializeField] private string m_id = "effects/click";

        protected AudioPlayer m_player;

        protected virtual void Awake()
        {
            m_player = Audio.GetPlayer(m_id);
        }
    }
}
