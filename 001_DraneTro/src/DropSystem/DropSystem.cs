/*
 * Asset holding the drop builders, looked up by asset name; an unknown name throws
 * ArgumentException, and with duplicate names the first in array order wins.
 */
using System;
using UnityEngine;

namespace DraneTro.DropSystem
{
    [CreateAssetMenu(fileName = "DropSystem", menuName = "DraneTro/Drop System/Drop System", order = 20)]
    public sealed class DropSystem : ScriptableObject
    {
        [SerializeField] private DropBuilder[] m_drops;

        public IDropBuilder GetDrop(string name)
        {
            var drop = Array.Find(m_drops, d => d.name == name);
            if (drop == null)
                throw new ArgumentException("Drop with name " + name + " not exists");
            return drop;
        }
    }
}
