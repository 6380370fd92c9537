namespace DraneTro.Unity
{
    /// <summary>
    /// Where a scene stands: built and not yet shown, shown, or paused under another scene.
    /// </summary>
    public enum SceneState
    {
        Created,
        Presented,
        Paused
    }
}
