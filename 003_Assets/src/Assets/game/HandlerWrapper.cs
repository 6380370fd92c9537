/*
 * Wrappers adapt a typed handler to interfaces that take any ICommand, so a dispatcher can keep
 * handlers of different command types in one table. Handlers without a result are wrapped as
 * IHandlerWrapper, and handlers with one as IHandlerWrapper<TResult>.
 */
using DraneTro.Async;

namespace Assets.game
{
    /// <summary>
    /// A handler that gives a wrapper taking its commands untyped, so handlers of any command can be
    /// kept in one table.
    /// </summary>
    public interface IHasWrapper
    {
        /// <summary>
        /// The result is untyped, so the caller casts it to the wrapper interface that matches the
        /// handler.
        /// </summary>
        object CreateWrapper();
    }

    public interface IHandlerWrapper
    {
        Future Handle(ICommand command);
    }

    public interface IHandlerWrapper<TResult>
    {
        Future<TResult> Handle(ICommand<TResult> command);
    }

    public class HandlerWrapper<THandler, TCommand> : IHandlerWrapper where THandler : ICommandHandler<TCommand>
    {
        private readonly THandler m_handler;

        public HandlerWrapper(THandler handler)
        {
            m_handler = handler;
        }

        public Future Handle(ICommand command)
        {
            // The cast throws InvalidCastException for a command that is not a TCommand, so a
            // wrapper must only receive its own handler's command type.
            return m_handler.Execute((TCommand) command);
        }
    }

    public class HandlerWrapper<THandler, TCommand, TResult> : IHandlerWrapper<TResult> where THandler : ICommandHandler<TCommand, TResult>
    {
        private readonly THandler m_handler;

        public HandlerWrapper(THandler handler)
        {
            m_handler = handler;
        }

        public Future<TResult> Handle(ICommand<TResult> command)
        {
            // The same cast rule applies here; the handler's typed future is returned unchanged.
            return m_handler.Execute((TCommand) command);
        }
    }
}
