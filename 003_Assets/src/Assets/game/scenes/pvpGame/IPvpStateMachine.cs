using System;

namespace Assets.game.scenes.pvpGame
{
    /// <summary>
    /// Match phases of a PvP race; the status text goes to the listener given to Listen.
    /// </summary>
    public interface IPvpStateMachine
    {
        void Listen(Action<string> setState);
        void Start();
        void Stop();
    }
}
