using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game
{
    public static class CommandHandlerUtility
    {
        /// <summary>
        /// Every class of the game marked with CommandHandlerAttribute.
        /// </summary>
        public static IEnumerable<Type> ResolveCommandHandlers()
        {
            return typeof(CommandHandlerAttribute).Assembly.GetTypes()
                .Where(type => type.IsDefined(typeof(CommandHandlerAttribute), false));
        }
    }
}
