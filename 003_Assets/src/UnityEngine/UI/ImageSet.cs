using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps sprites under keys and shows the one asked for on its Image; an unknown key leaves
    /// the image as it is.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageSet : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public string key;
            public Sprite sprite;
        }

        public Entry[] m_images;

        public void SetImage(string key)
        {
            foreach (var entry in m_images)
            {
                if (entry.key == key)
                {
                    GetComponent<Image>().sprite = entry.sprite;
                    return;
                }
            }
        }
    }
}
