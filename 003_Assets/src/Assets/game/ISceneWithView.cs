/*
 * A scene that also exposes the view it shows.
 */
using DraneTro.Arch.View;
using DraneTro.Unity;

namespace Assets.game
{
    public interface ISceneWithView : IAppScene
    {
        IView view { get; }
    }
}
