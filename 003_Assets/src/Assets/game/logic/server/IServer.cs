namespace Assets.game.logic.server {
/// <summary>
/// The game server; scenes only require that one is registered.
/// </summary>
public interface IServer {
}
}
