/*
 * Sagas react to actions after those actions have passed through the rest of the middleware chain.
 * A saga subclass registers typed handlers with TakeEvery. SagaMiddleware forwards each action to
 * the next step first, then to every saga in Run order, and returns the next step's result
 * unchanged.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Arch.Flux
{
	public abstract class FluxSaga
	{
		private interface IHandler
		{
			void Handle(IAction action);
		}

		private sealed class TakeEveryHandler<TAction> : IHandler
			where TAction : class, IAction
		{
			private readonly Action<TAction> m_callback;

			public TakeEveryHandler(Action<TAction> callback)
			{
				m_callback = callback;
			}

			public void Handle(IAction action)
			{
				// The as-cast lets subclasses of TAction match too; any other action is ignored.
				var typedAction = action as TAction;
				if (typedAction != null)
					m_callback(typedAction);
			}
		}

		private readonly List<IHandler> m_handlers;
		private readonly IDispatcher m_dispatcher;

		public FluxSaga(IDispatcher dispatcher)
		{
			if (dispatcher == null)
				throw new ArgumentNullException("dispatcher");

			m_dispatcher = dispatcher;
			m_handlers = new List<IHandler>();
		}

		public IDispatcher dispatcher
		{
			get { return m_dispatcher; }
		}

		protected void TakeEvery<TAction>(Action<TAction> callback)
			where TAction : class, IAction
		{
			if (callback == null)
				throw new ArgumentNullException("callback");
			m_handlers.Add(new TakeEveryHandler<TAction>(callback));
		}

		internal void HandleAction(IAction action)
		{
			for (int i = 0; i < m_handlers.Count; i++)
			{
				m_handlers[i].Handle(action);
			}
		}
	}

	public class SagaMiddleware : IMiddleware
	{
		private readonly List<FluxSaga> m_sagas;
		private Middleware m_next;

		public SagaMiddleware()
		{
			m_sagas = new List<FluxSaga>();
		}

		public void Run(FluxSaga saga)
		{
			m_sagas.Add(saga);
		}

		Middleware IMiddleware.Apply(IMiddlewareContext context, Middleware next)
		{
			m_next = next;
			return RunSagas;
		}

		private object RunSagas(IAction action)
		{
			// Sagas run after next returns, so when the chain ends in a FluxDispatcher they see
			// the updated stores and may dispatch again without hitting the mid-dispatch check.
			var result = m_next(action);

			for (int i = 0; i < m_sagas.Count; i++)
			{
				m_sagas[i].HandleAction(action);
			}

			return result;
		}
	}
}
