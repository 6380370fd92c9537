/*
 * Kinds of server connection failure: unknown, timeout or disconnect.
 */
namespace DraneTro.Server
{
	public enum ServerConnectionError
	{
		Unknown,
		Timeout,
		Disconnected,
	}
}
