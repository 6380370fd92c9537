using System;

namespace DraneTro.Arch.Flux
{
	/// <summary>
	/// Helpers for describing actions, for example in logs.
	/// </summary>
	public static class ActionHelpers
	{
		/// <summary>
		/// Gets the full name of the specified action type including containing types.
		/// </summary>
		public static string GetFullType(IAction action)
		{
			// Nested types are joined with dots from the outermost inward, for example
			// "Outer.Inner.MyAction"; the namespace is left out.
			Type type = action.GetType();
			string fullName = type.Name;
			while ((type = type.DeclaringType) != null)
				fullName = type.Name + "." + fullName;
			return fullName;
		}
	}

	/// <summary>
	/// Dispatcher.
	/// <see href="http://facebook.github.io/flux/docs/dispatcher.html"/>
	/// </summary>
	public interface IDispatcher
	{
		/// <summary>
		/// True only while store callbacks are running for an action, from the start of a dispatch
		/// until its finally block.
		/// </summary>
		bool isDispatching { get; }

		/// <summary>
		/// Registers callback invoked on dispatched action.
		/// </summary>
		/// <returns>Callback ID. Store it to further waiting and unregistration.</returns>
		string Register(Action<IAction> callback);

		/// <summary>
		/// Stops dispatching for given callback.
		/// </summary>
		void Unregister(string dispatchToken);

		/// <summary>
		/// Waits until specified callbacks are called.
		/// </summary>
		void WaitFor(params string[] dispatchTokens);

		/// <summary>
		/// Passes the action through the middleware chain to the registered callbacks.
		/// </summary>
		object Dispatch(IAction action);
	}

	/// <summary>
	/// Store.
	/// <see href="http://facebook.github.io/flux/docs/stores.html"/>
	/// </summary>
	public interface IStore
	{
		/// <summary>
		/// Gets ID of dispatch callback.
		/// </summary>
		string dispatchToken { get; }

		/// <summary>
		/// Gets associated dispatcher.
		/// </summary>
		IDispatcher dispatcher { get; }
	}

	/// <summary>
	/// Action creator.
	/// <see href="http://facebook.github.io/flux/docs/action-creators.html"/>
	/// </summary>
	/// <remarks>
	/// Don't use this interface in Redux-enabled projects. Use <see cref="IThunkAction"/> for
	/// asynchronous action creation.
	/// </remarks>
	public interface IActionCreator
	{
		/// <summary>
		/// Gets associated dispatcher.
		/// </summary>
		IDispatcher dispatcher { get; }
	}
}
