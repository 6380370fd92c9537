using DraneTro.Async;

namespace Assets.game
{
    /// <summary>
    /// A request run by the handler registered for its type (see AppContext.ExecuteCommand).
    /// </summary>
    public interface ICommand
    {
    }

    public interface ICommand<TResult> : ICommand
    {
    }

    public interface ICommandHandler<TCommand>
    {
        Future Execute(TCommand command);
    }

    public interface ICommandHandler<TCommand, TResult>
    {
        Future<TResult> Execute(TCommand command);
    }
}
