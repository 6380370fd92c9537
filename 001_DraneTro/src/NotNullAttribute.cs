/*
 * Marker attribute for fields; it carries no data and only derives from Unity's PropertyAttribute.
 */
using System;
using UnityEngine;

namespace DraneTro
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NotNullAttribute : PropertyAttribute
    {
        public NotNullAttribute()
        {
            
        }
    }
}
