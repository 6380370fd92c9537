/*
 * Exception that names a command type for which no handler was found.
 */
using System;

namespace Assets.game.app
{
    public class CommandHandlerNotFoundException : Exception
    {
        public CommandHandlerNotFoundException(Type commandType) : base(string.Format("Handler for command of type {0} not found", commandType.Name))
        {
        }
    }
}
