/*
 * What a router needs from a scene: state, events, back and drop.
 */
namespace DraneTro.Unity
{
    public interface IAppScene
    {
        SceneState sceneState { get; }
        void ApplySceneEvent(SceneEvent sceneEvent);
        void Back();
        void Drop();
    }
}
