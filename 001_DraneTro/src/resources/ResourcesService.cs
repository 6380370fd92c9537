using UnityEngine;

namespace DraneTro.resources
{
    /// <summary>
    /// Loads art from Resources by path.
    /// </summary>
    public class ResourcesService
    {
        public Sprite LoadSprite(string path)
        {
            return Resources.Load<Sprite>(path);
        }
    }
}
