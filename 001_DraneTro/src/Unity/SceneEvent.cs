namespace DraneTro.Unity
{
    /// <summary>
    /// What the router (or a scene hosting other scenes) tells a scene: Focused and Lost follow the
    /// top of the stack, Pause and Resume whether a scene above covers it.
    /// </summary>
    public enum SceneEvent
    {
        Pause,
        Resume,
        Drop,
        Focused,
        Lost
    }
}
