using System;

namespace DraneTro.Arch.Flux
{
	/// <summary>
	/// Action dispatched to the stores.
	/// </summary>
	public interface IAction
	{
	}

	/// <summary>
	/// Handles an action and returns the dispatch result.
	/// </summary>
	public delegate object Middleware(IAction action);

	/// <summary>
	/// Wraps next in the middleware chain built for a dispatcher.
	/// </summary>
	public delegate Middleware MiddlewareBuilder(IMiddlewareContext context, Middleware next);

	public interface IMiddleware
	{
		Middleware Apply(IMiddlewareContext context, Middleware next);
	}

	public interface IMiddlewareContext
	{
		IDispatcher dispatcher { get; }
	}

	/// <summary>
	/// Action run by ThunkMiddleware with the dispatcher instead of reaching the stores.
	/// </summary>
	public interface IThunkAction : IAction
	{
		object Invoke(IDispatcher dispatcher);
	}

	public interface IFluxValidator
	{
		/// <summary>
		/// Returns null to accept the action, or the reason it is rejected.
		/// </summary>
		Exception Validate(IAction action);
	}
}
