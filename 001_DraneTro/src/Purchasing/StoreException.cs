/*
 * The exception a store operation fails with, carrying only a message.
 */
using System;

namespace DraneTro.Purchasing
{
    public class StoreException : Exception
    {
        public StoreException(string message) : base(message)
        {
        }
    }
}
