using System;

namespace Assets.game
{
    /// <summary>
    /// Marks a handler class and names the command type it handles.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(Type commandType)
        {
            this.commandType = commandType;
        }

        public Type commandType { get; private set; }
    }
}
