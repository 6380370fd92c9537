// Stand-in for TextMesh Pro's text components: the text is stored, nothing is drawn.
using UnityEngine;
using UnityEngine.EventSystems;

namespace TMPro
{
    public class TMP_Text : UIBehaviour
    {
        [SerializeField] protected string m_text = "";

        public string text { get { return m_text; } set { m_text = value; } }
    }
}
