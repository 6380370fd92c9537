namespace DraneTro.Arch.View
{
    public interface IViewTreeElement
    {
        void AddChild(IViewTreeElement child);
        void ResetModel();
    }

    /// <summary>
    /// Holds the view whose render is running, so a view given a model during it becomes its child.
    /// </summary>
    public static class UIView
    {
        public static IViewTreeElement currentElement { get; set; }
    }
}
