using UnityEngine;

/// <summary>
/// In the menu scene: the character on show in the player's items, and the camera that looks at it
/// on the home page or takes in the whole scene on the others.
/// </summary>
public class MenuControl : MonoBehaviour
{
    public Camera m_camera;
    public Transform m_focusPoint;
    public Transform m_panoramaPoint;

    [Header("Skins, one child per item key")]
    public Transform m_characters;
    public Transform m_knives;
    public Transform m_crates;

    public void SetMainMenuCameraToFocus()
    {
        MoveCamera(m_focusPoint);
    }

    public void SetMainMenuCameraToPanaram()
    {
        MoveCamera(m_panoramaPoint);
    }

    public void SetCharacterProfile(CharacterProfile profile)
    {
        profile.ShowOn(m_characters, m_knives, m_crates);
    }

    private void MoveCamera(Transform point)
    {
        m_camera.transform.position = point.position;
        m_camera.transform.rotation = point.rotation;
    }
}
