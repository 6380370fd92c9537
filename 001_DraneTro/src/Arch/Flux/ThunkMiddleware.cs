/*
 * Runs thunk actions against the dispatcher and returns their result; other actions go on down the
 * chain.
 */
namespace DraneTro.Arch.Flux
{
	public class ThunkMiddleware : IMiddleware
	{
		public ThunkMiddleware() {}

		Middleware IMiddleware.Apply(IMiddlewareContext context, Middleware next)
		{
			return action =>
			{
				var thunk = action as IThunkAction;
				if (thunk != null)
					return thunk.Invoke(context.dispatcher);
				return next(action);
			};
		}
	}
}
