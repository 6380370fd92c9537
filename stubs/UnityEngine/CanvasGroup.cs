// Stand-in for UnityEngine.CanvasGroup: the values are stored.
namespace UnityEngine
{
    /// <summary>
    /// Only alpha and blocksRaycasts; Unity's CanvasGroup also has interactable.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }
}
