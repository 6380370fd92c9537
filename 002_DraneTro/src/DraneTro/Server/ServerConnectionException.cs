/*
 * Exception that keeps a ServerConnectionError alongside its message.
 */
using System;

namespace DraneTro.Server
{
	public class ServerConnectionException : Exception
	{
		/// <summary>
		/// The message reads as the error's string form, then a colon, then the given message.
		/// </summary>
		public ServerConnectionException(ServerConnectionError error, string message) : base(error + ": " + message)
		{
			this.error = error;
		}

		public ServerConnectionError error { get; private set; }
	}
}
