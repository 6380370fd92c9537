/*
 * Camera image effect, active in edit mode too, that draws each rendered frame through a material
 * that applies the contrast value.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Contrast/Contrast")]
public class ContrastEffect : MonoBehaviour
{

    [SerializeField]
    private Material m_contrastMaterial = null;
    [SerializeField]
    private Shader m_contrastShader = null;
    [SerializeField]
    [Range(0.0f, 2.0f)]
    private float m_contrast = 1.5f;

    private void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // With no material assigned, one is built from the shader on the first frame and kept for
        // later frames.
        if (m_contrastMaterial == null)
            m_contrastMaterial = new Material(m_contrastShader);
        m_contrastMaterial.SetFloat("_Contrast", m_contrast);
        Graphics.Blit(src, dst, m_contrastMaterial);
    }
}
