/*
 * Abstract base for stores: the constructor registers the subclass's Reduce with the dispatcher
 * and keeps the returned token, so other stores can pass it to WaitFor.
 */
using System;

namespace DraneTro.Arch.Flux
{
	public abstract class FluxStore : IStore
	{
		private readonly string m_dispatchToken;
		private readonly IDispatcher m_dispatcher;

		public FluxStore(IDispatcher dispatcher)
		{
			if (dispatcher == null)
				throw new ArgumentNullException("dispatcher");

			m_dispatcher = dispatcher;
			m_dispatchToken = dispatcher.Register(Reduce);
		}

		protected abstract void Reduce(IAction action);

		public string dispatchToken
		{
			get { return m_dispatchToken; }
		}

		public IDispatcher dispatcher
		{
			get { return m_dispatcher; }
		}
	}
}
