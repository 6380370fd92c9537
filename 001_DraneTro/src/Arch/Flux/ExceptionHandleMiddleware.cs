/*
 * Wraps the rest of the chain in a try/catch, so any exception thrown further down is passed to
 * the required handler, whose return value becomes the dispatch result.
 */
using System;

namespace DraneTro.Arch.Flux
{
	public class ExceptionHandleMiddleware : IMiddleware
	{
		private Middleware m_next;
		private readonly Func<Exception, object> m_handler;

		public ExceptionHandleMiddleware(Func<Exception, object> handler)
		{
			if (handler == null)
				throw new ArgumentNullException("handler");
			m_handler = handler;
		}

		public Middleware Apply(IMiddlewareContext context, Middleware next)
		{
			m_next = next;
			return Handle;
		}

		private object Handle(IAction action)
		{
			try
			{
				return m_next(action);
			}
			catch (Exception ex)
			{
				return m_handler(ex);
			}
		}
	}
}
