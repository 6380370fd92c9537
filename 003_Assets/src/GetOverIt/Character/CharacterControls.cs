using Assets.game;
using UnityEngine;

namespace GetOverIt.Character
{
    /// <summary>
    /// Turns the player's input into the character's swing direction: the on-screen joystick in
    /// Joystick mode, otherwise the finger's offset from the character on screen.
    /// </summary>
    public class CharacterControls : MonoBehaviour
    {
        // Pixels from the character on screen that give the full reach.
        public float m_fingerReach = 270f;

        private Camera m_camera;
        private CharacterController m_character;
        private GameControlMode m_mode;
        private Vector2 m_joystick;

        public void Create(Camera camera, CharacterController character)
        {
            m_camera = camera;
            m_character = character;
        }

        public void UpdateControlMode(GameControlMode mode)
        {
            m_mode = mode;
            m_joystick = Vector2.zero;
        }

        public void SetPositionJoystick(Vector2 position)
        {
            m_joystick = position;
        }

        private void Update()
        {
            if (m_mode == GameControlMode.Joystick)
            {
                m_character.Move(m_joystick);
            }
            else if (Input.GetMouseButton(0))
            {
                var offset = (Vector2)(Input.mousePosition - m_camera.WorldToScreenPoint(m_character.transform.position));
                m_character.Move(offset / m_fingerReach);
            }
        }
    }
}
