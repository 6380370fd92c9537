/*
 * Plays the m_player audio, which comes from the base class, each time the pointer clicks this UI
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

namespace DraneTro.Audio
{
    public class ButtonClickAudio : AudioPlayerComponent, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            m_player.Play();
        }
    }
}
