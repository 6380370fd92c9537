/*
 * Checks each action against the added validators in order before letting it through; the first
 * non-null error stops the action, is reported to the reject callback and becomes the dispatch
 * result.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Arch.Flux
{
	public sealed class ValidatorMiddleware : IMiddleware
	{
		private readonly List<IFluxValidator> m_validators;
		private readonly Action<IAction, Exception> m_rejectCallback;
		private Middleware m_next;

		public ValidatorMiddleware(Action<IAction, Exception> rejectCallback)
		{
			// A null callback becomes a no-op, so Validate can call it without a check.
			m_rejectCallback = rejectCallback ?? new Action<IAction, Exception>((a, b) => { });
			m_validators = new List<IFluxValidator>();
		}

		public void Add(IFluxValidator validator)
		{
			if (validator == null)
				throw new ArgumentNullException("validator");
			// Contains uses Equals, so the same validator cannot be added twice.
			if (m_validators.Contains(validator))
				throw new InvalidOperationException("validator already added");
			m_validators.Add(validator);
		}

		public Middleware Apply(IMiddlewareContext context, Middleware next)
		{
			m_next = next;
			return Validate;
		}

		private object Validate(IAction action)
		{
			for (int i = 0; i < m_validators.Count; i++)
			{
				var error = m_validators[i].Validate(action);
				if (error != null)
				{
					m_rejectCallback(action, error);
					return error;
				}
			}
			return m_next(action);
		}
	}
}
