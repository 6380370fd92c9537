/*
 * The settings asset holding the store link, which App loads from Resources.
 */
using UnityEngine;

namespace Assets.game
{
    public class AppSettings : ScriptableObject
    {
        public string storeUrl;
    }
}
