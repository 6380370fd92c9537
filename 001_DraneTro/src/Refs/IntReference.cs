using System;
using UnityEngine;

namespace DraneTro.Refs
{
    /// <summary>
    /// An int a view exposes in the inspector for its animations to read.
    /// </summary>
    [Serializable]
    public class IntReference
    {
        [SerializeField] private int m_value;

        public int value { get { return m_value; } set { m_value = value; } }
    }
}
