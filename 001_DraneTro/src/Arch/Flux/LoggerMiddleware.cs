/*
 * Returns the next step unchanged, so every action passes straight through.
 */
namespace DraneTro.Arch.Flux
{
	public class LoggerMiddleware : IMiddleware
	{
		private Middleware m_next;
		
		Middleware IMiddleware.Apply(IMiddlewareContext context, Middleware next)
		{
			m_next = next;
			return next;
		}
	}
}
