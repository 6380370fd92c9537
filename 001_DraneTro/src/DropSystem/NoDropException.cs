/*
 * Thrown by a builder's Build when HasDrop is false; the message names the builder.
 */
using System;

namespace DraneTro.DropSystem
{
    public class NoDropException : InvalidOperationException
    {
        public NoDropException(string dropBuilderName):base(string.Format("No drop at {0}", dropBuilderName))
        {
        }
    }
}
