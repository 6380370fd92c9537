/*
 * Combine applies middlewares from last to first around the next step, so the first one listed
 * receives each action first; Default returns next unchanged and adds no middleware.
 */
namespace DraneTro.Arch.Flux
{
    public static class MiddlewareUtil
    {
        public static MiddlewareBuilder Combine(params IMiddleware[] middlewares)
        {
            return (context, next) =>
            {
                for (int i = middlewares.Length - 1; i >= 0; i--)
                {
                    next = middlewares[i].Apply(context, next);
                }
                return next;
            };
        }

        public static readonly MiddlewareBuilder Default = (context, next) => next;
    }
}
