/*
 * Marker exception type carrying no data beyond the base Exception.
 */
using System;

namespace Assets.game.commands
{
    public class NoEnoughtTicketException : Exception
    {
    }
}
