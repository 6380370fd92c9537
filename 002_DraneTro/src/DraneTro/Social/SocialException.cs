/*
 * Exception that carries a SocialErrorCode, exposed as ErrorCode, with a message led by that
 * code's text.
 */
using System;

namespace DraneTro.Social
{
    public class SocialException : Exception
    {
        public SocialException(SocialErrorCode error) : base(error.ToString())
        {
            ErrorCode = error;
        }

        /// <summary>
        /// Adds the caller's message after the code and a colon.
        /// </summary>
        public SocialException(SocialErrorCode error, string message) : base(error.ToString() + ": " + message)
        {
            ErrorCode = error;
        }

        public SocialErrorCode ErrorCode { get; private set; }
    }
}
